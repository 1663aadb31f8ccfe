/*
 * Runs the tray menu jobs of a started TimeServerForm by calling its private click handlers; each
 * test gets a fresh folder, free port and form. The constructor writes the folder, the port and a
 * zero ShutdownOnScreenSaver value into the TimeServer registry key. It also leaves a .new block
 * file next to the block file, then calls OnShown to start the server. Dispose exits the form.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using Microsoft.Win32;
using TimeWiseUI.Forms;
using Xunit;

namespace TimeWise.Tests
{
	/// <summary>
	/// The tray jobs of a started TimeServerForm, as its menu runs them.
	/// </summary>
	public class TrayJobsTests : IDisposable
	{
		private readonly string _path;
		private readonly int _port = Billing.FreePort();
		private readonly TimeServerForm _form;

		public TrayJobsTests()
		{
			_path = Billing.NewFolder("1;3600;" + Billing.Date(365));
			// The .new file holds 36000 s for a year plus an expired block, against 3600 s in the
			// block file, so the hours shown reveal which file was used.
			File.WriteAllLines(Path.Combine(_path, Billing.BlockFile + ".new"), new[] { "1;36000;" + Billing.Date(365), "2;7200;" + Billing.Date(-365) });
			using (var key = Registry.LocalMachine.CreateSubKey(ServerConfiguration.TimeServerRegistryKeyString))
			{
				key.SetValue("szPathToBillingInformation", _path);
				key.SetValue(ServerConfiguration.PortNumberString, _port);
				key.SetValue(ServerConfiguration.ShutdownOnScreenSaverString, 0);
			}
			_form = new TimeServerForm();
			Billing.Call(_form, "OnShown", EventArgs.Empty);
		}

		public void Dispose()
		{
			Billing.Call(_form, "ExitCommandClick", null, EventArgs.Empty);
			_form.Dispose();
		}

		/// <summary>
		/// One string per row, its sub-item texts joined with |, so whole rows compare at once.
		/// </summary>
		private static string[] Rows(ListView view) =>
			view.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();

		[Fact]
		public void StartTakesOverTheTransactionAndShowsTheLocalHoursInTheTray()
		{
			// \S+ matches the date in the tray text whatever its format. About 10 hours means the
			// .new file's 36000 s were taken over, not the block file's 3600.
			Assert.Matches(@"^TimeServer vom \S+ - Lokal ca\. 10 Stunden verfügbar\.$", Billing.Field<NotifyIcon>(_form, "_notifyIcon1").Text);
			Assert.False(File.Exists(Path.Combine(_path, Billing.BlockFile + ".new")));
		}

		[Fact]
		public void StatisticsShowHoursSecondsAndSeenProcesses()
		{
			using (var client = new TimeClient(_port))
			{
				// One send is enough to make the client a seen process.
				client.Send("PC1");
			}
			string[] rows = null;
			Billing.WhenOpen<StatisticsForm>(f => rows = Rows(Billing.Field<ListView>(f, "_listView1")));
			Billing.Call(_form, "StatistikAnzeigenCommandClick", null, EventArgs.Empty);

			// The expired block adds nothing, so 10 hours and 36000 s come from block 1 alone. The
			// third row is empty.
			Assert.Equal(new[] { "Verfügbare vollständige Stunden|10", "Anzahl Sekunden gesamt|36000", "|", "Betrachtete Prozesse|1" }, rows);
		}

		[Fact]
		public void UsageStatisticsListComputersAndTheReceiptNamesTheContact()
		{
			// 3 s today for PC1, shown as 0 hours, 0 minutes and 3 seconds.
			File.WriteAllText(Path.Combine(_path, Billing.UsageFile), "PC1;" + Billing.Date(0) + ";3" + Environment.NewLine);
			var form = new CompleteStatisticsForm(_path, Billing.Field<TimeServerWrapper>(_form, "timeServerWrapper"));
			Billing.Call(form, "OnLoad", EventArgs.Empty);
			Assert.Equal(new[] { "PC1|0|0|3" }, Rows(Billing.Field<ListView>(form, "_allComputersView")));

			// GetBelegString asks for the contact through ContactInfoForm; the handler fills the
			// box and presses OK so the call can return.
			Billing.WhenOpen<ContactInfoForm>(f =>
			{
				Billing.Field<TextBox>(f, "_contactInfoTextBox").Text = "Kunde Meier";
				Billing.Call(f, "ButtonOkClick", null, EventArgs.Empty);
			});
			var receipt = (string)Billing.Call(form, "GetBelegString");
			// TrimEnd drops the \r that Split('\n') leaves when lines end with \r\n.
			Assert.EndsWith("Für: Kunde Meier", receipt.Split('\n')[0].TrimEnd());
			// Receipt rows are tab-separated: computer, short date, then h:m:s.
			Assert.Contains("PC1\t" + DateTime.Today.ToShortDateString() + "\t0:0:3", receipt);
		}

		[Fact]
		public void PhoneBookingShowsThisComputersClientNumber()
		{
			string clientNumber = null;
			// The phone dialog must show the same number the wrapper formats.
			Billing.WhenOpen<AddTimeByPhoneForm>(f => clientNumber = Billing.Field<Label>(f, "_idCustomer").Text);
			Billing.Call(_form, "ZeitTelefonischEintragenClick", null, EventArgs.Empty);

			Assert.Equal(TimeServerWrapper.GetClientNumberDisplayString(), clientNumber);
		}

		[Fact]
		public void TheServerPausesWhileTheDialogIsOpen()
		{
			using (var client = new TimeClient(_port))
			{
				long whilePaused = -1;
				// While the dialog is open the server reports 0 seconds; once the call returns, it
				// reports the full 36000 again.
				Billing.WhenOpen<ServerSuspendedForm>(f => whilePaused = client.Send("PC1"));
				Billing.Call(_form, "SuspendTimeServerCommandClick", null, EventArgs.Empty);

				Assert.Equal(0, whilePaused);
				Assert.Equal(36000, client.Send("PC1"));
			}
		}

		[Fact]
		public void ConfiguringAnotherPortRestartsTheSessionOnIt()
		{
			var newPort = Billing.FreePort();
			// Handles every dialog that opens: the configuration dialog gets the new port and OK,
			// and any other dialog is closed so the call can return.
			var timer = Billing.OnOpenDialogs(dialog =>
			{
				if (dialog is ConfigureForm)
				{
					Billing.Field<NumericUpDown>(dialog, "_serverPort").Value = newPort;
					Billing.Call(dialog, "ButtonOkClick", null, EventArgs.Empty);
				}
				else
				{
					dialog.Close();
				}
			});
			try
			{
				Billing.Call(_form, "ConfigureTimeServerCommandClick", null, EventArgs.Empty);
			}
			finally
			{
				// Stopped in finally so the handler can't act on dialogs that open later.
				timer.Stop();
			}

			// The old port is closed and the session now runs on the new one.
			Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", _port));
			using (var client = new TimeClient(newPort))
			{
				Assert.Equal(36000, client.Send("PC1"));
			}
		}

		[Fact]
		public void InfoShowsTheLocalHours()
		{
			string hours = null;
			Billing.WhenOpen<HelpAboutForm>(f => hours = Billing.Field<Label>(f, "_localTimeLabel").Text);
			Billing.Call(_form, "HelpAboutCommandClick", null, EventArgs.Empty);

			// The same 10 hours the tray text shows.
			Assert.Equal("Lokal verfügbare Anzahl Stunden: 10", hours);
		}

		[Fact]
		public void ExitClosesThePort()
		{
			// Exit ends the session, so the port stops accepting connections.
			Billing.Call(_form, "ExitCommandClick", null, EventArgs.Empty);

			Assert.Throws<SocketException>(() => new TcpClient("127.0.0.1", _port));
		}
	}
}
