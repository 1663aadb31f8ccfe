/*
 * Prompts for the contact a receipt is made out for. OK, which Enter also triggers as the accept
 * button, sets DialogResult.OK and closes the form. The caller then reads ContactInfo, which is
 * the box's raw text and may be empty.
 */
using System;
using System.Windows.Forms;

namespace TimeWise
{
	/// <summary>
	/// Asks for the name or customer number that a receipt is made out for.
	/// </summary>
	public class ContactInfoForm : Form
	{
		private System.Windows.Forms.Label _label1;
		private System.Windows.Forms.TextBox _contactInfoTextBox;
		private System.Windows.Forms.Button _buttonOk;

		public ContactInfoForm()
		{
			InitializeComponent();
		}

		public string ContactInfo => _contactInfoTextBox.Text;

		private void ButtonOkClick(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this._label1 = new System.Windows.Forms.Label();
			this._contactInfoTextBox = new System.Windows.Forms.TextBox();
			this._buttonOk = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _label1
			// 
			this._label1.AutoSize = true;
			this._label1.Location = new System.Drawing.Point(12, 9);
			this._label1.Name = "_label1";
			this._label1.Size = new System.Drawing.Size(200, 13);
			this._label1.TabIndex = 0;
			this._label1.Text = "Ihr Name oder Ihre Kundennummer:";
			// 
			// _contactInfoTextBox
			// 
			this._contactInfoTextBox.Location = new System.Drawing.Point(15, 28);
			this._contactInfoTextBox.Name = "_contactInfoTextBox";
			this._contactInfoTextBox.Size = new System.Drawing.Size(270, 20);
			this._contactInfoTextBox.TabIndex = 1;
			// 
			// _buttonOk
			// 
			this._buttonOk.Location = new System.Drawing.Point(210, 56);
			this._buttonOk.Name = "_buttonOk";
			this._buttonOk.Size = new System.Drawing.Size(75, 23);
			this._buttonOk.TabIndex = 2;
			this._buttonOk.Text = "OK";
			this._buttonOk.UseVisualStyleBackColor = true;
			this._buttonOk.Click += new System.EventHandler(this.ButtonOkClick);
			// 
			// ContactInfoForm
			// 
			this.AcceptButton = this._buttonOk;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(297, 91);
			this.Controls.Add(this._buttonOk);
			this.Controls.Add(this._contactInfoTextBox);
			this.Controls.Add(this._label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ContactInfoForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Beleg für";
			this.TopMost = true;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
