/*
 * A user control that lets the user pick a one-byte group code as two hex digits from two
 * drop-down lists and reports each user choice through GroupCodeChangedEvent. GroupCode parses the
 * two selected digits into a number, and setting it writes the value back into the lists. The
 * m_updating flag is shared by the setter and the change handler, and keeps those changes made in
 * code from raising the event. Caption reads and writes the group box's title.
 */
namespace SelvaRa
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class XTGroupCode : UserControl
    {
        /// <summary>
        /// Holds the high digit; cmbGroupCode2 holds the low one, and both list 0 to F.
        /// </summary>
        private ComboBox cmbGroupCode1;
        private GroupBox grbGroupCode;
        private ComboBox cmbGroupCode2;
        private bool m_updating = false;

        [Browsable(true)]
        public event Delegate_GroupCode GroupCodeChangedEvent;

        public XTGroupCode()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Always returns at least two uppercase digits, e.g. 0x5 gives "05" and 0x52 gives "52";
        /// values above 0xFF give more than two.
        /// </summary>
        private string ConvertValToHexString(uint val)
        {
            // Convert a group code value e.g. 0x52 into a string representation e.g. "52"
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            string hexString = System.Convert.ToString(val, 16);
            if (hexString.Length == 1)
            {
                builder.Append("0");
                builder.Append(hexString);
            }
            else
            {
                builder.Append(hexString);
            }
            // Uppercase so the digits match the list items "A" to "F" when the setter assigns them
            // as combo box text.
            return builder.ToString().ToUpper();
        }

        private void InitializeComponent()
        {
            this.cmbGroupCode2 = new ComboBox();
            this.cmbGroupCode1 = new ComboBox();
            this.grbGroupCode = new GroupBox();
            this.grbGroupCode.SuspendLayout();
            base.SuspendLayout();
            this.cmbGroupCode2.Anchor = AnchorStyles.None;
            this.cmbGroupCode2.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbGroupCode2.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F" });
            this.cmbGroupCode2.Location = new Point(0x21, 0x26);
            this.cmbGroupCode2.Name = "cmbGroupCode2";
            this.cmbGroupCode2.Size = new Size(40, 0x15);
            this.cmbGroupCode2.TabIndex = 1;
            this.cmbGroupCode2.SelectedIndexChanged += new EventHandler(this.cmbGroupCode_SelectedIndexChanged);
            this.cmbGroupCode1.Anchor = AnchorStyles.None;
            this.cmbGroupCode1.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbGroupCode1.Items.AddRange(new object[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "A", "B", "C", "D", "E", "F" });
            this.cmbGroupCode1.Location = new Point(0x21, 14);
            this.cmbGroupCode1.Name = "cmbGroupCode1";
            this.cmbGroupCode1.Size = new Size(40, 0x15);
            this.cmbGroupCode1.TabIndex = 0;
            this.cmbGroupCode1.SelectedIndexChanged += new EventHandler(this.cmbGroupCode_SelectedIndexChanged);
            this.grbGroupCode.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.grbGroupCode.Controls.Add(this.cmbGroupCode2);
            this.grbGroupCode.Controls.Add(this.cmbGroupCode1);
            this.grbGroupCode.Location = new Point(0, 0);
            this.grbGroupCode.Name = "grbGroupCode";
            this.grbGroupCode.Size = new Size(0x6a, 0x48);
            this.grbGroupCode.TabIndex = 2;
            this.grbGroupCode.TabStop = false;
            this.grbGroupCode.Text = "Group Code";
            base.Controls.Add(this.grbGroupCode);
            base.Name = "XTGroupCode";
            base.Size = new Size(0x6a, 0x48);
            this.grbGroupCode.ResumeLayout(false);
            base.ResumeLayout(false);
        }

        private void cmbGroupCode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // m_updating suppresses the event while GroupCode is being set in code, so only user
            // selections notify listeners.
            if ((this.GroupCodeChangedEvent != null) && !this.m_updating)
            {
                // Picking the first digit before the second raises the event with 0, because
                // GroupCode reads 0 until both digits are chosen.
                this.GroupCodeChangedEvent(this.GroupCode);
            }
        }

        public string Caption
        {
            get
            {
                return this.grbGroupCode.Text;
            }
            set
            {
                this.grbGroupCode.Text = value;
            }
        }

        [Browsable(false)]
        public uint GroupCode
        {
            get
            {
                uint val = 0;

                // Until both digits are chosen the code reads as 0, e.g. "5" and "2" give 0x52.
                if (this.cmbGroupCode1.SelectedIndex >= 0 && this.cmbGroupCode2.SelectedIndex >= 0)
                {
                    string hexString = this.cmbGroupCode1.Text + this.cmbGroupCode2.Text;
                    // Each list offers only hex digits, so the parse sees a valid two-digit
                    // string, e.g. "A" and "3" give 0xA3.
                    val = System.UInt32.Parse(hexString, System.Globalization.NumberStyles.HexNumber);
                }
                return val;
            }
            set
            {
                // Skipping an unchanged value avoids rewriting both combo boxes.
                if (value != this.GroupCode)
                {
                    this.m_updating = true;
                    // Convert the group code e.g. 0x52 into a string e.g. "52"
                    string group_code = ConvertValToHexString(value);
                    // Only the first two hex digits are used, so a value above 0xFF is not shown
                    // as given.
                    this.cmbGroupCode1.Text = group_code.Substring(0, 1);
                    // Setting Text on a drop-down list selects the matching item and raises
                    // SelectedIndexChanged, which m_updating silences.
                    this.cmbGroupCode2.Text = group_code.Substring(1, 1);
                    this.m_updating = false;
                }
            }
        }

        public delegate void Delegate_GroupCode(uint code);
    }
}
