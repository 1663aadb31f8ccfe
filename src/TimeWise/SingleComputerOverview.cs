namespace TimeWise
{
	/// <summary>
	/// The total time one computer used, split into hours, minutes and seconds.
	/// </summary>
	public sealed class SingleComputerOverview
	{
		public string Computername { get; set; }

		public long Hours { get; set; }

		public long Minutes { get; set; }

		public long Seconds { get; set; }
	}
}
