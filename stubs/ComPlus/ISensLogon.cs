// Stand-in for the SENS event system's ISensLogon interface, which Linux lacks.
namespace SensEvents
{
	/// <summary>
	/// The logon events of the System Event Notification Service; the stand-in delivers the
	/// screen saver events.
	/// </summary>
	public interface ISensLogon
	{
		void Logon(string bstrUserName);

		void Logoff(string bstrUserName);

		void StartShell(string bstrUserName);

		void DisplayLock(string bstrUserName);

		void DisplayUnlock(string bstrUserName);

		void StartScreenSaver(string bstrUserName);

		void StopScreenSaver(string bstrUserName);
	}
}
