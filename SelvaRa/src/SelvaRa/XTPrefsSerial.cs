/*
 * Shows a drop-down of serial port numbers. The caller assigns AvailablePorts, and
 * PopulatePortsList then fills the combo and selects a port; SerialPort holds the chosen number.
 * The selection handler is attached only in Load, so selections made before then do not raise
 * SettingChangedEvent.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelvaRa
{
	/// <summary>
	/// Control for selecting a serial port.
	/// </summary>
	public class XTPrefsSerial : System.Windows.Forms.UserControl
	{
        #region member_variables
        private System.Windows.Forms.ComboBox cbSerial;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each element must be a uint, since PopulatePortsList casts them in its foreach.
        /// </summary>
        private System.Collections.ArrayList m_availPorts;
        private uint m_port;
        #endregion
        #region events
        public event EventHandler SettingChangedEvent;
        #endregion
		public XTPrefsSerial()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
        #region properties
        public ArrayList AvailablePorts
        {
            set{m_availPorts = value;}
        }
        public uint SerialPort
        {
            get{return m_port;}
            set{m_port = value;}
        }
        #endregion
        protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
                m_availPorts = null;
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this.cbSerial = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // cbSerial
            // 
            this.cbSerial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbSerial.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbSerial.Location = new System.Drawing.Point(0, 0);
            this.cbSerial.Name = "cbSerial";
            this.cbSerial.Size = new System.Drawing.Size(87, 21);
            this.cbSerial.TabIndex = 0;
            // 
            // XTPrefsSerial
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.cbSerial);
            this.Name = "XTPrefsSerial";
            this.Size = new System.Drawing.Size(87, 24);
            this.Load += new System.EventHandler(this.XTPrefsSerial_Load);
            this.ResumeLayout(false);

		}
		#endregion

        #region public_methods
        /// <summary>
        /// Populates the ports list.
        /// </summary>
        /// <param name="serialPort">The serial port.</param>
        public void PopulatePortsList(uint serialPort)
        {
            cbSerial.Items.Clear();
            if(m_availPorts != null)
            {
                foreach(uint u in m_availPorts)
                {
                    cbSerial.Items.Add(u);
                }

                // The items were just cleared, so nothing is selected and this block runs whenever
                // any port was added.
                if(cbSerial.Items.Count > 0 && cbSerial.SelectedIndex == -1)
                {
                    // FindString matches by text prefix. When nothing matches, the first port is
                    // chosen.
                    int findCnt = cbSerial.FindString(serialPort.ToString());
                    if(findCnt == -1)
                    {
                        findCnt = 0;
                    }
                    cbSerial.SelectedIndex = findCnt;
                    if(cbSerial.SelectedIndex >= 0 && 
                        !cbSerial.Text.Equals(string.Empty))
                    {
                        // Sets m_port directly, since the selection handler may not be attached
                        // yet.
                        m_port = Convert.ToUInt32(cbSerial.Text);
                    }
                }
            }
        }
        #endregion
        #region control_events
        private void cbSerial_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Parses the number back from the item's text. Listeners receive null event args.
            m_port = uint.Parse(this.cbSerial.SelectedItem.ToString());

            if(SettingChangedEvent != null)
            {
                SettingChangedEvent(this,null);
            }
        }
        private void XTPrefsSerial_Load(object sender, System.EventArgs e)
        {
            // Attaching here instead of at construction means PopulatePortsList calls made before
            // Load set m_port without raising SettingChangedEvent.
            this.cbSerial.SelectedIndexChanged += new System.EventHandler(this.cbSerial_SelectedIndexChanged);
        }


        #endregion
    }
}
