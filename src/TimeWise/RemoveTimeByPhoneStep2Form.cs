/*
 * Shows the client number, the hours taken and the block's end date for the caller to read out.
 * The OK button, also bound to Enter, only closes the form.
 */
using System;
using System.Windows.Forms;

namespace TimeWise
{
	/// <summary>
	/// After time was removed by phone: what the caller reads to the support staff.
	/// </summary>
	public class RemoveTimeByPhoneStep2Form : Form
	{
		private System.Windows.Forms.Label _label1;
		private System.Windows.Forms.Label _infoLabel;
		private System.Windows.Forms.Button _buttonOk;

		public RemoveTimeByPhoneStep2Form(int numHours, DateTime endDate)
		{
			InitializeComponent();
			// For 3 hours this gives three lines: the ID from GetClientNumberDisplayString,
			// "Entnommene Stunden: 3", and the end date in the current culture's short format.
			_infoLabel.Text = "Ihre ID: " + TimeServerWrapper.GetClientNumberDisplayString() + Environment.NewLine +
				"Entnommene Stunden: " + numHours + Environment.NewLine +
				"Enddatum des Zeitblocks: " + endDate.ToShortDateString();
		}

		private void ButtonOkClick(object sender, EventArgs e)
		{
			Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this._label1 = new System.Windows.Forms.Label();
			this._infoLabel = new System.Windows.Forms.Label();
			this._buttonOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _label1
			// 
			this._label1.Location = new System.Drawing.Point(12, 9);
			this._label1.Name = "_label1";
			this._label1.Size = new System.Drawing.Size(300, 30);
			this._label1.TabIndex = 0;
			this._label1.Text = "Die Zeit wurde ausgetragen. Bitte nennen Sie unserem Mitarbeiter die folgenden Angaben:";
			// 
			// _infoLabel
			// 
			this._infoLabel.BackColor = System.Drawing.SystemColors.Info;
			this._infoLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._infoLabel.Location = new System.Drawing.Point(12, 45);
			this._infoLabel.Name = "_infoLabel";
			this._infoLabel.Padding = new System.Windows.Forms.Padding(3);
			this._infoLabel.Size = new System.Drawing.Size(300, 54);
			this._infoLabel.TabIndex = 1;
			// 
			// _buttonOk
			// 
			this._buttonOk.Location = new System.Drawing.Point(237, 108);
			this._buttonOk.Name = "_buttonOk";
			this._buttonOk.Size = new System.Drawing.Size(75, 23);
			this._buttonOk.TabIndex = 2;
			this._buttonOk.Text = "OK";
			this._buttonOk.UseVisualStyleBackColor = true;
			this._buttonOk.Click += new System.EventHandler(this.ButtonOkClick);
			// 
			// RemoveTimeByPhoneStep2Form
			// 
			this.AcceptButton = this._buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(324, 143);
			this.Controls.Add(this._buttonOk);
			this.Controls.Add(this._infoLabel);
			this.Controls.Add(this._label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "RemoveTimeByPhoneStep2Form";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Zeit telefonisch austragen";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
