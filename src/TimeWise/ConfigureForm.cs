/*
 * A settings dialog that reads client and server options from two subkeys under HKEY_LOCAL_MACHINE
 * into its controls when the form loads, and writes them back when OK is clicked. OnLoad and
 * ButtonOkClick mirror each other value by value, so both must agree on the value names and
 * encodings: 1/0 flags, the shutdown time split into hour, minute and second integers, and an
 * inverted listen flag. Each subkey is handled in its own try block, so an error on one side is
 * shown in a message box and does not stop the other side from loading or saving.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TimeWise
{
	public class ConfigureForm : Form
	{
		private System.ComponentModel.IContainer components;
		private TabControl _tabControl1;
		private TabPage _tabPage1;
		private TabPage _tabPage2;
		private RadioButton _clientConnectNonLocal;
		private RadioButton _clientsConnectLocal;
		private NumericUpDown _clientsTimeoutTime;
		private Label label1;
		private Label label3;
		private NumericUpDown _clientsServerPort;
		private Label label2;
		private TextBox _clientsServerName;
		private DateTimePicker _serverShutdownTime;
		private CheckBox _suspendServerOnScreenSaver;
		private CheckBox _suspendServerAtFixedTime;
		private NumericUpDown _serverPort;
		private Label label4;
		private Button buttonOK;
		private CheckBox _serverListensLocalOnly;
		
		public ConfigureForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Keys are opened with CreateSubKey, so loading creates a missing key. Missing values fall
		/// back to the same defaults the designer sets on the controls. A value stored with a type
		/// other than an int or string makes its cast throw, which the catch reports.
		/// </summary>
		protected override void OnLoad(System.EventArgs e) 
		{
			base.OnLoad(e);
			try
			{
				int IsNetworkSetup = 0;
				int csMaxTimeout = 20;
				int nPortNumber = 6000;
				string szServerName = ServerConfiguration.DefaultServerName;
				
				using RegistryKey TimeClientRegKey = Registry.LocalMachine.CreateSubKey(ServerConfiguration.TimeClientRegistryKeyString);
				if ( TimeClientRegKey != null )
				{
					IsNetworkSetup		= (int)TimeClientRegKey.GetValue(ServerConfiguration.IsNetworkSetupString, 0);
					csMaxTimeout		= (int)TimeClientRegKey.GetValue(ServerConfiguration.MaxTimeoutString, 20);
					// The timeout control only accepts 0 to 60, and assigning a Value outside that
					// range would throw. An out-of-range value is therefore reset to 20 instead.
					if ( csMaxTimeout < 0 || csMaxTimeout > 60 )
					{
						csMaxTimeout = 20;
					}
					nPortNumber			= (int)TimeClientRegKey.GetValue(ServerConfiguration.PortNumberString, 6000);
					szServerName		= (string)TimeClientRegKey.GetValue(ServerConfiguration.ServerNameString, ServerConfiguration.DefaultServerName);
				}
				if ( IsNetworkSetup == 1 )
				{
					_clientConnectNonLocal.Checked = true;
				}
				else
				{
					_clientsConnectLocal.Checked = true;
				}
                _clientsTimeoutTime.Value       = csMaxTimeout;
                // The stored port is not range-checked, and this control accepts only 1024 to
                // 24000. A value such as 80 throws here, the server name below is then left at its
                // designer default, and the error goes to the catch.
                _clientsServerPort.Value        = nPortNumber;
                _clientsServerName.Text         = szServerName;
			}
			catch ( Exception Ex )
			{
              MessageBox.Show("Interner Fehler beim auslesen der Client-Einstellungen: " + Ex.Message );
			}
			try
			{
				int fIsAutoShutdown			= 0;
				int nHourShutdown			= 23;
				int nMinShutdown			= 59;
				int nSecShutdown			= 0;
				int fShutdownOnScreenSaver	= 0;
				int fListenOnEveryNic		= 0;
				int nPortNumber				= 6000;
				
				using RegistryKey TimeServerRegKey = Registry.LocalMachine.CreateSubKey(ServerConfiguration.TimeServerRegistryKeyString);
				if ( TimeServerRegKey != null )
				{
					fIsAutoShutdown			= (int)TimeServerRegKey.GetValue(ServerConfiguration.IsAutoShutdownString, 0);
					nHourShutdown			= (int)TimeServerRegKey.GetValue(ServerConfiguration.HourShutdownString, 23);
					nMinShutdown			= (int)TimeServerRegKey.GetValue(ServerConfiguration.MinuteShutdownString, 59);
					nSecShutdown			= (int)TimeServerRegKey.GetValue(ServerConfiguration.SecondShutdownString, 0);
					fShutdownOnScreenSaver	= (int)TimeServerRegKey.GetValue(ServerConfiguration.ShutdownOnScreenSaverString, 0);
					fListenOnEveryNic		= (int)TimeServerRegKey.GetValue(ServerConfiguration.ListenOnEveryNicString, 0);
					nPortNumber				= (int)TimeServerRegKey.GetValue(ServerConfiguration.PortNumberString, 6000);
				}
				_serverPort.Value						= nPortNumber;
				_suspendServerOnScreenSaver.Checked		= (fShutdownOnScreenSaver == 1);
				_suspendServerAtFixedTime.Checked		= (fIsAutoShutdown == 1);
				// The stored flag means "listen on every NIC", so it is inverted. A value of 0
				// checks "local only".
				_serverListensLocalOnly.Checked			= (fListenOnEveryNic == 0);
				// The date part is arbitrary because only the time of day is stored. An hour above
				// 23, or a minute or second above 59, makes this constructor throw.
				_serverShutdownTime.Value				= new DateTime(2000,1,1, nHourShutdown, nMinShutdown, nSecShutdown);
			}
			catch ( Exception Ex )
			{
                MessageBox.Show("Interner Fehler beim auslesen der Server-Einstellungen: " + Ex.Message );
			}
		}
		
		/// <summary>
		/// Both subkeys are written, and then the form closes with DialogResult.OK even if either
		/// save failed.
		/// </summary>
		void ButtonOkClick(object sender, EventArgs e)
		{
			// Save Client Configuration
			try
			{
				using RegistryKey TimeClientRegKey = Registry.LocalMachine.CreateSubKey(ServerConfiguration.TimeClientRegistryKeyString);
				if ( TimeClientRegKey != null )
				{
					// 1 selects the network option, matching the check in OnLoad.
					TimeClientRegKey.SetValue(ServerConfiguration.IsNetworkSetupString,		_clientConnectNonLocal.Checked	? 1 : 0);
					TimeClientRegKey.SetValue(ServerConfiguration.MaxTimeoutString,			(int)_clientsTimeoutTime.Value);
					TimeClientRegKey.SetValue(ServerConfiguration.PortNumberString,			(int)_clientsServerPort.Value);
					TimeClientRegKey.SetValue(ServerConfiguration.ServerNameString,			_clientsServerName.Text);
				}
			}
            catch (Exception Ex)
            {
                MessageBox.Show("Interner Fehler beim speichern der Client-Einstellungen: " + Ex.Message);
            }
			// Save Server Configuration
			try
			{
				using RegistryKey TimeServerRegKey = Registry.LocalMachine.CreateSubKey(ServerConfiguration.TimeServerRegistryKeyString);
				if ( TimeServerRegKey != null )
				{
					TimeServerRegKey.SetValue(ServerConfiguration.IsAutoShutdownString,		_suspendServerAtFixedTime.Checked ? 1 : 0);
					// Only the time of day is persisted. For example, 23:59:00 is stored as 23, 59
					// and 0.
					TimeServerRegKey.SetValue(ServerConfiguration.HourShutdownString,			_serverShutdownTime.Value.Hour);
					TimeServerRegKey.SetValue(ServerConfiguration.MinuteShutdownString,			_serverShutdownTime.Value.Minute);
					TimeServerRegKey.SetValue(ServerConfiguration.SecondShutdownString,			_serverShutdownTime.Value.Second);
					TimeServerRegKey.SetValue(ServerConfiguration.ShutdownOnScreenSaverString,	_suspendServerOnScreenSaver.Checked	? 1 : 0);
					// Inverted on save to match OnLoad: a checked "local only" box is stored as 0.
					TimeServerRegKey.SetValue(ServerConfiguration.ListenOnEveryNicString,		_serverListensLocalOnly.Checked		? 0 : 1);
					TimeServerRegKey.SetValue(ServerConfiguration.PortNumberString,			(int)_serverPort.Value);
				}
			}
            catch (Exception Ex)
            {
                MessageBox.Show("Interner Fehler beim speichern der Server-Einstellungen: " + Ex.Message);
            }
			DialogResult = DialogResult.OK;
			Close();
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		
		/// <summary>
		/// Builds the two tab pages. It sets the port limits to 1024–24000 and the timeout limits
		/// to 0–60, which the load code depends on. It also wires the OK button to ButtonOkClick.
		/// </summary>
		void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureForm));
            this._tabControl1 = new System.Windows.Forms.TabControl();
            this._tabPage1 = new System.Windows.Forms.TabPage();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this._clientConnectNonLocal = new System.Windows.Forms.RadioButton();
            this._clientsConnectLocal = new System.Windows.Forms.RadioButton();
            this._tabPage2 = new System.Windows.Forms.TabPage();
            this.label4 = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this._clientsTimeoutTime = new System.Windows.Forms.NumericUpDown();
            this._clientsServerName = new System.Windows.Forms.TextBox();
            this._clientsServerPort = new System.Windows.Forms.NumericUpDown();
            this._serverShutdownTime = new System.Windows.Forms.DateTimePicker();
            this._suspendServerOnScreenSaver = new System.Windows.Forms.CheckBox();
            this._serverListensLocalOnly = new System.Windows.Forms.CheckBox();
            this._suspendServerAtFixedTime = new System.Windows.Forms.CheckBox();
            this._serverPort = new System.Windows.Forms.NumericUpDown();
            this._tabControl1.SuspendLayout();
            this._tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._clientsTimeoutTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._clientsServerPort)).BeginInit();
            this._tabPage2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._serverPort)).BeginInit();
            this.SuspendLayout();
            // 
            // _tabControl1
            // 
            this._tabControl1.Controls.Add(this._tabPage1);
            this._tabControl1.Controls.Add(this._tabPage2);
            this._tabControl1.Location = new System.Drawing.Point(12, 12);
            this._tabControl1.Name = "_tabControl1";
            this._tabControl1.SelectedIndex = 0;
            this._tabControl1.Size = new System.Drawing.Size(470, 190);
            this._tabControl1.TabIndex = 0;
            // 
            // _tabPage1
            // 
            this._tabPage1.Controls.Add(this._clientsServerName);
            this._tabPage1.Controls.Add(this._clientsTimeoutTime);
            this._tabPage1.Controls.Add(this.label3);
            this._tabPage1.Controls.Add(this.label1);
            this._tabPage1.Controls.Add(this._clientsServerPort);
            this._tabPage1.Controls.Add(this.label2);
            this._tabPage1.Controls.Add(this._clientsConnectLocal);
            this._tabPage1.Controls.Add(this._clientConnectNonLocal);
            this._tabPage1.Location = new System.Drawing.Point(4, 22);
            this._tabPage1.Name = "_tabPage1";
            this._tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this._tabPage1.Size = new System.Drawing.Size(462, 164);
            this._tabPage1.TabIndex = 0;
            this._tabPage1.Text = "Client-Konfiguration";
            this._tabPage1.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(28, 95);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(201, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "IP-Adresse oder DNS-Name des Servers:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 134);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(174, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Maximal Wartezeit der Clients [sec]:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(28, 64);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(104, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "Port auf dem Server:";
            // 
            // _clientConnectNonLocal
            // 
            this._clientConnectNonLocal.AutoSize = true;
            this._clientConnectNonLocal.Location = new System.Drawing.Point(9, 33);
            this._clientConnectNonLocal.Name = "_clientConnectNonLocal";
            this._clientConnectNonLocal.Size = new System.Drawing.Size(237, 17);
            this._clientConnectNonLocal.TabIndex = 1;
            this._clientConnectNonLocal.Text = "Der Server ist über das Netzwerk erreichbar. ";
            this._clientConnectNonLocal.UseVisualStyleBackColor = true;
            // 
            // _clientsConnectLocal
            // 
            this._clientsConnectLocal.AutoSize = true;
            this._clientsConnectLocal.Checked = true;
            this._clientsConnectLocal.Location = new System.Drawing.Point(9, 10);
            this._clientsConnectLocal.Name = "_clientsConnectLocal";
            this._clientsConnectLocal.Size = new System.Drawing.Size(437, 17);
            this._clientsConnectLocal.TabIndex = 0;
            this._clientsConnectLocal.TabStop = true;
            this._clientsConnectLocal.Text = "Der Server läuft auf dem gleichen Computer wie der Client (Clients verbinden sich " +
    "lokal.)";
            this._clientsConnectLocal.UseVisualStyleBackColor = true;
            // 
            // _tabPage2
            // 
            this._tabPage2.Controls.Add(this._serverShutdownTime);
            this._tabPage2.Controls.Add(this._suspendServerOnScreenSaver);
            this._tabPage2.Controls.Add(this._serverListensLocalOnly);
            this._tabPage2.Controls.Add(this._suspendServerAtFixedTime);
            this._tabPage2.Controls.Add(this._serverPort);
            this._tabPage2.Controls.Add(this.label4);
            this._tabPage2.Location = new System.Drawing.Point(4, 22);
            this._tabPage2.Name = "_tabPage2";
            this._tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this._tabPage2.Size = new System.Drawing.Size(462, 164);
            this._tabPage2.TabIndex = 1;
            this._tabPage2.Text = "Server-Konfiguration";
            this._tabPage2.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(8, 16);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(255, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "Port auf dem Server (Muß in Firewalls geöffnet sein.):";
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new System.Drawing.Point(403, 208);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.ButtonOkClick);
            // 
            // _clientsTimeoutTime
            // 
            this._clientsTimeoutTime.Location = new System.Drawing.Point(188, 132);
            this._clientsTimeoutTime.Maximum = new decimal(new int[] {
            60,
            0,
            0,
            0});
            this._clientsTimeoutTime.Name = "_clientsTimeoutTime";
            this._clientsTimeoutTime.Size = new System.Drawing.Size(73, 20);
            this._clientsTimeoutTime.TabIndex = 4;
            this._clientsTimeoutTime.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // _clientsServerName
            // 
            this._clientsServerName.Location = new System.Drawing.Point(235, 92);
            this._clientsServerName.Name = "_clientsServerName";
            this._clientsServerName.Size = new System.Drawing.Size(134, 20);
            this._clientsServerName.TabIndex = 3;
            this._clientsServerName.Text = "127.0.0.1";
            // 
            // _clientsServerPort
            // 
            this._clientsServerPort.Location = new System.Drawing.Point(138, 62);
            this._clientsServerPort.Maximum = new decimal(new int[] {
            24000,
            0,
            0,
            0});
            this._clientsServerPort.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this._clientsServerPort.Name = "_clientsServerPort";
            this._clientsServerPort.Size = new System.Drawing.Size(76, 20);
            this._clientsServerPort.TabIndex = 2;
            this._clientsServerPort.Value = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            // 
            // _serverShutdownTime
            // 
            this._serverShutdownTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this._serverShutdownTime.Location = new System.Drawing.Point(229, 63);
            this._serverShutdownTime.Name = "_serverShutdownTime";
            this._serverShutdownTime.ShowUpDown = true;
            this._serverShutdownTime.Size = new System.Drawing.Size(97, 20);
            this._serverShutdownTime.TabIndex = 3;
            this._serverShutdownTime.Value = new System.DateTime(2010, 2, 21, 23, 59, 0, 0);
            // 
            // _suspendServerOnScreenSaver
            // 
            this._suspendServerOnScreenSaver.AutoSize = true;
            this._suspendServerOnScreenSaver.Location = new System.Drawing.Point(11, 40);
            this._suspendServerOnScreenSaver.Name = "_suspendServerOnScreenSaver";
            this._suspendServerOnScreenSaver.Size = new System.Drawing.Size(304, 17);
            this._suspendServerOnScreenSaver.TabIndex = 1;
            this._suspendServerOnScreenSaver.Text = "Server anhalten, wenn der Bildschirmschoner aktiviert wird.";
            this._suspendServerOnScreenSaver.UseVisualStyleBackColor = true;
            // 
            // _serverListensLocalOnly
            // 
            this._serverListensLocalOnly.AutoSize = true;
            this._serverListensLocalOnly.Location = new System.Drawing.Point(11, 86);
            this._serverListensLocalOnly.Name = "_serverListensLocalOnly";
            this._serverListensLocalOnly.Size = new System.Drawing.Size(234, 17);
            this._serverListensLocalOnly.TabIndex = 4;
            this._serverListensLocalOnly.Text = "Der Server beantwortet nur lokale Anfragen.";
            this._serverListensLocalOnly.UseVisualStyleBackColor = true;
            // 
            // _suspendServerAtFixedTime
            // 
            this._suspendServerAtFixedTime.AutoSize = true;
            this._suspendServerAtFixedTime.Location = new System.Drawing.Point(11, 63);
            this._suspendServerAtFixedTime.Name = "_suspendServerAtFixedTime";
            this._suspendServerAtFixedTime.Size = new System.Drawing.Size(212, 17);
            this._suspendServerAtFixedTime.TabIndex = 2;
            this._suspendServerAtFixedTime.Text = "Server zu einer festen Uhrzeit anhalten.";
            this._suspendServerAtFixedTime.UseVisualStyleBackColor = true;
            // 
            // _serverPort
            // 
            this._serverPort.Location = new System.Drawing.Point(269, 14);
            this._serverPort.Maximum = new decimal(new int[] {
            24000,
            0,
            0,
            0});
            this._serverPort.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this._serverPort.Name = "_serverPort";
            this._serverPort.Size = new System.Drawing.Size(80, 20);
            this._serverPort.TabIndex = 0;
            this._serverPort.Value = new decimal(new int[] {
            6000,
            0,
            0,
            0});
            // 
            // ConfigureForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(494, 241);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this._tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConfigureForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "TimeServer konfigurieren";
            this.TopMost = true;
            this._tabControl1.ResumeLayout(false);
            this._tabPage1.ResumeLayout(false);
            this._tabPage1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._clientsTimeoutTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._clientsServerPort)).EndInit();
            this._tabPage2.ResumeLayout(false);
            this._tabPage2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._serverPort)).EndInit();
            this.ResumeLayout(false);

		}
	}
}
