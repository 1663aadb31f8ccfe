/*
 * Checks a time session through TimeClient, whose Send returns the seconds the server reports
 * available. The tests cover which block a client's time is taken from, how suspension stops
 * booking, ending and restarting on another port, and refusing to begin without a usable folder or
 * port.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace TimeWise.Tests
{
	public class SessionTests
	{
		[Fact]
		public void ClientTimeIsBookedOnTheEarliestBlockAndInTheUsageFile()
		{
			// Blocks ending in 30 and 10 days give 7200 s; the block that ended yesterday counts
			// for nothing.
			var path = Billing.NewFolder("1;3600;" + Billing.Date(30), "2;3600;" + Billing.Date(10), "3;3600;" + Billing.Date(-1));
			var port = Billing.FreePort();
			var wrapper = Billing.Begin(path, port);
			try
			{
				using (var client = new TimeClient(port))
				{
					Assert.Equal(7200, client.Send("PC1"));
					// The 2.1 s between sends are booked as 2 whole seconds. They are taken from
					// block 2, the one ending first, and written as one usage line for PC1 dated
					// today.
					Thread.Sleep(2100);
					Assert.Equal(7198, client.Send("PC1"));
				}

				Assert.Contains("2;3598;", Billing.Read(path, Billing.BlockFile));
				Assert.Equal("PC1;" + Billing.Date(0) + ";2", Billing.Read(path, Billing.UsageFile).Trim());
				Assert.Equal(1, wrapper.GetStatistics().SeenProcesses);
			}
			finally
			{
				wrapper.TerminateSession();
			}
		}

		[Fact]
		public void NothingIsBookedWhileSuspendedNorForTheIntervalBeforeIt()
		{
			var path = Billing.NewFolder("1;7200;" + Billing.Date(30));
			var port = Billing.FreePort();
			var wrapper = Billing.Begin(path, port);
			try
			{
				using (var client = new TimeClient(port))
				{
					Assert.Equal(7200, client.Send("PC1"));
					// While suspended the server answers 0, and right after resuming it answers
					// the full 7200 again. So neither the suspension nor the moment before it was
					// booked.
					wrapper.SuspendServer();
					Thread.Sleep(1100);
					Assert.Equal(0, client.Send("PC1"));
					wrapper.ResumeServer();
					Assert.Equal(7200, client.Send("PC1"));
					Thread.Sleep(1100);
					// Only the 1.1 s after resuming is booked: 7200 - 1 = 7199.
					Assert.Equal(7199, client.Send("PC1"));
				}
			}
			finally
			{
				wrapper.TerminateSession();
			}
		}

		[Fact]
		public void TheSessionRestartsOnAnotherPortAfterItEnded()
		{
			var path = Billing.NewFolder("1;7200;" + Billing.Date(30));
			var port = Billing.FreePort();
			var wrapper = Billing.Begin(path, port);
			wrapper.TerminateSession();
			// Once the session is terminated, the old port refuses connections.
			Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", port));

			var newPort = Billing.FreePort();
			// The same wrapper can begin again with a new configuration.
			Assert.True(wrapper.TryBeginSession(Billing.Configuration(path, newPort)));
			try
			{
				using (var client = new TimeClient(newPort))
				{
					Assert.Equal(7200, client.Send("PC1"));
				}
			}
			finally
			{
				wrapper.TerminateSession();
			}
		}

		[Fact]
		public void TheSessionDoesNotBeginWithoutBillingFolderOrPort()
		{
			// A billing folder that doesn't exist keeps the session from beginning.
			Assert.False(new TimeServerWrapper().TryBeginSession(Billing.Configuration("/nonexistent/billing", Billing.FreePort())));

			// Port 0 lets the system pick a free port, which this listener then holds so the
			// session can't bind it.
			var taken = new TcpListener(IPAddress.Loopback, 0);
			taken.Start();
			try
			{
				var port = ((IPEndPoint)taken.LocalEndpoint).Port;
				Assert.False(new TimeServerWrapper().TryBeginSession(Billing.Configuration(Billing.NewFolder(), port)));
			}
			finally
			{
				taken.Stop();
			}
		}
	}
}
