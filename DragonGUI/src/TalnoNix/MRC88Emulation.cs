/*
 * Lets the user view and edit a keypad emulation options object: emulation type, keypad address (0
 * to 3) and eight source names. UpdateGUI must run first, because it stores the options object
 * that SaveOptions later writes the edited values back into. Whenever the emulation type selection
 * changes, the address box and the source-name group are enabled, or disabled for the no-emulation
 * type.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace TalnoNix
{
	public class MRC88Emulation : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.Label lblKeypadAddress;
        private System.Windows.Forms.ComboBox cbAddress;
        private System.Windows.Forms.GroupBox gbSourceNames;
        private System.Windows.Forms.Label lblSource1;
        private System.Windows.Forms.Label lblSource2;
        private System.Windows.Forms.Label lblSource3;
        private System.Windows.Forms.Label lblSource4;
        private System.Windows.Forms.Label lblSource5;
        private System.Windows.Forms.Label lblSource6;
        private System.Windows.Forms.Label lblSource7;
        private System.Windows.Forms.Label lblSource8;
        private System.Windows.Forms.TextBox tbSource1;
        private System.Windows.Forms.TextBox tbSource2;
        private System.Windows.Forms.TextBox tbSource3;
        private System.Windows.Forms.TextBox tbSource4;
        private System.Windows.Forms.TextBox tbSource5;
        private System.Windows.Forms.TextBox tbSource6;
        private System.Windows.Forms.TextBox tbSource7;
        private System.Windows.Forms.TextBox tbSource8;
        /// <summary>
        /// Options object shared by UpdateGUI and SaveOptions; it stays null until UpdateGUI is
        /// called, so calling SaveOptions before that fails.
        /// </summary>
        private telvato.BaseOptions.GUIMrc88Emulation m_emul;
        private System.Windows.Forms.ComboBox cbEmulationType;
        private System.Windows.Forms.Label lblEmulation;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public MRC88Emulation() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Fills the controls from the options object and keeps a reference to it for SaveOptions.
        /// </summary>
        public void UpdateGUI(telvato.BaseOptions.GUIMrc88Emulation options)
        {
            m_emul = options;
            Hashtable ht = options.SourceNames;
            IDictionaryEnumerator en = ht.GetEnumerator();
            while (en.MoveNext())
                switch((uint)en.Key) {
                    case 0:tbSource1.Text   = (string)en.Value; break;
                    case 1:tbSource2.Text   = (string)en.Value; break;
                    case 2:tbSource3.Text   = (string)en.Value; break;
                    case 3:tbSource4.Text   = (string)en.Value; break;
                    case 4:tbSource5.Text   = (string)en.Value; break;
                    case 5:tbSource6.Text   = (string)en.Value; break;
                    case 6:tbSource7.Text   = (string)en.Value; break;
                    case 7:tbSource8.Text   = (string)en.Value; break;
                }
            // The enum's numeric value is used directly as the list index, so the four list items
            // must stay in the enum's order; a selection change here also raises the handler that
            // enables or disables the other controls.
            cbEmulationType.SelectedIndex = (int)options.EmulationType;
            // FindString returns the first item that starts with the text, for example 2 gives "2"
            // and index 2, while 12 matches nothing, so -1 clears the selection.
            int address = cbAddress.FindString(Convert.ToString(options.KeypadAddress));
            cbAddress.SelectedIndex = address;
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

        /// <summary>
        /// Converts between the list index and the enum in both directions, relying on the same
        /// item order.
        /// </summary>
        private telvato.ManagedEnums.KeypadEmulationType EmulationType
        {
            get { return (telvato.ManagedEnums.KeypadEmulationType)cbEmulationType.SelectedIndex; }
            set { cbEmulationType.SelectedIndex = (int)value; }
        }
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent()
        {
            lblKeypadAddress = new System.Windows.Forms.Label();
            cbAddress = new System.Windows.Forms.ComboBox();
            gbSourceNames = new System.Windows.Forms.GroupBox();
            tbSource8 = new System.Windows.Forms.TextBox();
            tbSource7 = new System.Windows.Forms.TextBox();
            tbSource6 = new System.Windows.Forms.TextBox();
            tbSource5 = new System.Windows.Forms.TextBox();
            tbSource4 = new System.Windows.Forms.TextBox();
            tbSource3 = new System.Windows.Forms.TextBox();
            tbSource2 = new System.Windows.Forms.TextBox();
            tbSource1 = new System.Windows.Forms.TextBox();
            lblSource8 = new System.Windows.Forms.Label();
            lblSource7 = new System.Windows.Forms.Label();
            lblSource6 = new System.Windows.Forms.Label();
            lblSource5 = new System.Windows.Forms.Label();
            lblSource4 = new System.Windows.Forms.Label();
            lblSource3 = new System.Windows.Forms.Label();
            lblSource2 = new System.Windows.Forms.Label();
            lblSource1 = new System.Windows.Forms.Label();
            cbEmulationType = new System.Windows.Forms.ComboBox();
            lblEmulation = new System.Windows.Forms.Label();
            gbSourceNames.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblKeypadAddress
            // 
            lblKeypadAddress.Location = new System.Drawing.Point(6, 28);
            lblKeypadAddress.Name = "lblKeypadAddress";
            lblKeypadAddress.Size = new System.Drawing.Size(90, 22);
            lblKeypadAddress.TabIndex = 1;
            lblKeypadAddress.Text = "Keypad address:";
            lblKeypadAddress.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbAddress
            // 
            cbAddress.Items.AddRange(new object[] {
            "0",
            "1",
            "2",
            "3"});
            cbAddress.Location = new System.Drawing.Point(113, 29);
            cbAddress.Name = "cbAddress";
            cbAddress.Size = new System.Drawing.Size(79, 21);
            cbAddress.TabIndex = 2;
            // 
            // gbSourceNames
            // 
            gbSourceNames.Controls.Add(this.tbSource8);
            gbSourceNames.Controls.Add(this.tbSource7);
            gbSourceNames.Controls.Add(this.tbSource6);
            gbSourceNames.Controls.Add(this.tbSource5);
            gbSourceNames.Controls.Add(this.tbSource4);
            gbSourceNames.Controls.Add(this.tbSource3);
            gbSourceNames.Controls.Add(this.tbSource2);
            gbSourceNames.Controls.Add(this.tbSource1);
            gbSourceNames.Controls.Add(this.lblSource8);
            gbSourceNames.Controls.Add(this.lblSource7);
            gbSourceNames.Controls.Add(this.lblSource6);
            gbSourceNames.Controls.Add(this.lblSource5);
            gbSourceNames.Controls.Add(this.lblSource4);
            gbSourceNames.Controls.Add(this.lblSource3);
            gbSourceNames.Controls.Add(this.lblSource2);
            gbSourceNames.Controls.Add(this.lblSource1);
            gbSourceNames.Location = new System.Drawing.Point(6, 55);
            gbSourceNames.Name = "gbSourceNames";
            gbSourceNames.Size = new System.Drawing.Size(253, 186);
            gbSourceNames.TabIndex = 3;
            gbSourceNames.TabStop = false;
            gbSourceNames.Text = "Source Names";
            // 
            // tbSource8
            // 
            tbSource8.Anchor = System.Windows.Forms.AnchorStyles.None;
            tbSource8.Location = new System.Drawing.Point(190, 145);
            tbSource8.Name = "tbSource8";
            tbSource8.Size = new System.Drawing.Size(48, 20);
            tbSource8.TabIndex = 15;
            // 
            // tbSource7
            // 
            tbSource7.Anchor = System.Windows.Forms.AnchorStyles.None;
            tbSource7.Location = new System.Drawing.Point(190, 107);
            tbSource7.Name = "tbSource7";
            tbSource7.Size = new System.Drawing.Size(48, 20);
            tbSource7.TabIndex = 14;
            // 
            // tbSource6
            // 
            tbSource6.Anchor = System.Windows.Forms.AnchorStyles.None;
            tbSource6.Location = new System.Drawing.Point(190, 68);
            tbSource6.Name = "tbSource6";
            tbSource6.Size = new System.Drawing.Size(48, 20);
            tbSource6.TabIndex = 13;
            // 
            // tbSource5
            // 
            tbSource5.Anchor = System.Windows.Forms.AnchorStyles.None;
            tbSource5.Location = new System.Drawing.Point(190, 28);
            tbSource5.Name = "tbSource5";
            tbSource5.Size = new System.Drawing.Size(48, 20);
            tbSource5.TabIndex = 12;
            // 
            // tbSource4
            // 
            tbSource4.Anchor = System.Windows.Forms.AnchorStyles.None;
            tbSource4.Location = new System.Drawing.Point(75, 145);
            tbSource4.Name = "tbSource4";
            tbSource4.Size = new System.Drawing.Size(48, 20);
            tbSource4.TabIndex = 11;
            // 
            // tbSource3
            // 
            tbSource3.Anchor = System.Windows.Forms.AnchorStyles.None;
            tbSource3.Location = new System.Drawing.Point(75, 107);
            tbSource3.Name = "tbSource3";
            tbSource3.Size = new System.Drawing.Size(48, 20);
            tbSource3.TabIndex = 10;
            // 
            // tbSource2
            // 
            tbSource2.Anchor = System.Windows.Forms.AnchorStyles.None;
            tbSource2.Location = new System.Drawing.Point(75, 68);
            tbSource2.Name = "tbSource2";
            tbSource2.Size = new System.Drawing.Size(48, 20);
            tbSource2.TabIndex = 9;
            // 
            // tbSource1
            // 
            tbSource1.Location = new System.Drawing.Point(75, 28);
            tbSource1.Name = "tbSource1";
            tbSource1.Size = new System.Drawing.Size(48, 20);
            tbSource1.TabIndex = 8;
            // 
            // lblSource8
            // 
            lblSource8.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblSource8.Location = new System.Drawing.Point(133, 145);
            lblSource8.Name = "lblSource8";
            lblSource8.Size = new System.Drawing.Size(53, 23);
            lblSource8.TabIndex = 7;
            lblSource8.Text = "Source 8:";
            lblSource8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSource7
            // 
            lblSource7.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblSource7.Location = new System.Drawing.Point(133, 107);
            lblSource7.Name = "lblSource7";
            lblSource7.Size = new System.Drawing.Size(53, 23);
            lblSource7.TabIndex = 6;
            lblSource7.Text = "Source 7:";
            lblSource7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSource6
            // 
            lblSource6.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblSource6.Location = new System.Drawing.Point(133, 68);
            lblSource6.Name = "lblSource6";
            lblSource6.Size = new System.Drawing.Size(53, 23);
            lblSource6.TabIndex = 5;
            lblSource6.Text = "Source 6:";
            lblSource6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSource5
            // 
            lblSource5.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblSource5.Location = new System.Drawing.Point(133, 28);
            lblSource5.Name = "lblSource5";
            lblSource5.Size = new System.Drawing.Size(53, 23);
            lblSource5.TabIndex = 4;
            lblSource5.Text = "Source 5:";
            lblSource5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSource4
            // 
            lblSource4.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblSource4.Location = new System.Drawing.Point(15, 145);
            lblSource4.Name = "lblSource4";
            lblSource4.Size = new System.Drawing.Size(53, 23);
            lblSource4.TabIndex = 3;
            lblSource4.Text = "Source 4:";
            lblSource4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSource3
            // 
            lblSource3.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblSource3.Location = new System.Drawing.Point(15, 107);
            lblSource3.Name = "lblSource3";
            lblSource3.Size = new System.Drawing.Size(53, 23);
            lblSource3.TabIndex = 2;
            lblSource3.Text = "Source 3:";
            lblSource3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSource2
            // 
            lblSource2.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblSource2.Location = new System.Drawing.Point(15, 68);
            lblSource2.Name = "lblSource2";
            lblSource2.Size = new System.Drawing.Size(53, 23);
            lblSource2.TabIndex = 1;
            lblSource2.Text = "Source 2:";
            lblSource2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblSource1
            // 
            lblSource1.Anchor = System.Windows.Forms.AnchorStyles.None;
            lblSource1.Location = new System.Drawing.Point(15, 28);
            lblSource1.Name = "lblSource1";
            lblSource1.Size = new System.Drawing.Size(53, 23);
            lblSource1.TabIndex = 0;
            lblSource1.Text = "Source 1:";
            lblSource1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbEmulationType
            // 
            cbEmulationType.FormattingEnabled = true;
            cbEmulationType.Items.AddRange(new object[] {
            "No emulation",
            "MRC88",
            "MRC88m - Full",
            "MRC88m - Simple"});
            cbEmulationType.Location = new System.Drawing.Point(113, 3);
            cbEmulationType.Name = "cbEmulationType";
            cbEmulationType.Size = new System.Drawing.Size(114, 21);
            cbEmulationType.TabIndex = 4;
            cbEmulationType.SelectedIndexChanged += cbEmulationType_SelectedIndexChanged;
            // 
            // lblEmulation
            // 
            lblEmulation.Location = new System.Drawing.Point(6, 3);
            lblEmulation.Name = "lblEmulation";
            lblEmulation.Size = new System.Drawing.Size(90, 22);
            lblEmulation.TabIndex = 5;
            lblEmulation.Text = "Emulation Type:";
            lblEmulation.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // MRC88Emulation
            // 
            this.Controls.Add(this.lblEmulation);
            this.Controls.Add(this.cbEmulationType);
            this.Controls.Add(this.gbSourceNames);
            this.Controls.Add(this.cbAddress);
            this.Controls.Add(this.lblKeypadAddress);
            this.Name = "MRC88Emulation";
            this.Size = new System.Drawing.Size(266, 257);
            gbSourceNames.ResumeLayout(false);
            gbSourceNames.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        /// <summary>
        /// Writes the controls back into the stored options object.
        /// </summary>
        public void SaveOptions()
        {
            m_emul.EmulationType = (telvato.ManagedEnums.KeypadEmulationType)cbEmulationType.SelectedIndex;
            // With no address selected, the stored address is left unchanged.
            if (cbAddress.SelectedIndex != -1) {
                string address = cbAddress.SelectedItem.ToString();
                if(address != String.Empty){
                    m_emul.KeypadAddress = Convert.ToInt32(address);
                }
            }
            // Empty boxes are skipped, so clearing a box keeps the old name instead of erasing it.
            if (tbSource1.Text.Length > 0) m_emul.SetSrcName(0, tbSource1.Text);
            if (tbSource2.Text.Length > 0) m_emul.SetSrcName(1, tbSource2.Text);
            if (tbSource3.Text.Length > 0) m_emul.SetSrcName(2, tbSource3.Text);
            if (tbSource4.Text.Length > 0) m_emul.SetSrcName(3, tbSource4.Text);
            if (tbSource5.Text.Length > 0) m_emul.SetSrcName(4, tbSource5.Text);
            if (tbSource6.Text.Length > 0) m_emul.SetSrcName(5, tbSource6.Text);
            if (tbSource7.Text.Length > 0) m_emul.SetSrcName(6, tbSource7.Text);
            if (tbSource8.Text.Length > 0) m_emul.SetSrcName(7, tbSource8.Text);
        }
        private void cbEmulationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every type except no-emulation enables the address and source-name controls.
            bool bEnabled = !(this.EmulationType == telvato.ManagedEnums.KeypadEmulationType.KEYPADEMUL_NoEmul);
            cbAddress.Enabled = bEnabled;
            gbSourceNames.Enabled = bEnabled;
        }
    }
}
