namespace TimeWise
{
	/// <summary>
	/// The settings a session begins with, read from the TimeServer registry key.
	/// </summary>
	public interface IServerConfiguration
	{
		int SocketPort { get; }

		bool ListenOnEveryNic { get; }

		int HourToShutDown { get; }

		int MinuteToShutDown { get; }

		bool IsAutoShutdownEnabled { get; }

		string PathToBillingInformation { get; }

		bool StopOnScreenSaver { get; }
	}
}
