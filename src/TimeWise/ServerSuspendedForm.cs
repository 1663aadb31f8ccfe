/*
 * Pause notice whose button, also bound to Enter, only closes the form. The form itself neither
 * suspends nor resumes anything; that is left to whoever shows it.
 */
using System;
using System.Windows.Forms;

namespace TimeWise
{
	/// <summary>
	/// Shown while the TimeServer is paused; closing it resumes the server.
	/// </summary>
	public class ServerSuspendedForm : Form
	{
		private System.Windows.Forms.Label _label1;
		private System.Windows.Forms.Button _buttonResume;

		public ServerSuspendedForm()
		{
			InitializeComponent();
		}

		private void ButtonResumeClick(object sender, EventArgs e)
		{
			Close();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this._label1 = new System.Windows.Forms.Label();
			this._buttonResume = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// _label1
			// 
			this._label1.Location = new System.Drawing.Point(12, 9);
			this._label1.Name = "_label1";
			this._label1.Size = new System.Drawing.Size(300, 40);
			this._label1.TabIndex = 0;
			this._label1.Text = "Der TimeServer ist angehalten. Solange dieses Fenster offen ist, wird keine Zeit verbraucht.";
			// 
			// _buttonResume
			// 
			this._buttonResume.Location = new System.Drawing.Point(177, 56);
			this._buttonResume.Name = "_buttonResume";
			this._buttonResume.Size = new System.Drawing.Size(135, 23);
			this._buttonResume.TabIndex = 1;
			this._buttonResume.Text = "TimeServer fortsetzen";
			this._buttonResume.UseVisualStyleBackColor = true;
			this._buttonResume.Click += new System.EventHandler(this.ButtonResumeClick);
			// 
			// ServerSuspendedForm
			// 
			this.AcceptButton = this._buttonResume;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(324, 91);
			this.Controls.Add(this._buttonResume);
			this.Controls.Add(this._label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ServerSuspendedForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TimeServer angehalten";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion
	}
}
