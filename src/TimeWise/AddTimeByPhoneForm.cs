/*
 * Lets the user type a 24-character code as six blocks of four characters and, once it passes
 * local checks, credits it through the time-server wrapper. OnLoad shows the client number.
 * ButtonOkClick checks the block lengths, then the checksum, then whether the code was already
 * used, before it calls AddTime and records the code with the used-codes manager. The six KeyUp
 * handlers move focus to the next box once a box holds four characters, so the user can type the
 * whole code without tabbing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TimeWise
{
    public class AddTimeByPhoneForm : Form
    {
        /// <summary>
        /// Holds the codes already redeemed: it is queried before a code is credited and written to
        /// after.
        /// </summary>
        readonly UsedCodesManager _usedCodesManager;
        readonly TimeServerWrapper _timeServerWrapper;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _idCustomer;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox _p1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox _p2;
        private System.Windows.Forms.TextBox _p3;
        private System.Windows.Forms.TextBox _p4;
        private System.Windows.Forms.TextBox _p5;
        private System.Windows.Forms.TextBox _p6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button _buttonOk;

        /// <summary>
        /// Default Ctor - must not be used.
        /// This is required by the Microsoft Windows Forms Designer
        /// </summary>
        public AddTimeByPhoneForm()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Constructor for real use. A null collaborator throws before any control is created, so a
        /// half-built form is never returned.
        /// </summary>
        public AddTimeByPhoneForm(TimeServerWrapper timeServerWrapper, UsedCodesManager usedCodesManager)
        {
            if (timeServerWrapper == null)
            {
                throw new ArgumentNullException("timeServerWrapper");
            }
            if (usedCodesManager == null)
            {
                throw new ArgumentNullException("usedCodesManager");
            }
            InitializeComponent();
            this._timeServerWrapper = timeServerWrapper;
            this._usedCodesManager = usedCodesManager;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The UI thread sleeps for one second under a wait cursor, and only then does the
            // client number replace the label's placeholder text.
            Cursor = Cursors.WaitCursor;
            System.Threading.Thread.Sleep(1000);
            Cursor = Cursors.Default;
            _idCustomer.Text = TimeServerWrapper.GetClientNumberDisplayString();
        }

        private void ButtonOkClick(object sender, EventArgs e)
        {
            // The boxes force upper case, so this counts the characters as typed. Any block that
            // is empty, short or too long stops the process here.
            if (_p1.Text.Length != 4 ||
                _p2.Text.Length != 4 ||
                _p3.Text.Length != 4 ||
                _p4.Text.Length != 4 ||
                _p5.Text.Length != 4 ||
                _p6.Text.Length != 4)
            {
                MessageBox.Show("Der Code besteht aus 6 Blöcken mit je 4 Zeichen. Mindestens eines der vorgesehenen Textfelder enthält aber keine 4 Zeichen.");
                return;
            }

            // The checksum is checked over the six separate blocks, before the used-code lookup,
            // so a mistyped code gets the checksum message and not the expired one.
            if (!TimeServerWrapper.IsChecksumOk(_p1.Text, _p2.Text, _p3.Text, _p4.Text, _p5.Text, _p6.Text))
            {
                MessageBox.Show("Der eingegebene Code kann nicht stimmen: Die Checksumme ist nicht richtig.");
                return;
            }
            // The six blocks joined without separators, for example "ABCD" six times giving a
            // 24-character string. This is the key both for the lookup and for Store.
            string code = _p1.Text + _p2.Text + _p3.Text + _p4.Text + _p5.Text + _p6.Text;
            if (_usedCodesManager.IsKnownCode(code))
            {
                MessageBox.Show("Der eingegebene Code kann nicht stimme: Der Code ist abgelaufen.");
                return;
            }
            // AddTime runs before Store. If AddTime throws, the code is not recorded and can be
            // entered again.
            _timeServerWrapper.AddTime(_p1.Text, _p2.Text, _p3.Text, _p4.Text, _p5.Text, _p6.Text);
            _usedCodesManager.Store(code);
            MessageBox.Show("Die Zeit wurde erfolgreich eingetragen.");
            Close();
        }



        /// <summary>
        /// Runs after each key release. When the box holds exactly four characters, focus moves to
        /// the next box, and the last box hands focus to the OK button.
        /// </summary>
        private void OnP1KeyUp(object sender, KeyEventArgs e)
        {
            if (_p1.Text.Length == 4)
            {
                _p2.Focus();
            }
        }

        private void OnP2KeyUp(object sender, KeyEventArgs e)
        {
            if (_p2.Text.Length == 4)
            {
                _p3.Focus();
            }
        }

        private void OnP3KeyUp(object sender, KeyEventArgs e)
        {
            if (_p3.Text.Length == 4)
            {
                _p4.Focus();
            }
        }

        private void OnP4KeyUp(object sender, KeyEventArgs e)
        {
            if (_p4.Text.Length == 4)
            {
                _p5.Focus();
            }
        }

        private void OnP5KeyUp(object sender, KeyEventArgs e)
        {
            if (_p5.Text.Length == 4)
            {
                _p6.Focus();
            }
        }

        private void OnP6KeyUp(object sender, KeyEventArgs e)
        {
            if (_p6.Text.Length == 4)
            {
                _buttonOk.Focus();
            }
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddTimeByPhoneForm));
            label1 = new System.Windows.Forms.Label();
            _idCustomer = new System.Windows.Forms.Label();
            label3 = new System.Windows.Forms.Label();
            _p1 = new System.Windows.Forms.TextBox();
            label4 = new System.Windows.Forms.Label();
            _p2 = new System.Windows.Forms.TextBox();
            _p3 = new System.Windows.Forms.TextBox();
            _p4 = new System.Windows.Forms.TextBox();
            _p5 = new System.Windows.Forms.TextBox();
            _p6 = new System.Windows.Forms.TextBox();
            label5 = new System.Windows.Forms.Label();
            label6 = new System.Windows.Forms.Label();
            label7 = new System.Windows.Forms.Label();
            label8 = new System.Windows.Forms.Label();
            _buttonOk = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(42, 13);
            label1.TabIndex = 0;
            label1.Text = "Ihre ID:";
            // 
            // _idCustomer
            // 
            _idCustomer.AutoSize = true;
            _idCustomer.Font = new System.Drawing.Font("Courier New", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _idCustomer.Location = new System.Drawing.Point(60, 9);
            _idCustomer.Name = "_idCustomer";
            _idCustomer.Size = new System.Drawing.Size(288, 18);
            _idCustomer.TabIndex = 0;
            _idCustomer.Text = "... wird zur Zeit ermittelt.";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 39);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(138, 13);
            label3.TabIndex = 0;
            label3.Text = "ID Ihres neuen Zeitblockes:";
            // 
            // _p1
            // 
            _p1.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            _p1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _p1.Location = new System.Drawing.Point(156, 36);
            _p1.Name = "_p1";
            _p1.Size = new System.Drawing.Size(41, 22);
            _p1.TabIndex = 0;
            _p1.KeyUp += new System.Windows.Forms.KeyEventHandler(OnP1KeyUp);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(203, 40);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(10, 13);
            label4.TabIndex = 2;
            label4.Text = "-";
            // 
            // _p2
            // 
            _p2.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            _p2.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _p2.Location = new System.Drawing.Point(219, 36);
            _p2.Name = "_p2";
            _p2.Size = new System.Drawing.Size(41, 22);
            _p2.TabIndex = 1;
            _p2.KeyUp += new System.Windows.Forms.KeyEventHandler(OnP2KeyUp);
            // 
            // _p3
            // 
            _p3.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            _p3.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _p3.Location = new System.Drawing.Point(282, 36);
            _p3.Name = "_p3";
            _p3.Size = new System.Drawing.Size(41, 22);
            _p3.TabIndex = 2;
            _p3.KeyUp += new System.Windows.Forms.KeyEventHandler(OnP3KeyUp);
            // 
            // _p4
            // 
            _p4.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            _p4.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _p4.Location = new System.Drawing.Point(345, 36);
            _p4.Name = "_p4";
            _p4.Size = new System.Drawing.Size(41, 22);
            _p4.TabIndex = 3;
            _p4.KeyUp += new System.Windows.Forms.KeyEventHandler(OnP4KeyUp);
            // 
            // _p5
            // 
            _p5.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            _p5.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _p5.Location = new System.Drawing.Point(408, 36);
            _p5.Name = "_p5";
            _p5.Size = new System.Drawing.Size(41, 22);
            _p5.TabIndex = 4;
            _p5.KeyUp += new System.Windows.Forms.KeyEventHandler(OnP5KeyUp);
            // 
            // _p6
            // 
            _p6.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            _p6.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _p6.Location = new System.Drawing.Point(471, 36);
            _p6.Name = "_p6";
            _p6.Size = new System.Drawing.Size(41, 22);
            _p6.TabIndex = 5;
            _p6.KeyUp += new System.Windows.Forms.KeyEventHandler(OnP6KeyUp);
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(266, 40);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(10, 13);
            label5.TabIndex = 2;
            label5.Text = "-";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(329, 40);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(10, 13);
            label6.TabIndex = 2;
            label6.Text = "-";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new System.Drawing.Point(392, 40);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(10, 13);
            label7.TabIndex = 2;
            label7.Text = "-";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(455, 40);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(10, 13);
            label8.TabIndex = 2;
            label8.Text = "-";
            // 
            // _buttonOk
            // 
            _buttonOk.Location = new System.Drawing.Point(437, 73);
            _buttonOk.Name = "_buttonOk";
            _buttonOk.Size = new System.Drawing.Size(75, 23);
            _buttonOk.TabIndex = 6;
            _buttonOk.Text = "OK";
            _buttonOk.UseVisualStyleBackColor = true;
            _buttonOk.Click += new System.EventHandler(ButtonOkClick);
            // 
            // AddTimeByPhoneForm
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(525, 108);
            Controls.Add(_buttonOk);
            Controls.Add(label8);
            Controls.Add(label7);
            Controls.Add(label6);
            Controls.Add(label5);
            Controls.Add(label4);
            Controls.Add(_p6);
            Controls.Add(_p5);
            Controls.Add(_p4);
            Controls.Add(_p3);
            Controls.Add(_p2);
            Controls.Add(_p1);
            Controls.Add(label3);
            Controls.Add(_idCustomer);
            Controls.Add(label1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AddTimeByPhoneForm";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Zeit telefonisch eintragen";
            TopMost = true;
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
