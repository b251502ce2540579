/*
 * Shows and edits the global preferences of a telvato.CDEGlobalEngine: the serial port, the button
 * overlap warning and the auto recovery settings. The engine is handed in through ClientEngine,
 * and the Load handler copies its values into the controls. Only after that are the change
 * handlers attached, and they funnel every edit into the single SettingsChanged event. Apply
 * writes the control values back to the engine and saves its options file.
 */
#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;

using SelvaRa;
#endregion

namespace GUICommon
{
    public class XTGlobalPreferences : UserControl
    {
        #region Constructors

        public XTGlobalPreferences()
        {
            InitializeComponent();
        }

        #endregion

        #region Public Api

        public event EventHandler SettingsChanged;//controllers subscribe here to get notified so they can enable/disable save button

        /// <summary>
        /// Write-only. Set it before the control loads, or Initialize finds it null and the
        /// controls keep their designer defaults.
        /// </summary>
        public telvato.CDEGlobalEngine ClientEngine
        {
            set
            {
                m_clientEngine = value;
            }
        }
        #endregion

        #region Controller Logic
        protected void Initialize()
        {
            if (m_clientEngine != null)
            {
                // The port list is filled before PopulatePortsList runs, so the engine's current
                // port can be picked from it.
                m_serial.AvailablePorts = m_clientEngine.AvailableSerialPorts;
                m_serial.PopulatePortsList(m_clientEngine.SerialPort);
                lblPort.Text = m_clientEngine.SerialPort.ToString();
                chkWarnOnOverlap.Checked = m_clientEngine.WarnOnButtonOverlap;
                cbEnableAutoRecoveryEnabled.Checked = m_clientEngine.AutoRecoveryEnabled;
                udAutoRecoveryInterval.Value = m_clientEngine.AutoRecoveryInterval;
                // The interval box is only editable while auto recovery is on. The checkbox
                // handler keeps this rule after load.
                udAutoRecoveryInterval.Enabled = m_clientEngine.AutoRecoveryEnabled;
            }
        }
        #endregion

        #region XTUI Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
       
        private void InitializeComponent()
        {
            this.lblLCDLine = new System.Windows.Forms.Label();
            this.lblLCD = new System.Windows.Forms.Label();
            this.lblSerial = new System.Windows.Forms.Label();
            this.chkWarnOnOverlap = new System.Windows.Forms.CheckBox();
            this.lblSerialLine = new System.Windows.Forms.Label();
            this.lblPort = new System.Windows.Forms.Label();
            this.lblCurrPort = new System.Windows.Forms.Label();
            this.lblAvailablePorts = new System.Windows.Forms.Label();
            this.lblGeneral = new System.Windows.Forms.Label();
            this.lblGeneralLine = new System.Windows.Forms.Label();
            this.cbEnableAutoRecoveryEnabled = new System.Windows.Forms.CheckBox();
            this.lblAutoRecoveryInterval = new System.Windows.Forms.Label();
            this.udAutoRecoveryInterval = new SelvaRa.XTNumericUpDown();
            this.m_serial = new SelvaRa.XTPrefsSerial();
            ( (System.ComponentModel.ISupportInitialize)( this.udAutoRecoveryInterval ) ).BeginInit();
            this.SuspendLayout();
            this.lblLCDLine.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblLCDLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblLCDLine.Location = new System.Drawing.Point(99, 163);
            this.lblLCDLine.Name = "lblLCDLine";
            this.lblLCDLine.Size = new System.Drawing.Size(213, 1);
            this.lblLCDLine.TabIndex = 15;
            this.lblLCD.AutoSize = true;
            this.lblLCD.Location = new System.Drawing.Point(6, 157);
            this.lblLCD.Name = "lblLCD";
            this.lblLCD.Size = new System.Drawing.Size(87, 13);
            this.lblLCD.TabIndex = 14;
            this.lblLCD.Text = "SPLCD / XTR39";
            this.lblSerial.AutoSize = true;
            this.lblSerial.Location = new System.Drawing.Point(6, 69);
            this.lblSerial.Name = "lblSerial";
            this.lblSerial.Size = new System.Drawing.Size(33, 13);
            this.lblSerial.TabIndex = 13;
            this.lblSerial.Text = "Serial";
            this.chkWarnOnOverlap.AutoSize = true;
            this.chkWarnOnOverlap.Location = new System.Drawing.Point(32, 185);
            this.chkWarnOnOverlap.Name = "chkWarnOnOverlap";
            this.chkWarnOnOverlap.Size = new System.Drawing.Size(157, 17);
            this.chkWarnOnOverlap.TabIndex = 0;
            this.chkWarnOnOverlap.Text = "Warn when buttons overlap";
            this.chkWarnOnOverlap.UseVisualStyleBackColor = true;
            this.lblSerialLine.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblSerialLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblSerialLine.Location = new System.Drawing.Point(42, 75);
            this.lblSerialLine.Name = "lblSerialLine";
            this.lblSerialLine.Size = new System.Drawing.Size(270, 1);
            this.lblSerialLine.TabIndex = 12;
            this.lblPort.AutoSize = true;
            this.lblPort.Location = new System.Drawing.Point(154, 126);
            this.lblPort.Name = "lblPort";
            this.lblPort.Size = new System.Drawing.Size(13, 13);
            this.lblPort.TabIndex = 11;
            this.lblPort.Text = "1";
            this.lblCurrPort.AutoSize = true;
            this.lblCurrPort.Location = new System.Drawing.Point(29, 127);
            this.lblCurrPort.Name = "lblCurrPort";
            this.lblCurrPort.Size = new System.Drawing.Size(118, 13);
            this.lblCurrPort.TabIndex = 10;
            this.lblCurrPort.Text = "Currently Selected Port:";
            this.lblAvailablePorts.AutoSize = true;
            this.lblAvailablePorts.Location = new System.Drawing.Point(29, 98);
            this.lblAvailablePorts.Name = "lblAvailablePorts";
            this.lblAvailablePorts.Size = new System.Drawing.Size(80, 13);
            this.lblAvailablePorts.TabIndex = 16;
            this.lblAvailablePorts.Text = "Available Ports:";
            this.lblGeneral.AutoSize = true;
            this.lblGeneral.Location = new System.Drawing.Point(6, 13);
            this.lblGeneral.Name = "lblGeneral";
            this.lblGeneral.Size = new System.Drawing.Size(44, 13);
            this.lblGeneral.TabIndex = 19;
            this.lblGeneral.Text = "General";
            this.lblGeneralLine.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( ( System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left ) 
                        | System.Windows.Forms.AnchorStyles.Right ) ) );
            this.lblGeneralLine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.lblGeneralLine.Location = new System.Drawing.Point(53, 19);
            this.lblGeneralLine.Name = "lblGeneralLine";
            this.lblGeneralLine.Size = new System.Drawing.Size(260, 1);
            this.lblGeneralLine.TabIndex = 20;
            this.cbEnableAutoRecoveryEnabled.AutoSize = true;
            this.cbEnableAutoRecoveryEnabled.Location = new System.Drawing.Point(32, 38);
            this.cbEnableAutoRecoveryEnabled.Name = "cbEnableAutoRecoveryEnabled";
            this.cbEnableAutoRecoveryEnabled.Size = new System.Drawing.Size(169, 17);
            this.cbEnableAutoRecoveryEnabled.TabIndex = 21;
            this.cbEnableAutoRecoveryEnabled.Text = "Save AutoRecover info every:";
            this.cbEnableAutoRecoveryEnabled.UseVisualStyleBackColor = true;
            this.lblAutoRecoveryInterval.AutoSize = true;
            this.lblAutoRecoveryInterval.Location = new System.Drawing.Point(257, 40);
            this.lblAutoRecoveryInterval.Name = "lblAutoRecoveryInterval";
            this.lblAutoRecoveryInterval.Size = new System.Drawing.Size(43, 13);
            this.lblAutoRecoveryInterval.TabIndex = 23;
            this.lblAutoRecoveryInterval.Text = "minutes";
            this.udAutoRecoveryInterval.Location = new System.Drawing.Point(198, 37);
            this.udAutoRecoveryInterval.Maximum = new decimal(new int[] {
            120,
            0,
            0,
            0});
            this.udAutoRecoveryInterval.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udAutoRecoveryInterval.Name = "udAutoRecoveryInterval";
            this.udAutoRecoveryInterval.Size = new System.Drawing.Size(53, 20);
            this.udAutoRecoveryInterval.TabIndex = 34;
            this.udAutoRecoveryInterval.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.udAutoRecoveryInterval.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udAutoRecoveryInterval.Wrappable = true;
            this.m_serial.BackColor = System.Drawing.Color.Transparent;
            this.m_serial.Location = new System.Drawing.Point(124, 93);
            this.m_serial.Name = "m_serial";
            this.m_serial.SerialPort = ((uint)(1u));
            this.m_serial.Size = new System.Drawing.Size(94, 23);
            this.m_serial.TabIndex = 9;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.udAutoRecoveryInterval);
            this.Controls.Add(this.lblAutoRecoveryInterval);
            this.Controls.Add(this.cbEnableAutoRecoveryEnabled);
            this.Controls.Add(this.lblGeneralLine);
            this.Controls.Add(this.lblGeneral);
            this.Controls.Add(this.lblAvailablePorts);
            this.Controls.Add(this.lblSerial);
            this.Controls.Add(this.lblLCDLine);
            this.Controls.Add(this.m_serial);
            this.Controls.Add(this.lblLCD);
            this.Controls.Add(this.lblCurrPort);
            this.Controls.Add(this.lblPort);
            this.Controls.Add(this.chkWarnOnOverlap);
            this.Controls.Add(this.lblSerialLine);
            this.Name = "XTGlobalPreferences";
            this.Size = new System.Drawing.Size(317, 212);
            this.Load += new System.EventHandler(this.XTGlobalPreferences_Load);
            ( (System.ComponentModel.ISupportInitialize)( this.udAutoRecoveryInterval ) ).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void XTGlobalPreferences_Load(object sender, EventArgs e)
        {
            Initialize();
            // These handlers are attached after Initialize, so filling in the controls from the
            // engine does not raise SettingsChanged.
            cbEnableAutoRecoveryEnabled.CheckedChanged += cbEnableAutoRecoveryEnabled_CheckedChanged;
            chkWarnOnOverlap.CheckedChanged += SettingsChangedEvent;
            m_serial.SettingChangedEvent += SettingsChangedEvent;
            udAutoRecoveryInterval.ValueChanged += SettingsChangedEvent;
        }
        #endregion

        #region Fields

        private XTPrefsSerial m_serial;
        private Label lblPort;
        private Label lblCurrPort;
        private CheckBox chkWarnOnOverlap;
        private telvato.CDEGlobalEngine m_clientEngine;
        private Label lblSerialLine;
        private Label lblSerial;
        private Label lblLCDLine;
        private Label lblLCD;
        private Label lblAvailablePorts;
        private Label lblGeneral;
        private Label lblGeneralLine;
        private CheckBox cbEnableAutoRecoveryEnabled;
        private Label lblAutoRecoveryInterval;
        private XTNumericUpDown udAutoRecoveryInterval;
        private System.ComponentModel.Container components;
        #endregion

        #region Methods


        /// <summary>
        /// Passes on the sender of whichever subcontrol changed.
        /// </summary>
        private void SettingsChangedEvent(object sender, EventArgs e) // cascade events from multiple subcontrols to a single for controller
        {
            if (SettingsChanged != null)
            {
                SettingsChanged(sender, e);
            }
        }


        public bool Apply()
        {
            bool success = true;

            m_clientEngine.SerialPort = m_serial.SerialPort;
            // Reads the port back from the engine, so the label shows the value the engine now
            // holds.
            lblPort.Text = m_clientEngine.SerialPort.ToString();
            m_clientEngine.WarnOnButtonOverlap = chkWarnOnOverlap.Checked;
            m_clientEngine.AutoRecoveryEnabled = cbEnableAutoRecoveryEnabled.Checked;
            // The designer limits the box to 1 to 120, so the value fits in a uint.
            m_clientEngine.AutoRecoveryInterval = (uint)udAutoRecoveryInterval.Value;

            // Returns false only when saving fails. The engine properties set above keep their new
            // values either way.
            if (!m_clientEngine.SaveOptionsFile())
            {
                success = false;
            }

            return success;
        }
            
        void cbEnableAutoRecoveryEnabled_CheckedChanged(object sender, EventArgs e)
        {
            udAutoRecoveryInterval.Enabled = cbEnableAutoRecoveryEnabled.Checked;
            // Toggling the checkbox counts as a settings change as well as switching the interval
            // box on or off.
            SettingsChangedEvent(sender, e);
        }
        #endregion
    }
}
