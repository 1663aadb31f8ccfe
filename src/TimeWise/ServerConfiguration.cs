/*
 * Builds an IServerConfiguration snapshot from the time server's registry key. The private
 * constructor means instances come only from GetCurrent. The string constants name registry key
 * paths and value names, and GetCurrent reads only some of them.
 */
using System;
using Microsoft.Win32;

namespace TimeWise
{
	internal sealed class ServerConfiguration : IServerConfiguration
	{
		public const string TimeClientRegistryKeyString = @"Software\DIE\TimeWise\1.0\TimeClient";
		public const string TimeServerRegistryKeyString = @"Software\DIE\TimeWise\1.0\TimeServer";

		public const string IsNetworkSetupString = "fIsNetworkSetup";
		public const string MaxTimeoutString = "csMaxTimeout";
		public const string PortNumberString = "nPortNumber";
		public const string ServerNameString = "szServerName";
		public const string DefaultServerName = "127.0.0.1";

		public const string IsAutoShutdownString = "fIsAutoShutdown";
		public const string ShutdownOnScreenSaverString = "fShutdownOnScreenSaver";
		public const string HourShutdownString = "nHourShutdown";
		public const string MinuteShutdownString = "nMinShutdown";
		public const string SecondShutdownString = "nSecShutdown";

		public const string ListenOnEveryNicString = "fListenOnEveryNic";

		public int SocketPort {get;	set;}

		public bool ListenOnEveryNic {get; set;}

		public int MinuteToShutDown {get; set;}

		public int HourToShutDown {get; set;}

        public bool IsAutoShutdownEnabled { get; set; }

        public string PathToBillingInformation { get; set; }

		public bool StopOnScreenSaver { get; set; }

		private ServerConfiguration()
		{
		}

		/// <summary>
		/// Each missing value falls back to a default: port 6000, shutdown at 23:59, all flags off.
		/// A flag is true only when its stored value is exactly 1, so 2 reads as false. The int
		/// casts throw if a value is stored as anything but a DWORD. The billing path has no
		/// default, so a missing value gives null. The seconds shutdown value is not read.
		/// </summary>
		public static IServerConfiguration GetCurrent(RegistryKey timeServerKey)
		{
			if (timeServerKey == null)
				throw new ArgumentNullException("timeServerKey");

			return new ServerConfiguration
				   	{
				   		PathToBillingInformation = (string)timeServerKey.GetValue("szPathToBillingInformation"),
				   		SocketPort = (int) timeServerKey.GetValue(ServerConfiguration.PortNumberString, 6000),
						IsAutoShutdownEnabled = (int) timeServerKey.GetValue(ServerConfiguration.IsAutoShutdownString, 0) == 1,
						HourToShutDown = (int) timeServerKey.GetValue(ServerConfiguration.HourShutdownString, 23),
						MinuteToShutDown = (int) timeServerKey.GetValue(ServerConfiguration.MinuteShutdownString, 59),
					   	ListenOnEveryNic = (int) timeServerKey.GetValue(ServerConfiguration.ListenOnEveryNicString, 0) == 1,
					   	StopOnScreenSaver = (int) timeServerKey.GetValue(ServerConfiguration.ShutdownOnScreenSaverString, 0) == 1
				   	};
		}
	}
}
