/*
 * Shows the about dialog, fills its version and hours labels when it loads, and closes on OK.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace TimeWiseUI.Forms
{
    public partial class HelpAboutForm : Form
    {
        private readonly int _availableLocalHours;
        private readonly string _applicationBuildTimestamp;

        public HelpAboutForm()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The values are stored before InitializeComponent and applied only in HelpAboutForm_Load,
        /// which replaces the designer's placeholder text. The parameterless constructor leaves
        /// hours at 0 and the timestamp null.
        /// </summary>
        public HelpAboutForm(int availableLocalHours, string applicationBuildTimestamp)
        {
            _availableLocalHours = availableLocalHours;
            _applicationBuildTimestamp = applicationBuildTimestamp;
            this.InitializeComponent();
        }

        private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens the address through the shell, normally in the default browser.
            Process.Start("https://www.nordwerk.example/preise");
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void label1_Click(object sender, EventArgs e)
        {}

        private void HelpAboutForm_Load(object sender, EventArgs e)
        {
            _localTimeLabel.Text = "Lokal verfügbare Anzahl Stunden: " + _availableLocalHours;
            _versionLabel.Text = _applicationBuildTimestamp;
        }
    }
}
