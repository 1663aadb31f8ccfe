namespace TimeWise
{
	/// <summary>
	/// The local account and the session's connections at the time of the call.
	/// </summary>
	public sealed class TimeServerStatisticInfo
	{
		public int HoursAvailable { get; set; }

		public long SecondsAvailable { get; set; }

		public int SeenProcesses { get; set; }
	}
}
