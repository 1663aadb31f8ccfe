/*
 * Runs the online account jobs against a local AccountService on a free port, holding the single
 * account KUNDE001 with password ABCDEFGHIJKL. That password is entered in three four-letter
 * parts. xUnit builds a new class instance per test, so each test gets its own service and upload
 * folder. The constructor points the szOnlineServicesHost registry value at the service and
 * Dispose stops it. The tests cover depositing local hours through KontoFührungForm, refused
 * credentials and withdrawals, remembering credentials, and uploading a receipt.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using OnlineServicesStub;
using Xunit;

namespace TimeWise.Tests
{
	/// <summary>
	/// The online account jobs against the stand-in service, which the szOnlineServicesHost
	/// setting points at.
	/// </summary>
	public class OnlineServicesTests : IDisposable
	{
		/// <summary>
		/// Full key path in the form Registry.SetValue and Registry.GetValue take, rooted at
		/// HKEY_LOCAL_MACHINE.
		/// </summary>
		private const string TimeServerKey = @"HKEY_LOCAL_MACHINE\" + ServerConfiguration.TimeServerRegistryKeyString;
		private readonly AccountService _service;
		/// <summary>
		/// Unique per instance so the upload test's Single() sees only its own file; AccountService
		/// creates the folder on the first upload.
		/// </summary>
		private readonly string _uploads = Path.Combine(Path.GetTempPath(), "uploads-" + Guid.NewGuid().ToString("N"));

		public OnlineServicesTests()
		{
			var port = Billing.FreePort();
			_service = new AccountService(port, new[] { "KUNDE001:ABCDEFGHIJKL" }, _uploads);
			_service.Start();
			// Written before any test runs so the online calls reach this instance's port.
			Registry.SetValue(TimeServerKey, "szOnlineServicesHost", "http://127.0.0.1:" + port);
		}

		public void Dispose()
		{
			_service.Stop();
		}

		/// <summary>
		/// The three password boxes join to the account's password only when lastPasswordPart is
		/// IJKL: ABCD + EFGH + IJKL.
		/// </summary>
		private static KontoFührungForm NewKontoFührungForm(TimeServerWrapper wrapper, string lastPasswordPart)
		{
			var form = new KontoFührungForm(wrapper);
			Billing.Field<TextBox>(form, "_usernameTextBox").Text = "KUNDE001";
			Billing.Field<TextBox>(form, "_passwordTextBox1").Text = "ABCD";
			Billing.Field<TextBox>(form, "_passwordTextBox2").Text = "EFGH";
			Billing.Field<TextBox>(form, "_passwordTextBox3").Text = lastPasswordPart;
			return form;
		}

		[Fact]
		public void DepositedHoursLeaveTheLocalBlockAndAppearOnline()
		{
			var path = Billing.NewFolder("1;36000;" + Billing.Date(30));
			var wrapper = Billing.Begin(path, Billing.FreePort());
			try
			{
				var form = NewKontoFührungForm(wrapper, "IJKL");
				form.Show();
				Billing.Field<TabControl>(form, "_tabControl1").SelectedIndex = 1;
				// The local blocks have to be listed before their first row can be selected for
				// the deposit.
				Billing.Call(form, "DetermineLocalBlocksButtonClick", null, EventArgs.Empty);
				Billing.Field<ListView>(form, "_localBlocksListView").Items[0].Selected = true;
				Billing.Field<TextBox>(form, "_numHoursToDeposit").Text = "2";
				Billing.WhenOpen<Form>(message => { });
				Billing.Call(form, "DepositButtonClick", null, EventArgs.Empty);
				form.Close();

				// 10 local hours minus the 2 deposited leave 8.
				Assert.Equal(8, wrapper.GetAvailableTime());
				// The deposit creates a single online block of 2 hours that carries the local
				// block's end date, 30 days ahead.
				var block = OnlineServices.GetAvailableBlocks("KUNDE001", "ABCDEFGHIJKL").Single();
				Assert.Equal(2, block.NumHours);
				Assert.Equal(DateTime.Today.AddDays(30), block.EndDate);
				var transaction = OnlineServices.GetTransactions("KUNDE001", "ABCDEFGHIJKL", DateTime.Today).Single();
				Assert.Equal(2, transaction.HoursAdded);
				// A start one minute in the future excludes the deposit just made, since
				// AccountService returns only transactions dated at or after the start.
				Assert.Empty(OnlineServices.GetTransactions("KUNDE001", "ABCDEFGHIJKL", DateTime.Now.AddMinutes(1)));
			}
			finally
			{
				wrapper.TerminateSession();
			}
		}

		[Fact]
		public void WrongCredentialsAndWithdrawalsAreRefused()
		{
			// AccountService answers an unknown user and password pair with 404, and the client is
			// expected to raise UserNameOrPasswordInvalidException for it. ToList forces any
			// deferred enumeration, so the request runs inside Assert.Throws.
			Assert.Throws<UserNameOrPasswordInvalidException>(() => OnlineServices.GetAvailableBlocks("KUNDE001", "WRONG").ToList());
			Assert.Throws<UserNameOrPasswordInvalidException>(() => OnlineServices.DepositHours("KUNDE001", "WRONG", 1, DateTime.Today));
			// Withdrawals are refused with status 402, whose standard reason phrase, Payment
			// Required, is expected in the message.
			var refusal = Assert.Throws<InvalidOperationException>(() => OnlineServices.WithdrawHours("KUNDE001", "ABCDEFGHIJKL", "0000", 1, DateTime.Today));
			Assert.Contains("Payment Required", refusal.Message);
		}

		[Fact]
		public void TheCredentialsAreRememberedEncryptedForTheNextOpening()
		{
			// A wrapper with no session begun is enough for storing credentials.
			var form = NewKontoFührungForm(new TimeServerWrapper(), "IJKL");
			Billing.Call(form, "ButtonOkClick", null, EventArgs.Empty);
			// Read back as raw bytes; the check only shows that the last password part isn't
			// stored as plain UTF-8 text.
			var stored = (byte[])Registry.GetValue(TimeServerKey, "szPassword2", null);
			Assert.DoesNotContain("IJKL", Encoding.UTF8.GetString(stored));

			var next = new KontoFührungForm(new TimeServerWrapper());
			// Calling OnLoad loads the stored values without showing the form.
			Billing.Call(next, "OnLoad", EventArgs.Empty);
			Assert.Equal("IJKL", Billing.Field<TextBox>(next, "_passwordTextBox3").Text);
			Assert.Equal("KUNDE001", Billing.Field<TextBox>(next, "_usernameTextBox").Text);
		}

		[Fact]
		public void TheReceiptIsUploaded()
		{
			// AccountService decodes the uploaded bytes as UTF-16 and writes them out as text
			// under a time-stamped name. The equality therefore holds only if UploadFile sends the
			// text as UTF-16 bytes, and the test finds the file by listing the folder.
			OnlineServices.UploadFile("TimeWise Beleg vom: heute Für: Kunde Meier");

			Assert.Equal("TimeWise Beleg vom: heute Für: Kunde Meier", File.ReadAllText(Directory.GetFiles(_uploads).Single()));
		}
	}
}
