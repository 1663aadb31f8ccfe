/*
 * Runs the time server from a hidden form whose only visible presence after startup is a tray icon
 * with a context menu. On first show it checks the registry key, billing directory, pending
 * transactions and machine name, then begins a session through TimeServerWrapper and, if
 * configured, a screen saver listener. A 30-minute timer refreshes the tray text with the
 * available hours and suspends the server once the configured shutdown time has passed. The menu
 * handlers open dialogs that share the same wrapper, so they rely on OnShown having set it.
 * Cleanup ends the session once, from Exit or from session end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Win32;
using TimeWiseUI.Forms;

namespace TimeWise
{
    /// <summary>
    /// The application's main form.
    /// </summary>
    internal sealed class TimeServerForm : Form, ICanSuspendServer
	{
		#region Constructor

		/// <summary>
		///Creates a new instance of <see cref="TimeServerForm"/>.
		/// </summary>
		public TimeServerForm()
		{
			InitializeComponent();
		}
		#endregion

        #region Event handlers

        #region Überschrieben & Protected

        /// <summary>
        /// Startup runs here, after the loading label is on screen, not in the constructor. Each
        /// failure resets the cursor and closes the form, which ends Application.Run in Main.
        /// Success hides the form, leaving only the tray icon.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            Cursor = Cursors.WaitCursor;

            RegistryKey key;
            // On success, key is the opened time-server registry key, from which Startup reads the
            // configuration.
            if (!VerifyStartupConditions(out key))
            {
                Cursor = Cursors.Default;
                Close();
                return;
            }

            // Created before Startup because Startup may start it, and Cleanup calls Stop on it
            // without a check.
            screenSaverListener = new ScreenSaverListener();

            // Null means the session could not begin, and Startup has already shown the message.
            timeServerWrapper = Startup(key);
            if (timeServerWrapper == null)
            {
                Cursor = Cursors.Default;
                Close();
                return;
            }

            Cursor = Cursors.Default;
            Hide();

            // Cleanup removes this handler again. Until then, a logoff or shutdown ends the
            // session through Cleanup. SessionEnded comes only once the logoff can no longer be
            // cancelled.
            Microsoft.Win32.SystemEvents.SessionEnded += new Microsoft.Win32.SessionEndedEventHandler(SystemEventsSessionEnded);
            // The first tick comes only after a full interval, so the tray text is also set
            // directly below.
            updateTrayIconTimer = new Timer
            {
                Interval = 1800000 // alle 30 min. ein mal feuern.
			};
            updateTrayIconTimer.Tick += new EventHandler(UpdateTrayIconTimerTick);
            updateTrayIconTimer.Start();

            UpdateTrayIconText();
        }
        #endregion

        /// <summary>
        /// Ends the session when Windows logs off or shuts down. The form itself is not closed
        /// here.
        /// </summary>
        private void SystemEventsSessionEnded(object sender, Microsoft.Win32.SessionEndedEventArgs e)
        {
            Cleanup();
        }

        /// <summary>
        /// Begins a session with the current registry configuration and copies the auto-shutdown
        /// time into the fields that the timer reads. If the screen-saver listener fails to start,
        /// only a warning is shown and the session keeps running without it.
        /// </summary>
        private TimeServerWrapper Startup(Microsoft.Win32.RegistryKey timeServerKey)
        {
            TimeServerWrapper timeServerWrapper = new TimeServerWrapper();

            IServerConfiguration serverConfiguration = ServerConfiguration.GetCurrent(timeServerKey);
            if (!timeServerWrapper.TryBeginSession(serverConfiguration))
            {
                MessageBox.Show("Der TimeServer konnte nicht gestartet werden.");
                return null;
            }

            isAutoShutdownEnabled = serverConfiguration.IsAutoShutdownEnabled;
            hourShutDown = serverConfiguration.HourToShutDown;
            minuteShutDown = serverConfiguration.MinuteToShutDown;

            if (serverConfiguration.StopOnScreenSaver)
            {
                if (!screenSaverListener.Start(this))
                {
                    MessageBox.Show("Der TimeServer kann nicht auf Bildschirmschoner-Ereignisse reagieren. Vermutlich läuft der COM+ Ereignis-Dienst nicht.");
                }
            }

            return timeServerWrapper;
        }

        /// <summary>
        /// Checks, in order, the registry key, the billing path value, the billing directory,
        /// pending transactions and the machine name. The first failure shows a message and returns
        /// false. The key opened here is handed back through key for Startup.
        /// </summary>
        private static bool VerifyStartupConditions(out Microsoft.Win32.RegistryKey key)
        {
            key = null;
            string pathToBillingInformations;

            #region Registry Key
            try
            {
                // CreateSubKey opens the key under HKLM or creates it. It throws when the process
                // may not write there, and that is reported like a read error.
                key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(ServerConfiguration.TimeServerRegistryKeyString);
            }
            catch (Exception exc)
            {
                MessageBox.Show("Der TimeServer kann nicht gestartet werden, da ein Fehler beim lesen des zugehörigen Registry-Eintrags auftrat. Interner Fehlergrund: " + exc.Message);
                return false;
            }

            if (key == null)
            {
                MessageBox.Show("Der TimeServer kann nicht gestartet werden, da ein zugehöriger Registry-Eintrag fehlt.");
                return false;
            }

            try
            {
                // A missing value, or one that is not a string, gives null.
                pathToBillingInformations = key.GetValue("szPathToBillingInformation") as string;
                if (pathToBillingInformations == null)
                {
                    // Fallback: if the default directory under Program Files holds the block
                    // information data file, that directory is written to the registry as the
                    // billing path.
                    string programFilesDir = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    string diePath = programFilesDir + @"\DIE\TimeWise";
                    string defaultPathToBillingInformations = diePath + @"\BillingInformation";
                    
                    if (System.IO.File.Exists(defaultPathToBillingInformations + @"\TimeWise BlockInformation.data"))
                    {
                        try
                        {
                            key.SetValue("szPathToBillingInformation", defaultPathToBillingInformations);
                        }
                        catch (Exception)
                        {
                            MessageBox.Show("Der TimeServer kann nicht gestartet werden, da der Registry-Eintrag für das Abrechnungsverzeichnis fehlt.");
                            return false;
                        }
                    }

                    // Read again so that both branches end here. After a successful write this
                    // yields the default path; otherwise it is still null and startup stops.
                    pathToBillingInformations = key.GetValue("szPathToBillingInformation") as string;
                    if (pathToBillingInformations == null)
                    {
                        MessageBox.Show("Der TimeServer kann nicht gestartet werden, da der Registry-Eintrag für das Abrechnungsverzeichnis fehlt.");
                        return false;
                    }
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Der TimeServer kann nicht gestartet werden, da auf den Registry-Eintrag für das Abrechnungsverzeichnis nicht zugegriffen werden kann. Interner Fehlergrund: " + exc.Message);
                return false;
            }
            #endregion

            #region Verzeichnis
            try
            {
                // The path must name an existing directory; a file at that path also fails this
                // check.
                if (!System.IO.Directory.Exists(pathToBillingInformations))
                {
                    MessageBox.Show("Der TimeServer kann nicht gestartet werden, da das Abrechnungsverzeichnis fehlt.");
                    return false;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Der TimeServer kann nicht gestartet werden, da auf das Abrechnungsverzeichnis '" + pathToBillingInformations + "' nicht zugegriffen werden kann. Interner Fehlergrund: " + exc.Message);
                return false;
            }
            #endregion

            #region Unvollständige Transaktionen
            // Pending transactions in the billing directory are finished before any session
            // starts. If that fails, the server does not start.
            if (!TimeServerWrapper.CompleteUncompletedTransactions(pathToBillingInformations))
            {
                MessageBox.Show("Der TimeServer kann nicht gestartet werden. Es liegen nicht abgeschlossene Transaktionen vor, und der Abschluss der Transaktionen ist nicht möglich.");
                return false;
            }
            #endregion

            #region Machine Name
            if (String.IsNullOrEmpty(Environment.MachineName))
            {
                MessageBox.Show("Der TimeServer kann nicht gestartet werden, da der Computername dieses Computers nicht gesetzt ist.");
                return false;
            }
            // A computer name containing a space is refused, as is an empty one above.
            if (Environment.MachineName.IndexOf(' ') != -1)
            {
                MessageBox.Show("Der TimeServer kann nicht gestartet werden, da der Computername dieses Computers ein Leerzeichen enthält.");
                return false;
            }
            #endregion

            return true;
        }

        /// <summary>
        /// Runs every 30 minutes. It refreshes the tray text, then suspends the server if auto
        /// shutdown is on and the configured time of day has passed.
        /// </summary>
        private void UpdateTrayIconTimerTick(object sender, EventArgs e)
        {
            UpdateTrayIconText();

            if (isAutoShutdownEnabled)
            {
                // Only hour and minute are compared with the local clock. With shutdown at 18:30:
                // at 18:31 the hour matches and 30 < 31, and at 19:05 18 < 19, so both suspend; at
                // 18:30 nothing happens. Because ticks are 30 minutes apart, the suspend can come
                // up to that long after the set time. It happens again on each later tick that day
                // once the dialog is closed.
                var currentTime = DateTime.Now;

                // Fallunterscheidung: Ausschalten, falls Countdown abgelaufen ist.
                if (hourShutDown < currentTime.Hour || ((hourShutDown == currentTime.Hour) && (minuteShutDown < currentTime.Minute)))
                {
                    // While the suspend dialog is open, further ticks still reach this call, but
                    // SuspendServer skips it.
                    SuspendServer();
                }
            }
        }

        /// <summary>
        /// Reads the available hours from the wrapper on every call, so a live wrapper is required.
        /// Handlers call it again after dialogs that can change the balance.
        /// </summary>
        private void UpdateTrayIconText()
        {
            var availableHours = timeServerWrapper.GetAvailableTime();
            var timestamp = GetApplicationBuildTimestamp();

            _notifyIcon1.Text = string.Format("TimeServer vom {0} - Lokal ca. {1} Stunden verfügbar.", timestamp, availableHours);
        }

        private string GetApplicationBuildTimestamp()
        {
            try
            {
                // Uses the entry assembly's version. A null version is turned into an exception so
                // that the catch below yields Unknown.
                var version = System.Reflection.Assembly.GetEntryAssembly()?.GetName().Version;
                if (version == null)
                    throw new InvalidOperationException("Unknown Version");

                var startDate = new System.DateTime(2000, 1, 1);

                // The value of Build is the number of days since January 1, 2000.
                int addDays = version.Build;

                // The value of Revision*2 is the number of seconds since midnight.
                int addSeconds = version.Revision * 2;

                // For example, Build 31 and Revision 18000 add 31 days and 36000 seconds (10
                // hours) to the start date. Only the date part is returned.
                System.DateTime buildDate= startDate.AddDays(addDays).AddSeconds(addSeconds);
                return buildDate.ToShortDateString();
            }
            catch
            {
            }

            // Any failure, including a missing entry assembly or version, ends here.
            return "Unknown";
        }
        #endregion

        #region TrayIcon-Menü-Ereignishandler

        /// <summary>
        /// Cleanup first ends the session. Closing the main form then ends Application.Run, so Main
        /// releases the mutex.
        /// </summary>
        private void ExitCommandClick(object sender, EventArgs e)
        {
            Cleanup();
            Close();
        }

        /// <summary>
        /// This can run twice, on session end and then on Exit. The null check ends the session
        /// only once, while the listener Stop is repeated each time.
        /// </summary>
        private void Cleanup()
        {
            screenSaverListener.Stop();

            if (timeServerWrapper != null)
            {
                timeServerWrapper.TerminateSession();
                timeServerWrapper = null;
                // Unsubscribing drops the static SystemEvents reference to this form.
                Microsoft.Win32.SystemEvents.SessionEnded -= SystemEventsSessionEnded;
            }
        }

        private void StatistikAnzeigenCommandClick(object sender, EventArgs e)
        {
            // The statistics are taken once, at click time, and passed to the window.
            TimeServerStatisticInfo statisticInfo = timeServerWrapper.GetStatistics();

            StatisticsForm statisticsForm = new StatisticsForm();
            statisticsForm.Show(statisticInfo);
        }

        private void KontoführungCommandClick(object sender, EventArgs e)
        {
            // The item stays disabled until the dialog returns, so it cannot be chosen again from
            // the tray menu meanwhile. Afterwards the tray text is refreshed, because the dialog
            // works on the same wrapper and can change the available time.
            _kontoführungCommand.Enabled = false;

            KontoFührungForm kontoFührungForm = new KontoFührungForm(timeServerWrapper);
            kontoFührungForm.ShowDialog();

            UpdateTrayIconText();
            _kontoführungCommand.Enabled = true;
        }

        private void SuspendTimeServerCommandClick(object sender, EventArgs e)
        {
            SuspendServer();
        }

        private void HelpAboutCommandClick(object sender, EventArgs e)
        {
            // Passes the current available hours and the build date string to the about dialog.
            var form = new TimeWiseUI.Forms.HelpAboutForm(timeServerWrapper.GetAvailableTime(), GetApplicationBuildTimestamp());
            form.ShowDialog();
        }

        /// <summary>
        /// Suspends the wrapper, blocks in a modal dialog until the user closes it, then resumes.
        /// The suspended-form field is non-null only while that dialog is open, so a second call
        /// from the timer or the menu does not suspend again. This is also the ICanSuspendServer
        /// entry point.
        /// </summary>
        public void SuspendServer()
        {
            if (timeServerSuspendedForm == null)
            {
                timeServerWrapper.SuspendServer();
                timeServerSuspendedForm = new ServerSuspendedForm();
                timeServerSuspendedForm.ShowDialog();
                timeServerSuspendedForm = null;
                timeServerWrapper.ResumeServer();
            }
        }

        private void ConfigureTimeServerCommandClick(object sender, EventArgs e)
        {
            // The item stays disabled for the whole restart, so it cannot run twice at once.
            _configureTimeServerCommand.Enabled = false;

            ConfigureForm configureForm = new ConfigureForm();
            // Only OK restarts. The session is ended, the listener stopped, the configuration
            // reread from the registry, and a new session begun on the same wrapper.
            if (configureForm.ShowDialog() == DialogResult.OK)
            {
                timeServerWrapper.TerminateSession();
                MessageBox.Show("Der TimeServer wird nun neu gestartet.");

                Cursor = Cursors.WaitCursor;
                // Blocks the UI thread for one second between ending and beginning the session.
                System.Threading.Thread.Sleep(1000);
                Cursor = Cursors.Default;

                screenSaverListener.Stop();

                // using var keeps the key open until the method returns.
                using var timeServerKey = Registry.LocalMachine.CreateSubKey(ServerConfiguration.TimeServerRegistryKeyString);
                IServerConfiguration serverConfiguration = ServerConfiguration.GetCurrent(timeServerKey);
                // On failure the old shutdown settings stay in the fields, and the listener stays
                // stopped.
                if (!timeServerWrapper.TryBeginSession(serverConfiguration))
                {
                    MessageBox.Show("Der Server konnte nicht neu gestartet werden. Die veränderten Einstellungen machen sich daher erst nach dem nächsten Anmelden am System bemerkbar.");
                }
                else
                {
                    isAutoShutdownEnabled = serverConfiguration.IsAutoShutdownEnabled;
                    hourShutDown = serverConfiguration.HourToShutDown;
                    minuteShutDown = serverConfiguration.MinuteToShutDown;

                    if (serverConfiguration.StopOnScreenSaver)
                    {
                        screenSaverListener.Start(this);
                    }

                    MessageBox.Show("Der TimeServer wurde neu gestartet.");
                }
            }

            _configureTimeServerCommand.Enabled = true;
        }

        private void ZeitTelefonischEintragenClick(object sender, EventArgs e)
        {
            _zeitEintragenToolStripMenuItem.Enabled = false;
            // The billing path is reread from the registry on each click, so a changed
            // configuration is used without a restart.
            using var timeServerKey = Registry.LocalMachine.CreateSubKey(ServerConfiguration.TimeServerRegistryKeyString);
            IServerConfiguration serverConfiguration = ServerConfiguration.GetCurrent(timeServerKey);
            // The used-codes manager works on that billing directory and is handed to the dialog
            // together with the wrapper.
            var usedCodesManager = new UsedCodesManager(serverConfiguration.PathToBillingInformation);

            AddTimeByPhoneForm addForm = new AddTimeByPhoneForm(timeServerWrapper, usedCodesManager);
            addForm.ShowDialog();

            UpdateTrayIconText();
            _zeitEintragenToolStripMenuItem.Enabled = true;
        }


        private void ZeitTelefonischAustragenClick(object sender, EventArgs e)
        {
            // Same pattern as entering time: the item is disabled during the dialog and the tray
            // text is refreshed afterwards.
            _zeitAustragenToolStripMenuItem.Enabled = false;
            RemoveTimeByPhoneForm removeForm = new RemoveTimeByPhoneForm(timeServerWrapper);
            removeForm.ShowDialog();

            UpdateTrayIconText();
            _zeitAustragenToolStripMenuItem.Enabled = true;
        }

        private void AusführlicheStatistikAnzeigenClick(object sender, EventArgs e)
        {
            // Reads the billing path again so the detailed statistics use the current directory.
            using var timeServerKey = Registry.LocalMachine.CreateSubKey(ServerConfiguration.TimeServerRegistryKeyString);
            var serverConfiguration = ServerConfiguration.GetCurrent(timeServerKey);

            CompleteStatisticsForm completeStatisticsForm = new CompleteStatisticsForm(serverConfiguration.PathToBillingInformation, timeServerWrapper);
            completeStatisticsForm.ShowDialog();
        }
        #endregion

        #region Member Variables

        /// <summary>
        /// Null until Startup succeeds and again after Cleanup. Every menu handler other than Exit
        /// expects it to be set.
        /// </summary>
        private TimeServerWrapper timeServerWrapper;
		private ScreenSaverListener screenSaverListener;
		private Timer updateTrayIconTimer;
		/// <summary>
		/// Set only while the suspend dialog is open. SuspendServer uses it as its busy flag.
		/// </summary>
		private Form timeServerSuspendedForm;
        private bool isAutoShutdownEnabled;
        /// <summary>
        /// The shutdown time of day in local hours and minutes. It is copied from the configuration
        /// at startup and after a successful reconfigure, and read only when isAutoShutdownEnabled
        /// is true.
        /// </summary>
        private int hourShutDown;
        private int minuteShutDown;
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The tray icon is the form's only visible part after OnShown hides the form. Its text
        /// carries the build date and the available hours.
        /// </summary>
        private System.Windows.Forms.NotifyIcon _notifyIcon1;
        /// <summary>
        /// Shows the loading message while the startup checks run.
        /// </summary>
        private System.Windows.Forms.Label _label1;
        private System.Windows.Forms.ContextMenuStrip _contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem _exitCommand;
        private System.Windows.Forms.ToolStripMenuItem _helpAboutCommand;
        private System.Windows.Forms.ToolStripMenuItem _statistikAnzeigenCommand;
        private System.Windows.Forms.ToolStripMenuItem _kontoführungCommand;
        private System.Windows.Forms.ToolStripMenuItem _stopTimeServerCommand;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem _zeitEintragenToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _zeitAustragenToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem _configureTimeServerCommand;
        private ToolStripMenuItem ausführlicheStatistikAnzeigenToolStripMenuItem;

        /// <summary>
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls false.</param>
        protected override void Dispose(bool disposing)
        {
            // The NotifyIcon and the context menu were created with components, so disposing it
            // also removes the tray icon.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeServerForm));
            this._notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            this._contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this._statistikAnzeigenCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.ausführlicheStatistikAnzeigenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._kontoführungCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this._zeitEintragenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._zeitAustragenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._configureTimeServerCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._stopTimeServerCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this._helpAboutCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._exitCommand = new System.Windows.Forms.ToolStripMenuItem();
            this._label1 = new System.Windows.Forms.Label();
            this._contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _notifyIcon1
            // 
            this._notifyIcon1.BalloonTipText = "Noch nicht initialisiert.";
            this._notifyIcon1.BalloonTipTitle = "Nordwerk TimeServer";
            this._notifyIcon1.ContextMenuStrip = this._contextMenuStrip1;
            this._notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("_notifyIcon1.Icon")));
            this._notifyIcon1.Text = "Noch nicht initialisiert.";
            this._notifyIcon1.Visible = true;
            // 
            // _contextMenuStrip1
            // 
            this._contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._statistikAnzeigenCommand,
            this.ausführlicheStatistikAnzeigenToolStripMenuItem,
            this.toolStripSeparator2,
            this._kontoführungCommand,
            this.toolStripMenuItem1,
            this.toolStripSeparator3,
            this._configureTimeServerCommand,
            this._stopTimeServerCommand,
            this.toolStripSeparator4,
            this._helpAboutCommand,
            this._exitCommand});
            this._contextMenuStrip1.Name = "contextMenuStrip1";
            this._contextMenuStrip1.Size = new System.Drawing.Size(229, 176);
            // 
            // _statistikAnzeigenCommand
            // 
            this._statistikAnzeigenCommand.AutoToolTip = true;
            this._statistikAnzeigenCommand.Image = ((System.Drawing.Image)(resources.GetObject("_statistikAnzeigenCommand.Image")));
            this._statistikAnzeigenCommand.Name = "_statistikAnzeigenCommand";
            this._statistikAnzeigenCommand.Size = new System.Drawing.Size(228, 22);
            this._statistikAnzeigenCommand.Text = "Verfügbare Stunden anzeigen";
            this._statistikAnzeigenCommand.ToolTipText = "Öffnet ein Fenster mit statistischen Informationen über Ihr lokales Zeitkonto.";
            this._statistikAnzeigenCommand.Click += new System.EventHandler(this.StatistikAnzeigenCommandClick);
            // 
            // ausführlicheStatistikAnzeigenToolStripMenuItem
            // 
            this.ausführlicheStatistikAnzeigenToolStripMenuItem.Name = "ausführlicheStatistikAnzeigenToolStripMenuItem";
            this.ausführlicheStatistikAnzeigenToolStripMenuItem.Size = new System.Drawing.Size(228, 22);
            this.ausführlicheStatistikAnzeigenToolStripMenuItem.Text = "Verbrauchsstatistik anzeigen";
            this.ausführlicheStatistikAnzeigenToolStripMenuItem.Click += new System.EventHandler(this.AusführlicheStatistikAnzeigenClick);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(225, 6);
            // 
            // _kontoführungCommand
            // 
            this._kontoführungCommand.AutoToolTip = true;
            this._kontoführungCommand.Image = ((System.Drawing.Image)(resources.GetObject("_kontoführungCommand.Image")));
            this._kontoführungCommand.Name = "_kontoführungCommand";
            this._kontoführungCommand.Size = new System.Drawing.Size(228, 22);
            this._kontoführungCommand.Text = "Kontoführung per Internet";
            this._kontoführungCommand.ToolTipText = "Öffnet das Fenster für die Kontoführung. Damit können Sie Zeit auf Ihr Internet-Konto überweisen oder von dort abheben. Für diese Funktion benötigen Sie eine Internetverbindung.";
            this._kontoführungCommand.Click += new System.EventHandler(this.KontoführungCommandClick);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._zeitEintragenToolStripMenuItem,
            this._zeitAustragenToolStripMenuItem});
            this.toolStripMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripMenuItem1.Image")));
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(228, 22);
            this.toolStripMenuItem1.Text = "Telefonische Kontoführung";
            // 
            // _zeitEintragenToolStripMenuItem
            // 
            this._zeitEintragenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_zeitEintragenToolStripMenuItem.Image")));
            this._zeitEintragenToolStripMenuItem.Name = "_zeitEintragenToolStripMenuItem";
            this._zeitEintragenToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this._zeitEintragenToolStripMenuItem.Text = "Zeit auf Rechner eintragen";
            this._zeitEintragenToolStripMenuItem.Click += new System.EventHandler(this.ZeitTelefonischEintragenClick);
            // 
            // _zeitAustragenToolStripMenuItem
            // 
            this._zeitAustragenToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_zeitAustragenToolStripMenuItem.Image")));
            this._zeitAustragenToolStripMenuItem.Name = "_zeitAustragenToolStripMenuItem";
            this._zeitAustragenToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
            this._zeitAustragenToolStripMenuItem.Text = "Zeit von Rechner austragen";
            this._zeitAustragenToolStripMenuItem.Click += new System.EventHandler(this.ZeitTelefonischAustragenClick);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(225, 6);
            // 
            // _configureTimeServerCommand
            // 
            this._configureTimeServerCommand.AutoToolTip = true;
            this._configureTimeServerCommand.Name = "_configureTimeServerCommand";
            this._configureTimeServerCommand.Size = new System.Drawing.Size(228, 22);
            this._configureTimeServerCommand.Text = "TimeServer konfigurieren";
            this._configureTimeServerCommand.ToolTipText = "Öffnet ein Fenster mit dem Sie Optionen für den TimeServer einstellen können.";
            this._configureTimeServerCommand.Click += new System.EventHandler(this.ConfigureTimeServerCommandClick);
            // 
            // _stopTimeServerCommand
            // 
            this._stopTimeServerCommand.AutoToolTip = true;
            this._stopTimeServerCommand.Image = ((System.Drawing.Image)(resources.GetObject("_stopTimeServerCommand.Image")));
            this._stopTimeServerCommand.Name = "_stopTimeServerCommand";
            this._stopTimeServerCommand.Size = new System.Drawing.Size(228, 22);
            this._stopTimeServerCommand.Text = "TimeServer anhalten";
            this._stopTimeServerCommand.ToolTipText = "Hält den TimeServer an. (Wenn Sie die \'Baustatik\' verwenden, halten Sie den TimeSer" +
    "ver besser direkt über die \'Baustatik\' an.)";
            this._stopTimeServerCommand.Click += new System.EventHandler(this.SuspendTimeServerCommandClick);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(225, 6);
            // 
            // _helpAboutCommand
            // 
            this._helpAboutCommand.AutoToolTip = true;
            this._helpAboutCommand.Name = "_helpAboutCommand";
            this._helpAboutCommand.Size = new System.Drawing.Size(228, 22);
            this._helpAboutCommand.Text = "Info über";
            this._helpAboutCommand.ToolTipText = "Informationen über den TimeServer.";
            this._helpAboutCommand.Click += new System.EventHandler(this.HelpAboutCommandClick);
            // 
            // _exitCommand
            // 
            this._exitCommand.AutoToolTip = true;
            this._exitCommand.Name = "_exitCommand";
            this._exitCommand.Size = new System.Drawing.Size(228, 22);
            this._exitCommand.Text = "Beenden";
            this._exitCommand.ToolTipText = "Beendet den TimeServer.";
            this._exitCommand.Click += new System.EventHandler(this.ExitCommandClick);
            // 
            // _label1
            // 
            this._label1.BackColor = System.Drawing.Color.White;
            this._label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._label1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._label1.Location = new System.Drawing.Point(0, 0);
            this._label1.Name = "_label1";
            this._label1.Padding = new System.Windows.Forms.Padding(6);
            this._label1.Size = new System.Drawing.Size(321, 54);
            this._label1.TabIndex = 0;
            this._label1.Text = "Der Nordwerk TimeServer für Work&&Cash wird geladen.";
            this._label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TimeServerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(321, 54);
            this.ControlBox = false;
            this.Controls.Add(this._label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TimeServerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Nordwerk TimeServer";
            this._contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
#endregion
    }
}
