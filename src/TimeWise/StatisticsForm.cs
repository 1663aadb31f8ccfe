/*
 * A modal dialog that shows one set of server statistics as label and value rows. Show fills the
 * list and then blocks in ShowDialog until the OK button closes the form.
 */
namespace TimeWise
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public class StatisticsForm : System.Windows.Forms.Form
	{
		public StatisticsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		/// <summary>
		/// Appends four rows to whatever the list already holds, with a blank third row as a
		/// spacer, and returns only after the dialog closes.
		/// </summary>
		public void Show(TimeServerStatisticInfo stats)
		{
			// The first row shows only full hours, while the second shows the total in seconds.
			_listView1.Items.Add(new ListViewItem(new string[] {"Verfügbare vollständige Stunden", stats.HoursAvailable.ToString()}));
			_listView1.Items.Add(new ListViewItem(new string[] {"Anzahl Sekunden gesamt", stats.SecondsAvailable.ToString()}));
			_listView1.Items.Add(new ListViewItem(new string[] {"", ""}));
			_listView1.Items.Add(new ListViewItem(new string[] {"Betrachtete Prozesse", stats.SeenProcesses.ToString()}));

			ShowDialog();
		}

		/** @brief  Clean up any resources being used.
		  */
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/** @brief  Required method for Designer support - do not modify
		  *          the contents of this method with the code editor.
		  */
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatisticsForm));
            this._listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this._button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _listView1
            // 
            this._listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this._listView1.GridLines = true;
            this._listView1.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this._listView1.HideSelection = false;
            this._listView1.Location = new System.Drawing.Point(12, 12);
            this._listView1.Name = "_listView1";
            this._listView1.Size = new System.Drawing.Size(370, 97);
            this._listView1.TabIndex = 0;
            this._listView1.UseCompatibleStateImageBehavior = false;
            this._listView1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Width = 300;
            // 
            // _button1
            // 
            this._button1.Location = new System.Drawing.Point(307, 115);
            this._button1.Name = "_button1";
            this._button1.Size = new System.Drawing.Size(75, 23);
            this._button1.TabIndex = 1;
            this._button1.Text = "OK";
            this._button1.UseVisualStyleBackColor = true;
            this._button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // StatisticsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(394, 149);
            this.Controls.Add(this._button1);
            this.Controls.Add(this._listView1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StatisticsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Aktuelle Statistik";
            this.TopMost = true;
            this.ResumeLayout(false);

		}
		#endregion

		void button1_Click(object sender, EventArgs e)
		{
			// Closing here ends the ShowDialog call inside Show.
			Close();
		}

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListView _listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.Button _button1;
	}
}
