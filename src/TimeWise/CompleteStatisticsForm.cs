/*
 * Shows per-computer usage totals read from the billing information, lists the dated transactions
 * of the selected computer within a chosen date range, and builds a text receipt. The receipt is
 * either saved to a file and opened, or handed to OnlineServices for upload. OnLoad fills the
 * upper list with one row per computer, keeps each SingleComputerOverview in the row's Tag and
 * selects the first row. That selection, like any change to either date picker, reruns
 * UpdateStats. Both receipt buttons share GetBelegString, which asks for contact details in a
 * modal dialog and returns null if the dialog is cancelled.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;


namespace TimeWise
{
    public class CompleteStatisticsForm : Form
    {
        /// <summary>
        /// Passed unchanged to every static statistics query. The form itself never reads or checks
        /// this path.
        /// </summary>
        private readonly string _pathToBillingInformation;
        /// <summary>
        /// Used only by GetBelegString for the available-time figures. It is not null-checked, so a
        /// null would fail only when a receipt is built.
        /// </summary>
        private readonly TimeServerWrapper _timeServerWrapper;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.DateTimePicker _startDate;
        private System.Windows.Forms.DateTimePicker _endDate;
        private System.Windows.Forms.ListView _allComputersView;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ListView _computerDetailsView;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;

        /// <summary>
        /// Default Ctor - must not be used.
        /// This is required by the Microsoft Windows Forms Designer
        /// </summary>
        public CompleteStatisticsForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public CompleteStatisticsForm(string pathToBillingInformation, TimeServerWrapper timeServerWrapper)
        {
            InitializeComponent();
            this._pathToBillingInformation = pathToBillingInformation;
            this._timeServerWrapper = timeServerWrapper;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The overview is read once, when the form loads. The upper list is not refreshed
            // afterwards.
            AllComputersOverview overview = TimeServerWrapper.GetAllComputersOverview(_pathToBillingInformation);
            // Setting the pickers raises OnDateValueChanged. The list is still empty at this
            // point, so UpdateStats only clears the details view.
            _endDate.Value = DateTime.Now;
            // The default range covers the last 360 days up to now.
            _startDate.Value = DateTime.Now.AddDays(-360);
            foreach (SingleComputerOverview computerStatistic in overview.CompleteComputerStats)
            {
                ListViewItem item = new ListViewItem(
                    new string[]
                        {
                            computerStatistic.Computername,
                            computerStatistic.Hours.ToString(),
                            computerStatistic.Minutes.ToString(),
                            computerStatistic.Seconds.ToString(),
                        })
                {
                    // The Tag lets later handlers get the computer name back without reading the
                    // cell text.
                    Tag = computerStatistic
                };
                _allComputersView.Items.Add(item);
            }
            if (_allComputersView.Items.Count > 0)
            {
                // Selecting the first row raises SelectedIndexChanged, which fills the details
                // view for it.
                _allComputersView.Items[0].Selected = true;
            }
        }

        /// <summary>
        /// Rebuilds the details list for the first selected computer. With no selection the list is
        /// left empty. BeginUpdate and EndUpdate keep the view from redrawing while items are
        /// swapped.
        /// </summary>
        private void UpdateStats()
        {
            Cursor = Cursors.WaitCursor;
            _computerDetailsView.BeginUpdate();
            _computerDetailsView.Items.Clear();
            if (_allComputersView.SelectedItems != null && _allComputersView.SelectedItems.Count > 0)
            {
                SingleComputerOverview computerOverview = (SingleComputerOverview)_allComputersView.SelectedItems[0].Tag;
                // The upper bound is the end date plus one day, and the picker value keeps its
                // time of day. An end of 5 May at 14:00 is therefore queried up to 6 May at 14:00.
                foreach (DateBasedStats dateBasedStats in TimeServerWrapper.GetDateBasedStatistics(_pathToBillingInformation, computerOverview.Computername, _startDate.Value, _endDate.Value.AddDays(1)))
                {
                    string date = dateBasedStats.Date.ToShortDateString();
                    // The parts are not zero-padded: 1 h 5 min 3 s shows as "1:5:3".
                    string time = dateBasedStats.Hours.ToString() + ":" +
                            dateBasedStats.Minutes.ToString() + ":" +
                            dateBasedStats.Seconds.ToString();
                    ListViewItem item = new ListViewItem(new string[] { date, time });
                    _computerDetailsView.Items.Add(item);
                }
            }
            _computerDetailsView.EndUpdate();
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Both a row selection change and a date change rebuild the details through the same
        /// method.
        /// </summary>
        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateStats();
        }

        private void OnDateValueChanged(object sender, EventArgs e)
        {
            UpdateStats();
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            Close();
        }


        /// <summary>
        /// Saves the receipt in the user's Personal folder as UTF-16 text and opens it with
        /// Process.Start. Any exception, including one from the dialog or the statistics call, is
        /// shown in a message box.
        /// </summary>
        private void BelegDruckenClick(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                string beleg = GetBelegString();
                if (beleg == null)
                {
                    MessageBox.Show("Bitte wählen Sie eine Zeitperiode und einen Computer aus.");
                }
                else
                {
                    // The name carries only the day, and the writer does not append. A second
                    // print on the same day overwrites the earlier file.
                    string filename = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\TimeWiseBeleg - " + DateTime.Now.ToString("dd.MM.yyyy") + ".txt";
                    StreamWriter file = new StreamWriter(filename, false, Encoding.Unicode);
                    file.Write(beleg);
                    file.Close();
                    Process.Start(filename);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Die Beleg-Datei konnte nicht erzeugt werden. Interner Fehlergrund: " + ex.Message);
            }
            // Placed after the try/catch, so the cursor is restored both on success and after an
            // error message.
            Cursor = Cursors.Default;
        }

        private void BelegVersendenClick(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                string beleg = GetBelegString();
                if (beleg == null)
                {
                    MessageBox.Show("Bitte wählen Sie eine Zeitperiode und einen Computer aus.");
                }
                else
                {
                    // The receipt text is passed straight to the upload call. No local file is
                    // written on this path.
                    OnlineServices.UploadFile(beleg);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Die Beleg-Datei konnte nicht versendet werden. Interner Fehlergrund: " + ex.Message);
            }
            Cursor = Cursors.Default;
        }

        /// <summary>
        /// Returns the receipt text, or null if the contact dialog is not confirmed. The statistics
        /// are fetched before the dialog opens, so that call is made even if the user cancels.
        /// After the header, separator, date range, available time and security code come
        /// tab-separated lines for every computer in the list, not just the selected one. Each line
        /// holds one transaction within the picked range.
        /// </summary>
        string GetBelegString()
        {
            TimeServerStatisticInfo statisticInfo = _timeServerWrapper.GetStatistics();
            StringBuilder beleg = new StringBuilder("TimeWise Beleg vom: " + DateTime.Now.ToShortDateString());

            using ContactInfoForm form = new ContactInfoForm();
            if (form.ShowDialog(this) != DialogResult.OK)
            {
                return null;
            }
            beleg.Append(" Für: ").Append(form.ContactInfo);
            beleg.Append(Environment.NewLine).Append("===========================================================================").Append(Environment.NewLine);
            beleg.Append("Start: ").Append(_startDate.Value).Append("   Ende: ").Append(_endDate.Value).Append(Environment.NewLine);
            beleg.Append("Verfügbare Zeit: ").Append(statisticInfo.HoursAvailable.ToString()).Append(" [h] (Volle Stunden) / ").Append(statisticInfo.SecondsAvailable.ToString()).Append(" [sec] (Komplett)").Append(Environment.NewLine);
            // The security code is derived from the total seconds available, as a string, plus the
            // current time.
            beleg.Append("Sicherheitscode: ").Append(GetSecurityCode(statisticInfo.SecondsAvailable.ToString())).Append(Environment.NewLine).Append(Environment.NewLine);
            foreach (ListViewItem item in _allComputersView.Items)
            {
                SingleComputerOverview computerOverview = (SingleComputerOverview)item.Tag;
                // This uses the same end-plus-one-day bound as UpdateStats, so the receipt matches
                // what the details view shows.
                foreach (DateBasedStats dateBasedStats in TimeServerWrapper.GetDateBasedStatistics(_pathToBillingInformation, computerOverview.Computername, _startDate.Value, _endDate.Value.AddDays(1)))
                {
                    string date = dateBasedStats.Date.ToShortDateString();
                    string time = dateBasedStats.Hours.ToString() + ":" +
                            dateBasedStats.Minutes.ToString() + ":" +
                            dateBasedStats.Seconds.ToString();
                    beleg.Append(computerOverview.Computername).Append("\t").Append(date).Append("\t").Append(time).Append(Environment.NewLine);
                }
            }
            return beleg.ToString();
        }

        /// <summary>
        /// XORs each character of the seconds string, then each character of
        /// DateTime.Now.ToString(), with 42. The result is an int, so its decimal value is appended
        /// with no separator. For example, '1' (49) gives 27 and '0' (48) gives 26, so "10" starts
        /// the code with "2726". The timestamp part depends on the culture and the current moment,
        /// so repeated calls give different codes.
        /// </summary>
        static string GetSecurityCode(string secs)
        {
            StringBuilder secBuilder = new StringBuilder();
            char[] now = DateTime.Now.ToString().ToCharArray();
            foreach (char c in secs.ToCharArray())
            {
                secBuilder.Append(c ^ 42);
            }
            foreach (char c in now)
            {
                secBuilder.Append(c ^ 42);
            }
            return secBuilder.ToString();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed disposal releases the designer's component container; the base class is
            // always called.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompleteStatisticsForm));
            this._startDate = new System.Windows.Forms.DateTimePicker();
            this._endDate = new System.Windows.Forms.DateTimePicker();
            this._allComputersView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this._computerDetailsView = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.button2 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _startDate
            // 
            this._startDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._startDate.Location = new System.Drawing.Point(50, 155);
            this._startDate.Name = "_startDate";
            this._startDate.Size = new System.Drawing.Size(97, 20);
            this._startDate.TabIndex = 1;
            this._startDate.ValueChanged += new System.EventHandler(this.OnDateValueChanged);
            // 
            // _endDate
            // 
            this._endDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this._endDate.Location = new System.Drawing.Point(237, 155);
            this._endDate.Name = "_endDate";
            this._endDate.Size = new System.Drawing.Size(96, 20);
            this._endDate.TabIndex = 2;
            this._endDate.ValueChanged += new System.EventHandler(this.OnDateValueChanged);
            //
            // _allComputersView
            //
            this._allComputersView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this._allComputersView.FullRowSelect = true;
            this._allComputersView.GridLines = true;
            this._allComputersView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._allComputersView.HideSelection = false;
            this._allComputersView.Location = new System.Drawing.Point(12, 24);
            this._allComputersView.Name = "_allComputersView";
            this._allComputersView.Size = new System.Drawing.Size(359, 97);
            this._allComputersView.TabIndex = 1;
            this._allComputersView.UseCompatibleStateImageBehavior = false;
            this._allComputersView.View = System.Windows.Forms.View.Details;
            this._allComputersView.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Computername";
            this.columnHeader1.Width = 172;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Stunden";
            this.columnHeader2.Width = 54;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Minuten";
            this.columnHeader3.Width = 59;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Sekunden";
            this.columnHeader4.Width = 64;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 159);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(32, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Start:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(177, 158);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Enddatum:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(9, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(155, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Verbrauchte Zeit pro Computer:";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(296, 555);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.ButtonOkClick);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(9, 136);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(346, 13);
            this.label4.TabIndex = 5;
            this.label4.Text = "Transaktionen des ausgewählten Computers im ausgewählten Zeitraum:";
            // 
            // _computerDetailsView
            // 
            this._computerDetailsView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6});
            this._computerDetailsView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._computerDetailsView.HideSelection = false;
            this._computerDetailsView.Location = new System.Drawing.Point(12, 181);
            this._computerDetailsView.Name = "_computerDetailsView";
            this._computerDetailsView.Size = new System.Drawing.Size(359, 368);
            this._computerDetailsView.TabIndex = 6;
            this._computerDetailsView.UseCompatibleStateImageBehavior = false;
            this._computerDetailsView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Datum";
            this.columnHeader5.Width = 104;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Verbrauchte Zeit";
            this.columnHeader6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeader6.Width = 134;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(12, 555);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(86, 23);
            this.button2.TabIndex = 7;
            this.button2.Text = "Beleg drucken";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.BelegDruckenClick);
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(104, 555);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(106, 23);
            this.button3.TabIndex = 7;
            this.button3.Text = "Beleg versenden";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.BelegVersendenClick);
            //
            // CompleteStatisticsForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(382, 587);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this._startDate);
            this.Controls.Add(this._computerDetailsView);
            this.Controls.Add(this._endDate);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this._allComputersView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CompleteStatisticsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ausführliche Statistik";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
