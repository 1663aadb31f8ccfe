/*
 * Manages an online hour account from a dialog. On open it loads saved credentials. It lets the
 * user withdraw hours from server-side time blocks into the local time server, deposit hours from
 * local blocks to the server, and list account transactions since a chosen date. Every server call
 * goes through OnlineServices with the user name and the joined password parts. Withdrawing and
 * depositing read the Tag of the selected ListView item, which the matching "Jetzt ermitteln"
 * handler sets, so a block must be fetched and selected before the action button works. OK saves
 * the credentials, encrypted for the current Windows user, and closes the form.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using Microsoft.Win32;

namespace TimeWise
{
	/// <summary>
	///     Form des Kontoführung.
	/// </summary>
	public class KontoFührungForm : Form
	{
		/// <summary>
		/// Registry key under HKEY_LOCAL_MACHINE where OnLoad reads and ButtonOkClick writes the
		/// encrypted credentials; it reuses the time server's configured key path.
		/// </summary>
		private const string PasswordKey = ServerConfiguration.TimeServerRegistryKeyString;
		private const string PasswordValueName = "szPassword2";

		/// <summary>
		/// Set only by the parameterized constructor. The withdraw, deposit and local-block
		/// handlers call members on it, so a form built with the default constructor leaves it
		/// null.
		/// </summary>
		private readonly TimeServerWrapper _timeServerWrapper;
		private	System.ComponentModel.IContainer components;

		private System.Windows.Forms.TextBox _usernameTextBox;
		private System.Windows.Forms.TextBox _passwordTextBox1;
		private System.Windows.Forms.ListView _kontoauszugView;
		private System.Windows.Forms.ColumnHeader _dateHeader;
		private System.Windows.Forms.ColumnHeader _addedHeader;
		private System.Windows.Forms.ColumnHeader _removedHeader;
		private System.Windows.Forms.ColumnHeader _typeHeader;
		private System.Windows.Forms.ColumnHeader _endDateHeader;
		private System.Windows.Forms.Button _getTransactionsButton;
		private System.Windows.Forms.DateTimePicker _dateTimePicker;
		private System.Windows.Forms.TabControl _tabControl1;
		private System.Windows.Forms.TabPage _tabPage1;
		private System.Windows.Forms.TabPage _tabPage2;
		private System.Windows.Forms.Label _label1;
		private System.Windows.Forms.Label _label2;
		private System.Windows.Forms.TextBox _passwordTextBox2;
		private System.Windows.Forms.TextBox _passwordTextBox3;
		private System.Windows.Forms.TabPage _tabPage3;
		private System.Windows.Forms.Label _getTransaktionenLabel;
		private System.Windows.Forms.Button _buttonOk;
		private System.Windows.Forms.ListView _availableBlocksListView;
		private System.Windows.Forms.Button _getAvailableBlocksButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label _getBlocksLabel;
		private System.Windows.Forms.Button _withDrawButton;
		private System.Windows.Forms.TextBox _withdrawelSum;
		private System.Windows.Forms.ColumnHeader _availableBlocksEndDateHeader;
		private System.Windows.Forms.ColumnHeader _availableBlocksHoursHeader;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button _depositButton;
		private System.Windows.Forms.TextBox _numHoursToDeposit;
		private System.Windows.Forms.ListView _localBlocksListView;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button _determinLocalBlocksButton;
		private System.Windows.Forms.Label label7;

		/// <summary>
		///     Der Default-Konstruktor.
		/// </summary>
        public KontoFührungForm() {
            // Builds the controls only and leaves _timeServerWrapper null.
            InitializeComponent();
        }

        /// <summary>
        ///     Der parametrisierte Konstruktor.
        /// </summary>
		/// <param name="timeServerWrapper">Eine einzelne Instanz des TimeServers.</param>
        public KontoFührungForm(TimeServerWrapper timeServerWrapper)
        {
            InitializeComponent();

			_timeServerWrapper = timeServerWrapper;
        }

        /// <summary>
        ///     Bei Aufruf des Formulars.
        /// </summary>
        /// <param name="e">Ein Windows-Ereignis.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Preselects the statement start date one year (365 days) before now.
            _dateTimePicker.Value = DateTime.Now.Subtract(new TimeSpan(365, 0, 0, 0));

			try
			{
				// Gespeicherten Benutzername und Passwort abrufen; nur dieser Windows-Benutzer kann sie entschlüsseln
				using var regKey = Registry.LocalMachine.OpenSubKey(PasswordKey);

				// A missing key yields a null regKey, and a missing or non-binary value yields
				// null, so both cases skip decryption and leave the text boxes empty.
				var protectedPassword = regKey?.GetValue(PasswordValueName, null) as byte[];
				// Unprotect with CurrentUser scope succeeds only for bytes protected by the same
				// Windows user. For any other user it throws, and the empty catch below swallows
				// the exception, so the fields simply stay blank.
				var combinedPassword = protectedPassword == null ? null : Encoding.UTF8.GetString(ProtectedData.Unprotect(protectedPassword, null, DataProtectionScope.CurrentUser));

				if (!string.IsNullOrEmpty(combinedPassword))
				{
					var usernameAndPassword = combinedPassword.Split(',');

					// The stored text has the form "user,part1,part2,part3". Only exactly four
					// comma-separated parts are accepted. A comma typed into any field gives five
					// or more parts, and then nothing is filled in.
					if (usernameAndPassword.Length == 4)
					{
						_usernameTextBox.Text = usernameAndPassword[0];
						_passwordTextBox1.Text = usernameAndPassword[1];
						_passwordTextBox2.Text = usernameAndPassword[2];
						_passwordTextBox3.Text = usernameAndPassword[3];
					}
				}
			}
			catch
			{
				// Gespeicherte Benutzeranmeldedaten können nicht abgerufen werden
			}
        }

		// Eigenschaften.

		private string UserName => _usernameTextBox.Text;

		/// <summary>
		/// Concatenates the three boxes without separators; for example "AB12", "CD34" and "EF56"
		/// become "AB12CD34EF56". The comma-separated form is used only for storage.
		/// </summary>
		private string Password => _passwordTextBox1.Text + _passwordTextBox2.Text + _passwordTextBox3.Text;

		// Private Methoden.

		/// <summary>
		///     Methode zur Rückgabe eines Bezeichners für einen Transaktionstyp.
		/// </summary>
		/// <param name="transactionType">Ein Transaktionstyp.</param>
		/// <returns>Ein String der den Transaktionstyp kennzeichnet.</returns>
        private static string GetTransactionTypeString(OnlineServices.TransactionTypes transactionType)
		{
			// Maps the server's transaction type to the German label shown in the statement's type
			// column. Any value not listed falls back to "Unbekannt".
			switch (transactionType)
			{
				case OnlineServices.TransactionTypes.CustomerOnlineTransaction:	return "Kunden-Transaktion";
				case OnlineServices.TransactionTypes.DieOnlineTransaction:		return "Nordlicht Gutschrift";
				case OnlineServices.TransactionTypes.CustomerPhoneTransaction:	return "Telefonische Transaktion";
				default:														return "Unbekannt";
			}
		}

		// Event-Handler.

        ///  <summary>
        ///      Behandelt Klicken auf Kontoauszuge vom Server abrufen.
        ///  </summary>
        ///  <param name="sender">Ein Object.</param>
        ///  <param name="e">Ein Windows-Ereignis.</param>
		private void GetTransactionsClick(object sender, EventArgs e)
		{
			// Clears the previous statement first, so a failed request leaves the list empty
			// rather than stale.
			_kontoauszugView.Items.Clear();

			Cursor = Cursors.WaitCursor;

			try
			{
				// Requests all transactions since the picker's date. A rejected login raises
				// UserNameOrPasswordInvalidException, which gets its own message below.
				var transactions = OnlineServices.GetTransactions(UserName, Password, _dateTimePicker.Value);

				foreach (var transaction in transactions)
				{
					// Zero amounts are shown as empty cells. For example, HoursRemoved 0 and
					// HoursAdded 5 give "" and "5".
					var hoursRemoved = transaction.HoursRemoved == 0
										   ? string.Empty
										   : transaction.HoursRemoved.ToString();

					var hoursAdded = transaction.HoursAdded == 0
								   	 ? string.Empty
								   	: transaction.HoursAdded.ToString();

					var transactionType = GetTransactionTypeString(transaction.TransactionType);

					// The cell order must match the column order in InitializeComponent: date,
					// removed hours under the "Abgehoben [h]" header, added hours under
					// "Hinzugefügt [h]", type, then end date.
					var item = new ListViewItem(new[]
					{
						transaction.Date.ToShortDateString(),
						hoursRemoved,
						hoursAdded,
						transactionType,
						transaction.EndDate.ToShortDateString()
					});

					_kontoauszugView.Items.Add(item);
				}
			}
			catch (UserNameOrPasswordInvalidException)
			{
				Cursor = Cursors.Default;

				MessageBox.Show("Die Zugangsdaten sind nicht korrekt.", "Benutzername oder Passwort stimmen nicht");
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;

				MessageBox.Show("Interner Fehler: " + ex.Message, "Der Vorgang konnte nicht durchgeführt werden.");
			}

			// Resets the cursor after both the success path and the handled error paths.
			Cursor = Cursors.Default;
		}

		/// <summary>
		///     Behandelt OK-Button.
		/// </summary>
        /// <param name="sender">Ein Object.</param>
        /// <param name="e">Ein Windows-Ereignis.</param>
        private void ButtonOkClick(object sender, EventArgs e)
		{
			// Benutzername und Passwort für diesen Windows-Benutzer verschlüsselt abspeichern

			try
			{
				// Opens the key, creating it if absent. Writing under HKEY_LOCAL_MACHINE can fail
				// without write access. Such a failure is swallowed and the form still closes.
				using var subKey = Registry.LocalMachine.CreateSubKey(PasswordKey);

				// Joins the four fields with commas, UTF-8 encodes them and protects them with
				// CurrentUser scope, the same format OnLoad splits on ','.
				subKey?.SetValue(PasswordValueName, ProtectedData.Protect(Encoding.UTF8.GetBytes(
										     _usernameTextBox.Text + "," +
										     _passwordTextBox1.Text + "," +
										     _passwordTextBox2.Text + "," +
										     _passwordTextBox3.Text), null, DataProtectionScope.CurrentUser));
			}
			catch
			{
				// Benutzeranmeldedaten können nicht gespeichert werden
			}

			// Closes whether or not saving succeeded.
			Close();
		}

		/// <summary>
		///     Behandelt das Drücken der Benutzernamen-Taste.
		/// </summary>
		/// <param name="sender">Das Benutzernamen-Textfeld.</param>
		/// <param name="e">Ein Windows-Ereignis.</param>
		private void UserNameTextBoxKeyUp(object sender, KeyEventArgs e)
		{
			// Moves focus to the first password box once the user name reaches exactly eight
			// characters after a key is released.
			if (_usernameTextBox.Text.Length == 8)
			{
				_passwordTextBox1.Focus();
			}
		}

		/// <summary>
		///     Behandelt das Drücken der Passwort-1-Taste.
		/// </summary>
		/// <param name="sender">Das Passwort-1-Textfeld des Passworts.</param>
		/// <param name="e">Ein Windows-Ereignis.</param>
		private void OnPw1KeyUp(object sender, KeyEventArgs e)
		{
			// The three password boxes take four characters each. Reaching exactly four moves
			// focus on to the next box.
			if (_passwordTextBox1.Text.Length == 4)
			{
				_passwordTextBox2.Focus();
			}
		}

		/// <summary>
		///     Behandelt das Drücken der Passwort-2-Taste.
		/// </summary>
		/// <param name="sender">Das Passwort-2-Textfeld des Passworts.</param>
		/// <param name="e">Ein Windows-Ereignis.</param>
		private void OnPw2KeyUp(object sender, KeyEventArgs e)
		{
			if (_passwordTextBox2.Text.Length == 4)
			{
				_passwordTextBox3.Focus();
			}
		}

		/// <summary>
		///     Behandelt Klicken auf Blöcke vom Server abrufen.
		/// </summary>
		/// <param name="sender">Ein Object.</param>
		/// <param name="e">Ein Windows-Ereignis.</param>
		private void GetAvailableBlocksButtonClick(object sender, EventArgs e)
		{
			_availableBlocksListView.Items.Clear();

			Cursor = Cursors.WaitCursor;

			try
			{
				// Each returned block is listed with its end date and hour count.
				var availableBlocks = OnlineServices.GetAvailableBlocks(UserName, Password);

				foreach (var timeBlock in availableBlocks)
				{
					var endDate = timeBlock.EndDate.ToShortDateString();
					var numHours = timeBlock.NumHours.ToString();

					var item = new ListViewItem(new[]
					{
						endDate,
						numHours
					})
					{
						// Stores a copy of hours and end date in the item's Tag.
						// WithDrawButtonClick reads it back to check the requested amount and to
						// name the block on the server.
						Tag = new OnlineServices.TimeBlock(timeBlock.NumHours,
														   timeBlock.EndDate)
					};

					_availableBlocksListView.Items.Add(item);
				}
			}
			catch (UserNameOrPasswordInvalidException)
			{
				Cursor = Cursors.Default;

				MessageBox.Show("Die Zugangsdaten sind nicht korrekt.", "Benutzername oder Passwort stimmen nicht");
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;

				MessageBox.Show("Interner Fehler: " + ex.Message,
								"Der Vorgang konnte nicht durchgeführt werden.");
			}

			Cursor = Cursors.Default;
		}

		/// <summary>
		///     Behandelt Klicken der Abhebenschlatfläche.
		/// </summary>
		/// <param name="sender">Ein Object.</param>
		/// <param name="e">Ein Windows-Ereignis.</param>
		private void WithDrawButtonClick(object sender, EventArgs e)
		{
            // Prüfen ob ein Zeitblock ausgewählt wurde.
            if (_availableBlocksListView.SelectedItems == null || _availableBlocksListView.SelectedItems.Count == 0)
            {
                MessageBox.Show("Bitte wählen Sie zunächst einen Zeitblock aus der Liste der verfügbaren Blöcke aus.");
                return;
            }

            // Prüfen ob eine gültige Summe eingegeben wurde.
			var numHours = 0;

			// TryParse rejects decimals and non-numeric text, so only whole numbers reach the
			// hour-count check.
			if (!Int32.TryParse(_withdrawelSum.Text, out numHours))
			{
				MessageBox.Show("Bitte geben Sie im Feld 'Anzahl Stunden' eine Zahl ohne Kommastellen ein.");

				return;
			}

            // Prüfen ob der Kunde ausreichend Stunden im Block hat.
            var timeBlock = (OnlineServices.TimeBlock) _availableBlocksListView.SelectedItems[0].Tag;

			// Compares against the hours fetched at list time, not a fresh server value.
			if (timeBlock.NumHours < numHours)
			{
				MessageBox.Show("Im ausgewählten Block stehen weniger Stunden zur Verfügung als Sie abbuchen möchten. Bitte wählen Sie einen anderen Block aus oder geben Sie eine kleinere Summe ein.");

				return;
			}

			// Abhebevorgang
			Cursor = Cursors.WaitCursor;

            // Blocks the UI thread for one second with the wait cursor shown before the server
            // request starts.
            System.Threading.Thread.Sleep(1000);

			try
			{
				// Clientnummer aus TimeWise holen.
				var clientNumberString = TimeServerWrapper.GetClientNumberDisplayString().Replace("-", string.Empty);

				// Stunden abheben.
				var result = OnlineServices.WithdrawHours(UserName, Password, clientNumberString, numHours, timeBlock.EndDate);

				// The server result is split on '-', and its first six parts are passed to AddTime
				// in order. A result with fewer than six parts throws IndexOutOfRangeException,
				// which the general catch reports. Login errors also land in that catch here,
				// since there is no separate handler.
				var resultSplitted = result.Split('-');

				_timeServerWrapper.AddTime(resultSplitted[0], resultSplitted[1],
										   resultSplitted[2], resultSplitted[3],
										   resultSplitted[4], resultSplitted[5]);

				// Clears the server block list because its hour counts are out of date after the
				// withdrawal. The user must fetch the blocks again before the next withdrawal.
				_availableBlocksListView.Items.Clear();

				MessageBox.Show("Die Stunden wurden erfolgreich übertragen.");

				Cursor = Cursors.Default;
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;
				
				MessageBox.Show("Interner Fehler: " + ex.Message,
								"Der Vorgang konnte nicht durchgeführt werden.");
			}
		}

		/// <summary>
		///     Behandelt Klicken erkennen Blöcke.
		/// </summary>
		/// <param name="sender">Ein Object.</param>
		/// <param name="e">Ein Windows-Event.</param>
		private void DetermineLocalBlocksButtonClick(object sender, EventArgs e)
		{
			_localBlocksListView.Items.Clear();

            // Fills the list from the local time server's block snapshots. Each item's Tag keeps
            // the snapshot so DepositButtonClick can read its Hours, EndDate and IdBlock. This
            // handler has no try/catch.
            var timeBlocks = _timeServerWrapper.GetTimeBlockSnapshots();
			foreach (var timeBlock in timeBlocks)
			{
				var endDate = timeBlock.EndDate.ToShortDateString();
				var hour = timeBlock.Hours.ToString();

				var item = new ListViewItem(new[]
				{
					endDate,
					hour
				})
				{
					Tag = timeBlock
				};

				_localBlocksListView.Items.Add(item);
			}
		}

		/// <summary>
		///     Behandelt Klicken einzahlen.
		/// </summary>
		/// <param name="sender">Ein Object.</param>
		/// <param name="e">Ein Windows-Ereignis.</param>
		private void DepositButtonClick(object sender, EventArgs e)
		{
			// Prüfen ob ein gültiger Zeitblock ausgewählt wurde
			if (_localBlocksListView.SelectedItems == null || _localBlocksListView.SelectedItems.Count == 0)
			{
				MessageBox.Show("Bitte wählen Sie zunächst einen Zeitblock aus, von dem Zeit überwiesen werden soll.");

				return;
			}

			// Prüfen ob eine gültige Summe eingegeben wurde.
			var numHours = 0;

			if (!Int32.TryParse(_numHoursToDeposit.Text, out numHours))
			{
				MessageBox.Show("Bitte geben Sie im Feld für die zu überweisenden Stunden eine Zahl ohne Nachkommastellen ein.");

				return;
			}

			// Prüfen ob die eingegebene Summe im Zeitblock enthalten ist
			var timeBlock = (TimeBlockSnapshotInfo) _localBlocksListView.SelectedItems[0].Tag;

			// Rejects amounts above the snapshot's hours. The snapshot reflects the state at the
			// time the list was filled.
			if (numHours > timeBlock.Hours)
			{
				MessageBox.Show("Im ausgewählten Zeitblock sind weniger Stunden enthalten als Sie überweisen möchten.");

				return;
			}

			Cursor = Cursors.WaitCursor;

			try
			{
                // The server deposit runs before the local removal, so a rejected deposit leaves
                // the local block unchanged. If RemoveTimeFromBlock throws afterwards, the server
                // booking has already happened and the generic error message is shown.
                OnlineServices.DepositHours(UserName, Password, numHours, timeBlock.EndDate);

                // Clears the local list so stale hour counts can't be selected again.
                _localBlocksListView.Items.Clear();

				_timeServerWrapper.RemoveTimeFromBlock(timeBlock.IdBlock, numHours);

				MessageBox.Show("Die Stunden wurden erfolgreich eingezahlt.");
			}
			catch (UserNameOrPasswordInvalidException)
			{
				Cursor = Cursors.Default;

				MessageBox.Show("Die Zugangsdaten sind nicht korrekt.", "Benutzername oder Passwort stimmen nicht");
			}
			catch (Exception ex)
			{
				Cursor = Cursors.Default;

				MessageBox.Show("Interner Fehler: " + ex.Message,
								"Der Vorgang konnte nicht durchgeführt werden.");
			}

			Cursor = Cursors.Default;
		}

		#region Vom Windows-Desinger generierter Code

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only during explicit disposal, then lets the base
            // form release its controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

		/// <summary>
		/// Creates and lays out the controls. It wires the user name and first two password boxes
		/// to the focus-advance handlers. All four credential boxes force upper case, so stored and
		/// sent credentials are upper case. Tab order is withdraw, deposit, then statement.
		/// </summary>
		private void InitializeComponent()
		{
			var componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(KontoFührungForm));
			_usernameTextBox = new System.Windows.Forms.TextBox();
			_passwordTextBox1 = new System.Windows.Forms.TextBox();
			_kontoauszugView = new System.Windows.Forms.ListView();
			_dateHeader = new System.Windows.Forms.ColumnHeader();
			_addedHeader = new System.Windows.Forms.ColumnHeader();
			_removedHeader = new System.Windows.Forms.ColumnHeader();
			_typeHeader = new System.Windows.Forms.ColumnHeader();
			_endDateHeader = new System.Windows.Forms.ColumnHeader();
			_getTransactionsButton = new System.Windows.Forms.Button();
			_dateTimePicker = new System.Windows.Forms.DateTimePicker();
			_tabControl1 = new System.Windows.Forms.TabControl();
			_tabPage1 = new System.Windows.Forms.TabPage();
			_withDrawButton = new System.Windows.Forms.Button();
			_withdrawelSum = new System.Windows.Forms.TextBox();
			_availableBlocksListView = new System.Windows.Forms.ListView();
			_availableBlocksEndDateHeader = new System.Windows.Forms.ColumnHeader();
			_availableBlocksHoursHeader = new System.Windows.Forms.ColumnHeader();
			_getAvailableBlocksButton = new System.Windows.Forms.Button();
			label3 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			label1 = new System.Windows.Forms.Label();
			_getBlocksLabel = new System.Windows.Forms.Label();
			_tabPage2 = new System.Windows.Forms.TabPage();
			_determinLocalBlocksButton = new System.Windows.Forms.Button();
			label7 = new System.Windows.Forms.Label();
			_depositButton = new System.Windows.Forms.Button();
			_numHoursToDeposit = new System.Windows.Forms.TextBox();
			_localBlocksListView = new System.Windows.Forms.ListView();
			columnHeader1 = new System.Windows.Forms.ColumnHeader();
			columnHeader2 = new System.Windows.Forms.ColumnHeader();
			label4 = new System.Windows.Forms.Label();
			label5 = new System.Windows.Forms.Label();
			label6 = new System.Windows.Forms.Label();
			_tabPage3 = new System.Windows.Forms.TabPage();
			_getTransaktionenLabel = new System.Windows.Forms.Label();
			_label1 = new System.Windows.Forms.Label();
			_label2 = new System.Windows.Forms.Label();
			_passwordTextBox2 = new System.Windows.Forms.TextBox();
			_passwordTextBox3 = new System.Windows.Forms.TextBox();
			_buttonOk = new System.Windows.Forms.Button();
			_tabControl1.SuspendLayout();
			_tabPage1.SuspendLayout();
			_tabPage2.SuspendLayout();
			_tabPage3.SuspendLayout();
			SuspendLayout();
			// 
			// _usernameTextBox
			// 
			_usernameTextBox.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			_usernameTextBox.Location = new System.Drawing.Point(96, 6);
			_usernameTextBox.Name = "_usernameTextBox";
			_usernameTextBox.Size = new System.Drawing.Size(100, 20);
			_usernameTextBox.TabIndex = 0;
			_usernameTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(UserNameTextBoxKeyUp);
			// 
			// _passwordTextBox1
			// 
			_passwordTextBox1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			_passwordTextBox1.Location = new System.Drawing.Point(270, 6);
			_passwordTextBox1.Name = "_passwordTextBox1";
			_passwordTextBox1.Size = new System.Drawing.Size(45, 20);
			_passwordTextBox1.TabIndex = 1;
			_passwordTextBox1.KeyUp += new System.Windows.Forms.KeyEventHandler(OnPw1KeyUp);
			// 
			// _kontoauszugView
			// 
			_kontoauszugView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._dateHeader,
            this._addedHeader,
            this._removedHeader,
            this._typeHeader,
            this._endDateHeader});
			_kontoauszugView.GridLines = true;
			_kontoauszugView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			_kontoauszugView.HideSelection = false;
			_kontoauszugView.Location = new System.Drawing.Point(6, 32);
			_kontoauszugView.Name = "_kontoauszugView";
			_kontoauszugView.Size = new System.Drawing.Size(520, 262);
			_kontoauszugView.TabIndex = 3;
			_kontoauszugView.UseCompatibleStateImageBehavior = false;
			_kontoauszugView.View = System.Windows.Forms.View.Details;
			// 
			// _dateHeader
			// 
			_dateHeader.Text = "Datum";
			_dateHeader.Width = 79;
			// 
			// _addedHeader
			// 
			_addedHeader.Text = "Abgehoben [h]";
			_addedHeader.Width = 87;
			// 
			// _removedHeader
			// 
			_removedHeader.Text = "Hinzugefügt [h]";
			_removedHeader.Width = 86;
			// 
			// _typeHeader
			// 
			_typeHeader.Text = "Art der Buchung";
			_typeHeader.Width = 138;
			// 
			// _endDateHeader
			// 
			_endDateHeader.Text = "Ablaufdatum";
			_endDateHeader.Width = 86;
			// 
			// _getTransactionsButton
			// 
			_getTransactionsButton.Location = new System.Drawing.Point(335, 3);
			_getTransactionsButton.Name = "_getTransactionsButton";
			_getTransactionsButton.Size = new System.Drawing.Size(149, 23);
			_getTransactionsButton.TabIndex = 4;
			_getTransactionsButton.Text = "Kontoauszug abrufen";
			_getTransactionsButton.UseVisualStyleBackColor = true;
			_getTransactionsButton.Click += new System.EventHandler(GetTransactionsClick);
			// 
			// _dateTimePicker
			// 
			_dateTimePicker.Location = new System.Drawing.Point(129, 6);
			_dateTimePicker.Name = "_dateTimePicker";
			_dateTimePicker.Size = new System.Drawing.Size(200, 20);
			_dateTimePicker.TabIndex = 5;
			// 
			// _tabControl1
			// 
			_tabControl1.Controls.Add(_tabPage1);
			_tabControl1.Controls.Add(_tabPage2);
			_tabControl1.Controls.Add(_tabPage3);
			_tabControl1.Location = new System.Drawing.Point(12, 33);
			_tabControl1.Name = "_tabControl1";
			_tabControl1.SelectedIndex = 0;
			_tabControl1.Size = new System.Drawing.Size(540, 326);
			_tabControl1.TabIndex = 6;
			// 
			// _tabPage1
			// 
			_tabPage1.Controls.Add(_withDrawButton);
			_tabPage1.Controls.Add(_withdrawelSum);
			_tabPage1.Controls.Add(_availableBlocksListView);
			_tabPage1.Controls.Add(_getAvailableBlocksButton);
			_tabPage1.Controls.Add(label3);
			_tabPage1.Controls.Add(label2);
			_tabPage1.Controls.Add(label1);
			_tabPage1.Controls.Add(_getBlocksLabel);
			_tabPage1.Location = new System.Drawing.Point(4, 22);
			_tabPage1.Name = "_tabPage1";
			_tabPage1.Padding = new System.Windows.Forms.Padding(3);
			_tabPage1.Size = new System.Drawing.Size(532, 300);
			_tabPage1.TabIndex = 0;
			_tabPage1.Text = "Vom Internetkonto abheben";
			_tabPage1.UseVisualStyleBackColor = true;
			// 
			// _withDrawButton
			// 
			_withDrawButton.Location = new System.Drawing.Point(227, 226);
			_withDrawButton.Name = "_withDrawButton";
			_withDrawButton.Size = new System.Drawing.Size(75, 23);
			_withDrawButton.TabIndex = 5;
			_withDrawButton.Text = "Abheben";
			_withDrawButton.UseVisualStyleBackColor = true;
			_withDrawButton.Click += new System.EventHandler(WithDrawButtonClick);
			// 
			// _withdrawelSum
			// 
			_withdrawelSum.Location = new System.Drawing.Point(118, 228);
			_withdrawelSum.Name = "_withdrawelSum";
			_withdrawelSum.Size = new System.Drawing.Size(103, 20);
			_withdrawelSum.TabIndex = 4;
			// 
			// _availableBlocksListView
			// 
			_availableBlocksListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._availableBlocksEndDateHeader,
            this._availableBlocksHoursHeader});
			_availableBlocksListView.FullRowSelect = true;
			_availableBlocksListView.GridLines = true;
			_availableBlocksListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			_availableBlocksListView.HideSelection = false;
			_availableBlocksListView.Location = new System.Drawing.Point(30, 96);
			_availableBlocksListView.MultiSelect = false;
			_availableBlocksListView.Name = "_availableBlocksListView";
			_availableBlocksListView.Size = new System.Drawing.Size(191, 97);
			_availableBlocksListView.TabIndex = 3;
			_availableBlocksListView.UseCompatibleStateImageBehavior = false;
			_availableBlocksListView.View = System.Windows.Forms.View.Details;
			// 
			// _availableBlocksEndDateHeader
			// 
			_availableBlocksEndDateHeader.Text = "Enddatum";
			_availableBlocksEndDateHeader.Width = 95;
			// 
			// _availableBlocksHoursHeader
			// 
			_availableBlocksHoursHeader.Text = "Stundenzahl";
			_availableBlocksHoursHeader.Width = 79;
			// 
			// _getAvailableBlocksButton
			// 
			_getAvailableBlocksButton.Location = new System.Drawing.Point(30, 34);
			_getAvailableBlocksButton.Name = "_getAvailableBlocksButton";
			_getAvailableBlocksButton.Size = new System.Drawing.Size(191, 23);
			_getAvailableBlocksButton.TabIndex = 1;
			_getAvailableBlocksButton.Text = "Jetzt ermitteln";
			_getAvailableBlocksButton.UseVisualStyleBackColor = true;
			_getAvailableBlocksButton.Click += new System.EventHandler(GetAvailableBlocksButtonClick);
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(27, 231);
			label3.Name = "label3";
			label3.Size = new System.Drawing.Size(85, 13);
			label3.TabIndex = 0;
			label3.Text = "Anzahl Stunden:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(11, 204);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(255, 13);
			label2.TabIndex = 0;
			label2.Text = "3.) Gewünschte Stundenzahl angeben und abheben";
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(11, 74);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(189, 13);
			label1.TabIndex = 0;
			label1.Text = "2.) Block für die Entnahme auswählen ";
			// 
			// _getBlocksLabel
			// 
			_getBlocksLabel.AutoSize = true;
			_getBlocksLabel.Location = new System.Drawing.Point(11, 16);
			_getBlocksLabel.Name = "_getBlocksLabel";
			_getBlocksLabel.Size = new System.Drawing.Size(169, 13);
			_getBlocksLabel.TabIndex = 0;
			_getBlocksLabel.Text = "1.) Verfügbare Zeitblöcke ermitteln";
			// 
			// _tabPage2
			// 
			_tabPage2.Controls.Add(_determinLocalBlocksButton);
			_tabPage2.Controls.Add(label7);
			_tabPage2.Controls.Add(_depositButton);
			_tabPage2.Controls.Add(_numHoursToDeposit);
			_tabPage2.Controls.Add(_localBlocksListView);
			_tabPage2.Controls.Add(label4);
			_tabPage2.Controls.Add(label5);
			_tabPage2.Controls.Add(label6);
			_tabPage2.Location = new System.Drawing.Point(4, 22);
			_tabPage2.Name = "_tabPage2";
			_tabPage2.Padding = new System.Windows.Forms.Padding(3);
			_tabPage2.Size = new System.Drawing.Size(532, 300);
			_tabPage2.TabIndex = 1;
			_tabPage2.Text = "Ins Internetkonto überweisen";
			_tabPage2.UseVisualStyleBackColor = true;
			// 
			// _determinLocalBlocksButton
			// 
			_determinLocalBlocksButton.Location = new System.Drawing.Point(33, 34);
			_determinLocalBlocksButton.Name = "_determinLocalBlocksButton";
			_determinLocalBlocksButton.Size = new System.Drawing.Size(191, 23);
			_determinLocalBlocksButton.TabIndex = 13;
			_determinLocalBlocksButton.Text = "Jetzt ermitteln";
			_determinLocalBlocksButton.UseVisualStyleBackColor = true;
			_determinLocalBlocksButton.Click += new System.EventHandler(DetermineLocalBlocksButtonClick);
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(14, 18);
			label7.Name = "label7";
			label7.Size = new System.Drawing.Size(169, 13);
			label7.TabIndex = 12;
			label7.Text = "1.) Verfügbare Zeitblöcke ermitteln";
			// 
			// _depositButton
			// 
			_depositButton.Location = new System.Drawing.Point(230, 268);
			_depositButton.Name = "_depositButton";
			_depositButton.Size = new System.Drawing.Size(75, 23);
			_depositButton.TabIndex = 11;
			_depositButton.Text = "Überweisen";
			_depositButton.UseVisualStyleBackColor = true;
			_depositButton.Click += new System.EventHandler(DepositButtonClick);
			// 
			// _numHoursToDeposit
			// 
			_numHoursToDeposit.Location = new System.Drawing.Point(121, 270);
			_numHoursToDeposit.Name = "_numHoursToDeposit";
			_numHoursToDeposit.Size = new System.Drawing.Size(103, 20);
			_numHoursToDeposit.TabIndex = 10;
			// 
			// _localBlocksListView
			// 
			_localBlocksListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			_localBlocksListView.FullRowSelect = true;
			_localBlocksListView.GridLines = true;
			_localBlocksListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			_localBlocksListView.HideSelection = false;
			_localBlocksListView.Location = new System.Drawing.Point(33, 92);
			_localBlocksListView.MultiSelect = false;
			_localBlocksListView.Name = "_localBlocksListView";
			_localBlocksListView.Size = new System.Drawing.Size(215, 137);
			_localBlocksListView.TabIndex = 9;
			_localBlocksListView.UseCompatibleStateImageBehavior = false;
			_localBlocksListView.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			columnHeader1.Text = "Enddatum";
			columnHeader1.Width = 119;
			// 
			// columnHeader2
			// 
			columnHeader2.Text = "Stundenzahl";
			columnHeader2.Width = 78;
			// 
			// label4
			// 
			label4.AutoSize = true;
			label4.Location = new System.Drawing.Point(30, 273);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(85, 13);
			label4.TabIndex = 6;
			label4.Text = "Anzahl Stunden:";
			// 
			// label5
			// 
			label5.AutoSize = true;
			label5.Location = new System.Drawing.Point(14, 246);
			label5.Name = "label5";
			label5.Size = new System.Drawing.Size(371, 13);
			label5.TabIndex = 7;
			label5.Text = "3.) Gewünschte Stundenzahl angeben und auf das Internetkonto überweisen";
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(14, 70);
			label6.Name = "label6";
			label6.Size = new System.Drawing.Size(203, 13);
			label6.TabIndex = 8;
			label6.Text = "2.) Block für die Überweisung auswählen ";
			// 
			// _tabPage3
			// 
			_tabPage3.Controls.Add(_getTransaktionenLabel);
			_tabPage3.Controls.Add(_kontoauszugView);
			_tabPage3.Controls.Add(_dateTimePicker);
			_tabPage3.Controls.Add(_getTransactionsButton);
			_tabPage3.Location = new System.Drawing.Point(4, 22);
			_tabPage3.Name = "_tabPage3";
			_tabPage3.Padding = new System.Windows.Forms.Padding(3);
			_tabPage3.Size = new System.Drawing.Size(532, 300);
			_tabPage3.TabIndex = 2;
			_tabPage3.Text = "Kontoauszug";
			_tabPage3.UseVisualStyleBackColor = true;
			// 
			// _getTransaktionenLabel
			// 
			_getTransaktionenLabel.AutoSize = true;
			_getTransaktionenLabel.Location = new System.Drawing.Point(6, 8);
			_getTransaktionenLabel.Name = "_getTransaktionenLabel";
			_getTransaktionenLabel.Size = new System.Drawing.Size(117, 13);
			_getTransaktionenLabel.TabIndex = 4;
			_getTransaktionenLabel.Text = "Alle Transaktionen seit:";
			// 
			// _label1
			// 
			_label1.AutoSize = true;
			_label1.Location = new System.Drawing.Point(12, 9);
			_label1.Name = "_label1";
			_label1.Size = new System.Drawing.Size(78, 13);
			_label1.TabIndex = 7;
			_label1.Text = "Benutzername:";
			// 
			// _label2
			// 
			_label2.AutoSize = true;
			_label2.Location = new System.Drawing.Point(211, 9);
			_label2.Name = "_label2";
			_label2.Size = new System.Drawing.Size(53, 13);
			_label2.TabIndex = 7;
			_label2.Text = "Passwort:";
			// 
			// _passwordTextBox2
			// 
			_passwordTextBox2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			_passwordTextBox2.Location = new System.Drawing.Point(321, 6);
			_passwordTextBox2.Name = "_passwordTextBox2";
			_passwordTextBox2.Size = new System.Drawing.Size(45, 20);
			_passwordTextBox2.TabIndex = 2;
			_passwordTextBox2.KeyUp += new System.Windows.Forms.KeyEventHandler(OnPw2KeyUp);
			// 
			// _passwordTextBox3
			// 
			_passwordTextBox3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
			_passwordTextBox3.Location = new System.Drawing.Point(372, 6);
			_passwordTextBox3.Name = "_passwordTextBox3";
			_passwordTextBox3.Size = new System.Drawing.Size(45, 20);
			_passwordTextBox3.TabIndex = 3;
			// 
			// _buttonOk
			// 
			_buttonOk.Location = new System.Drawing.Point(473, 365);
			_buttonOk.Name = "_buttonOk";
			_buttonOk.Size = new System.Drawing.Size(75, 23);
			_buttonOk.TabIndex = 8;
			_buttonOk.Text = "OK";
			_buttonOk.UseVisualStyleBackColor = true;
			_buttonOk.Click += new System.EventHandler(ButtonOkClick);
			// 
			// KontoFührungForm
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(562, 396);
			Controls.Add(_buttonOk);
			Controls.Add(_label2);
			Controls.Add(_label1);
			Controls.Add(_tabControl1);
			Controls.Add(_passwordTextBox3);
			Controls.Add(_passwordTextBox2);
			Controls.Add(_passwordTextBox1);
			Controls.Add(_usernameTextBox);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			Icon = ((System.Drawing.Icon) (componentResourceManager.GetObject("$this.Icon")));
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "KontoFührungForm";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Text = "Kontoführung";
			TopMost = true;
			_tabControl1.ResumeLayout(false);
			_tabPage1.ResumeLayout(false);
			_tabPage1.PerformLayout();
			_tabPage2.ResumeLayout(false);
			_tabPage2.PerformLayout();
			_tabPage3.ResumeLayout(false);
			_tabPage3.PerformLayout();
			ResumeLayout(false);
			PerformLayout();

		}

		#endregion
	}
}
