/*
 * Drives the X screen saver with xset to check two things. ScreenSaverListener must suspend the
 * server once per activation and stop doing so after Stop, and it must refuse to start without a
 * display. The waits are longer than the one-second polling of the screen saver state, so a missed
 * or repeated call has time to show.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Xunit;

namespace TimeWise.Tests
{
	public class ScreenSaverListenerTests
	{
		private sealed class CountingServer : ICanSuspendServer
		{
			public int Suspensions;

			/// <summary>
			/// Atomic because the listener may call it from another thread while the test reads the
			/// count.
			/// </summary>
			public void SuspendServer() => Interlocked.Increment(ref Suspensions);
		}

		private static void ScreenSaver(string command)
		{
			using (var xset = Process.Start(new ProcessStartInfo("xset", "s " + command) { UseShellExecute = false }))
			{
				xset.WaitForExit();
			}
		}

		[Fact]
		public void TheScreenSaverSuspendsTheServerUntilTheListenerStops()
		{
			var server = new CountingServer();
			var listener = new ScreenSaverListener();
			Assert.True(listener.Start(server));
			try
			{
				ScreenSaver("activate");
				for (var waited = 0; waited < 5000 && server.Suspensions == 0; waited += 100)
					Thread.Sleep(100);
				// 1.5 s more spans at least one further poll, so a second suspension would be
				// counted.
				Thread.Sleep(1500);
				Assert.Equal(1, server.Suspensions);
			}
			finally
			{
				ScreenSaver("reset");
				listener.Stop();
			}

			Thread.Sleep(1500);
			ScreenSaver("activate");
			Thread.Sleep(2500);
			ScreenSaver("reset");
			Assert.Equal(1, server.Suspensions);
		}

		[Fact]
		public void WithoutDisplayTheListenerDoesNotStart()
		{
			var display = Environment.GetEnvironmentVariable("DISPLAY");
			// A display number on which no X server is expected; the old value, even if null, is
			// restored afterwards.
			Environment.SetEnvironmentVariable("DISPLAY", ":97");
			try
			{
				Assert.False(new ScreenSaverListener().Start(new CountingServer()));
			}
			finally
			{
				Environment.SetEnvironmentVariable("DISPLAY", display);
			}
		}
	}
}
