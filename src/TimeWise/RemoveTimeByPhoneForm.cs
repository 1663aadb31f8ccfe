/*
 * A dialog that lists the time blocks reported by the wrapper and lets the user take a whole
 * number of hours out of one selected block. The constructor that takes the wrapper fills the
 * list, and each row's Tag keeps its snapshot so the click handler can read the block id, hours
 * and end date back from the selection. The click handler checks the selection, the input, the
 * available hours and a yes/no confirmation, in that order. Only then does it call the wrapper,
 * after which it hides itself, shows the step-two dialog modally and closes.
 */
namespace TimeWise
{
	 using System;
	 using System.ComponentModel;
	 using System.Drawing;
	 using System.Windows.Forms;

	 public class RemoveTimeByPhoneForm : System.Windows.Forms.Form
	 {
	 	private System.Windows.Forms.ListView _localBlocksListView;
	 	private System.Windows.Forms.ColumnHeader columnHeader1;
	 	private System.Windows.Forms.ColumnHeader columnHeader2;
	 	private System.Windows.Forms.Label _label1;
	 	private System.Windows.Forms.Label _label2;
	 	private System.Windows.Forms.TextBox _numHoursTextBox;
	 	private System.Windows.Forms.Button _removeTimeButton;
	 	private System.Windows.Forms.Label label1;
	 	/// <summary>
	 	/// Required designer variable.
	 	/// </summary>
	 	private System.ComponentModel.IContainer components = null;

	 	/// <summary>
	 	/// Leaves _timeServerWrapper unset and loads no rows; only the overload below fills the
	 	/// list.
	 	/// </summary>
	 	public RemoveTimeByPhoneForm()
	 	{
	 		//
	 		// Required for Windows Form Designer support
	 		//
	 		InitializeComponent();
	 	}

		public RemoveTimeByPhoneForm(TimeServerWrapper timeServerWrapper)
		{
			InitializeComponent();

			_timeServerWrapper = timeServerWrapper;
			UpdateTimeBlocksView();
		}

		readonly TimeServerWrapper _timeServerWrapper;

		private void UpdateTimeBlocksView()
		{
			// Adds one row per snapshot, showing the end date as a short date string and the hours
			// with a tilde in front, e.g. "~ 12".
			TimeBlockSnapshotInfo[] blockSnapshots = _timeServerWrapper.GetTimeBlockSnapshots();
			foreach(TimeBlockSnapshotInfo timeBlockSnapshot in blockSnapshots)
			{
				ListViewItem newItem = new ListViewItem( 
					new string[] 
				{
					timeBlockSnapshot.EndDate.ToShortDateString(),
					"~ " + timeBlockSnapshot.Hours
				}
					);

				// The click handler casts this Tag back to the snapshot, so every row must carry
				// its TimeBlockSnapshotInfo here.
				newItem.Tag = timeBlockSnapshot;

				_localBlocksListView.Items.Add(newItem);
			}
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveTimeByPhoneForm));
            this._localBlocksListView = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this._label1 = new System.Windows.Forms.Label();
            this._label2 = new System.Windows.Forms.Label();
            this._numHoursTextBox = new System.Windows.Forms.TextBox();
            this._removeTimeButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _localBlocksListView
            // 
            this._localBlocksListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this._localBlocksListView.FullRowSelect = true;
            this._localBlocksListView.GridLines = true;
            this._localBlocksListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this._localBlocksListView.HideSelection = false;
            this._localBlocksListView.Location = new System.Drawing.Point(12, 48);
            this._localBlocksListView.MultiSelect = false;
            this._localBlocksListView.Name = "_localBlocksListView";
            this._localBlocksListView.Size = new System.Drawing.Size(215, 145);
            this._localBlocksListView.TabIndex = 10;
            this._localBlocksListView.UseCompatibleStateImageBehavior = false;
            this._localBlocksListView.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Enddatum";
            this.columnHeader1.Width = 119;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Stundenzahl";
            this.columnHeader2.Width = 78;
            // 
            // _label1
            // 
            this._label1.Location = new System.Drawing.Point(9, 10);
            this._label1.Name = "_label1";
            this._label1.Size = new System.Drawing.Size(218, 35);
            this._label1.TabIndex = 11;
            this._label1.Text = "Bitte wählen Sie den Zeitblock aus, aus dem Sie Stunden entnehmen möchten:";
            // 
            // _label2
            // 
            this._label2.AutoSize = true;
            this._label2.Location = new System.Drawing.Point(9, 207);
            this._label2.Name = "_label2";
            this._label2.Size = new System.Drawing.Size(170, 13);
            this._label2.TabIndex = 12;
            this._label2.Text = "Anzahl zu entnehmender Stunden:";
            // 
            // _numHoursTextBox
            // 
            this._numHoursTextBox.Location = new System.Drawing.Point(185, 204);
            this._numHoursTextBox.Name = "_numHoursTextBox";
            this._numHoursTextBox.Size = new System.Drawing.Size(42, 20);
            this._numHoursTextBox.TabIndex = 13;
            // 
            // _removeTimeButton
            // 
            this._removeTimeButton.Location = new System.Drawing.Point(96, 230);
            this._removeTimeButton.Name = "_removeTimeButton";
            this._removeTimeButton.Size = new System.Drawing.Size(131, 23);
            this._removeTimeButton.TabIndex = 15;
            this._removeTimeButton.Text = "Zeit jetzt entnehmen";
            this._removeTimeButton.UseVisualStyleBackColor = true;
            this._removeTimeButton.Click += new System.EventHandler(this._removeTimeButton_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.SystemColors.Info;
            this.label1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label1.Location = new System.Drawing.Point(244, 9);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(3);
            this.label1.Size = new System.Drawing.Size(165, 184);
            this.label1.TabIndex = 16;
            this.label1.Text = "Verwenden Sie dieses Fenster nur dann, wenn Sie mit einem unserer Mitarbeiter tel" +
                "efonisch in Verbindung stehen. Entnommene Zeit kann nicht wieder hergestellt wer" +
                "den, wenn das nicht der  Fall ist.";
            // 
            // RemoveTimeByPhoneForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(421, 262);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._removeTimeButton);
            this.Controls.Add(this._numHoursTextBox);
            this.Controls.Add(this._label2);
            this.Controls.Add(this._label1);
            this.Controls.Add(this._localBlocksListView);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemoveTimeByPhoneForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Zeit telefonisch austragen";
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

	 	}


		#endregion

		void _removeTimeButton_Click(object sender, EventArgs e)
		{		
			// Make sure that we have a selected item:
			if ( _localBlocksListView.SelectedItems == null || 
				_localBlocksListView.SelectedItems.Count == 0)
			{
				MessageBox.Show("Bitte wählen Sie zunächst den Zeitblock aus, aus dem die Stunden entnommen werden sollen.");
				return;
			}

			// Make sure the user has entered a valid number. This also handles an empty text box.
			int numToRemove;
			// TryParse fails on empty text, decimals such as "2.5" and values outside the int
			// range; "5" gives 5.
			if( int.TryParse(_numHoursTextBox.Text, out numToRemove) == false )
			{
				MessageBox.Show("Bitte geben Sie im Feld für die zu entnehmende Anzahl Stunden eine Ganzzahl ein.");
				return;
			}

			TimeBlockSnapshotInfo selectedBlockSnapshot = 	(TimeBlockSnapshotInfo)
				(_localBlocksListView.SelectedItems[0].Tag);

			// The check uses the hours held in the snapshot when the row was built. For a block of
			// 10 hours, 12 is refused and 10 passes.
			if( numToRemove > selectedBlockSnapshot.Hours )
			{
				MessageBox.Show("Der ausgewählte Block enthält weniger Stunden als Sie entnehmen möchten.");
				return;
			}

			// Only an explicit Yes goes on; No returns without any change.
			if(MessageBox.Show("Wenn Sie nun 'Ja' anklicken, wird die Zeit ausgetragen. Wenn Sie zur Zeit nicht mit einem unserer Mitarbeiter in Verbindung stehen, sollte Sie 'Nein' auswählen.\r\n\r\nMöchten Sie die Zeit nun austragen?",
				"Zeit austragen", MessageBoxButtons.YesNo, MessageBoxIcon.Question)
				!=DialogResult.Yes)
			{
				return;			
			}
		
			// Remove the items from our local block. It will throw an exception if we do not have enough.
			_timeServerWrapper.RemoveTimeFromBlock(selectedBlockSnapshot.IdBlock, numToRemove);		
			
			// Update the view to show the changes.
			UpdateTimeBlocksView();

			// Show the next form:
			RemoveTimeByPhoneStep2Form step2Form = 
				new RemoveTimeByPhoneStep2Form(numToRemove, selectedBlockSnapshot.EndDate);

			// Hide keeps only the step-two dialog visible, and Close runs only after ShowDialog
			// returns, because ShowDialog blocks.
			Hide();
			step2Form.ShowDialog();
			Close();
		}
	 }
}
