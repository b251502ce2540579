/*
 * Lets the user edit one IPort's settings in place: whether it is enabled, its communication port,
 * an optional source input 1–8, and which zone audio inputs 1–16 it uses. The caller sets
 * AvailablePorts first, then IPort, which loads every control from the settings object through
 * UpdateSettingGUI. After that, each user change is written straight back into m_iPort by the
 * event handlers, so the caller's object is always current. ExpandedSystem decides whether inputs
 * 9–16 can be clicked and whether they are saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using static GarneTro.OptionsMrc88;
using System.Collections;

namespace GarneTro
{
    public class XTIPortOptionsMrc88 : UserControl
    {
        /// <summary>
        /// The settings object this control edits in place; it stays null until IPort is set, and
        /// every handler does nothing while it is null.
        /// </summary>
        private OptionsMrc88.XTGUIIPort m_iPort;
        /// <summary>
        /// Items offered in cmbPorts, expected to be XTGUIPort objects; UpdateSettingGUI reads this
        /// list, so it must be set before IPort.
        /// </summary>
        private ArrayList m_availableCommPorts;

        private IContainer components = null;
        private Panel pnlOptions;
        private GroupBox grpSource;
        private CheckBox chkSourceConnected;
        private ComboBox cmbSource;
        private GroupBox grpZoneAudioInputExpanded;
        private CheckBox chkZoneAudioInput16;
        private CheckBox chkZoneAudioInput15;
        private CheckBox chkZoneAudioInput14;
        private CheckBox chkZoneAudioInput13;
        private CheckBox chkZoneAudioInput12;
        private CheckBox chkZoneAudioInput11;
        private CheckBox chkZoneAudioInput10;
        private CheckBox chkZoneAudioInput9;
        private GroupBox grpZoneAudioInputs;
        private CheckBox chkZoneAudioInput8;
        private CheckBox chkZoneAudioInput7;
        private CheckBox chkZoneAudioInput6;
        private CheckBox chkZoneAudioInput5;
        private CheckBox chkZoneAudioInput4;
        private CheckBox chkZoneAudioInput3;
        private CheckBox chkZoneAudioInput2;
        private CheckBox chkZoneAudioInput1;
        private ComboBox cmbPorts;
        private Label lblPorts;
        private CheckBox chkEnabled;
        
        /// <summary>
        /// Gets or sets IPort settings.
        /// </summary>
        public OptionsMrc88.XTGUIIPort IPort
        {
            get
            {
                return m_iPort;
            }
            set
            {
                // A null value is ignored, so the control keeps the last IPort it was given.
                if (value != null)
                {
                    m_iPort = value;
                    // If this changes the check state, chkEnabled_CheckedChanged runs and
                    // refreshes the GUI once; the call below refreshes again, which is needed when
                    // the state did not change and no event fires.
                    this.chkEnabled.Checked = m_iPort.Settings.Enabled;
                    UpdateSettingGUI();
                }
            }
        }

        /// <summary>
        /// Sets this XTIPortOptionsMrc88 control to be either for an expanded or non-expanded system
        /// </summary>
        public bool ExpandedSystem
        {
            set
            {
                // Besides blocking clicks, this flag tells SaveZoneAudioInputSettings whether
                // inputs 9–16 are saved.
                this.grpZoneAudioInputExpanded.Enabled = value;
            }
        }

        /// <summary>
        /// Gets or sets available COM ports.
        /// </summary>
        public ArrayList AvailablePorts
        {
            get
            {
                return m_availableCommPorts;
            }
            set
            {
                m_availableCommPorts = value;
            }
        }

        /// <summary>
        /// Creates a new Instance of object XTIPortOptionsMrc88.
        /// </summary>
        public XTIPortOptionsMrc88()
        {
            InitializeComponent();
            m_iPort = null;
			// Runs while m_iPort is still null, so selecting the first source here writes nothing
			// back.
			FillSourceInputs();
        }

        /// <summary>
        /// Fills source inputs
        /// </summary>
        private void FillSourceInputs()
        {
            cmbSource.SuspendLayout();
            cmbSource.Items.Clear();
            // Item index i-1 holds "Source i", so index 0–7 stands for Source 1–8 in the update
            // and change handlers.
            for (int i = 1; i <= 8; i++)
            {
                cmbSource.Items.Add("Source " + i.ToString());
            }

            if(cmbSource.Items.Count > 0)
            {
                cmbSource.SelectedIndex = 0;
            }
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Updates all IPort setting on GUI.
        /// </summary>
        private void UpdateSettingGUI()
        {
            if (m_iPort != null)
            {
                // A disabled IPort keeps its stored values but shows a locked panel, and its
                // fields are not reloaded.
                pnlOptions.Enabled = m_iPort.Settings.Enabled;
                if (m_iPort.Settings.Enabled)
                {

                    this.chkSourceConnected.Checked = m_iPort.Settings.SourceConnected;
                    if (m_iPort.Settings.SourceConnected)
                    {
                        // Source is stored as 1–8, so Source 3 selects index 2; a value outside
                        // 1–8 would be out of range for the eight items. Setting the index raises
                        // cmbSource_SelectedIndexChanged, which writes back the same value.
                        cmbSource.SelectedIndex = m_iPort.Settings.Source - 1;
                    }

                    this.UpdateZoneAudioInputSettings(m_iPort.Settings.ZoneAudioInput);
                }

                // update the comm. ports
                this.cmbPorts.Items.Clear();
                // Clearing and refilling drops any previous selection, so one of the branches
                // below must pick an item again.
                this.cmbPorts.Items.AddRange(m_availableCommPorts.ToArray(typeof(object)) as object[]);

                if (this.cmbPorts.Items.Count > 0)
                {
                    // The Enabled box is only usable when at least one port exists, so an IPort
                    // cannot be switched on without a port to assign.
                    this.chkEnabled.Enabled = true;
                    // select the right one
                    if (m_iPort.Port != null && m_iPort.Settings.Enabled == true)
                    {
                        this.SetCommunicationPort(
                            !m_iPort.Port.IsRouterPort, m_iPort.Port.SysPort,
                            m_iPort.Port.IsRouterPort, m_iPort.Port.RouterPort);
                    }
                    else
                    {
                        this.cmbPorts.SelectedIndex = 0;
                    }
                }
                else
                {
                    this.chkEnabled.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Updates Zone Audio Input settings for the GUI
        /// </summary>
        /// <param name="inputs"></param>
        private void UpdateZoneAudioInputSettings(int[] inputs)
        {
            // Both groups hold eight boxes, so one loop over the first group's count clears all
            // sixteen.
            for (int i = 0; i < grpZoneAudioInputs.Controls.Count; i++)
            {
                CheckBox check = grpZoneAudioInputs.Controls[i] as CheckBox;
                if (check != null)
                {
                    check.Checked = false;
                }

                check = grpZoneAudioInputExpanded.Controls[i] as CheckBox;
                if (check != null)
                {
                    check.Checked = false;
                }
            }

            // The mapping relies on the Add order in InitializeComponent: value n from 1 to 8 is
            // box n-1 of the first group, and 9 to 16 is box n-9 of the expanded group. For
            // example, {3, 12} checks Input 3 at index 2 and Input 12 at index 3.
            for (int i = 0; i < inputs.Length; i++)
            {
                int temp = inputs[i];
                if (temp <= 8)
                {
                    CheckBox check = grpZoneAudioInputs.Controls[temp - 1] as CheckBox;
                    if (check != null)
                    {
                        check.Checked = true;
                    }
                }
                else
                {
                    CheckBox check = grpZoneAudioInputExpanded.Controls[temp - 9] as CheckBox;
                    if (check != null)
                    {
                        check.Checked = true;
                    }
                }
            }
        }


        /// <summary>
        /// Saves Zone Audio Input settings
        /// </summary>
        private void SaveZoneAudioInputSettings()
        {
            int i = 0;
            ArrayList selectedInputs = new ArrayList();

            // Tags are the number strings set by SetupZoneCheckBox, so Input 5 adds "5". The array
            // is built in group order, not in click order.
            for (i = 0; i < grpZoneAudioInputs.Controls.Count; i++)
            {
                CheckBox check = grpZoneAudioInputs.Controls[i] as CheckBox;

                if (check.Checked == true)
                {
                    selectedInputs.Add(check.Tag);
                }
            }

            // When the system is not expanded, boxes 9–16 are left out even if they are still
            // checked from an earlier load. For example, checking Inputs 2 and 5 saves {2, 5}.
            if (grpZoneAudioInputExpanded.Enabled == true)
            {
                for (i = 0; i < grpZoneAudioInputExpanded.Controls.Count; i++)
                {
                    CheckBox check = grpZoneAudioInputExpanded.Controls[i] as CheckBox;

                    if (check.Checked == true)
                    {
                        selectedInputs.Add(check.Tag);
                    }
                }
            }

            int[] values = new int[selectedInputs.Count];
            for (i = 0; i < selectedInputs.Count; i++)
            {
                values[i] = Int32.Parse(selectedInputs[i] as string);
            }

            if (m_iPort != null && m_iPort.Settings != null)
            {
                m_iPort.Settings.ZoneAudioInput = values;
            }
        }

        /// <summary>
        /// CheckBox toggles Checked before it raises Click, so the save reads the state just
        /// chosen.
        /// </summary>
        private void chkZoneAudioInput1_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput2_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput3_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput4_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput5_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput6_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput7_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput8_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput9_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput10_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput11_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput12_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput13_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput14_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput15_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkZoneAudioInput16_Click(object sender, EventArgs e)
        {
            SaveZoneAudioInputSettings();
        }

        private void chkSourceConnected_CheckedChanged(object sender, EventArgs e)
        {
            if (m_iPort != null && m_iPort.Settings != null && m_iPort.Settings.Enabled == true)
            {
                m_iPort.Settings.SourceConnected = this.chkSourceConnected.Checked;
                // The source list can only be used while the source is connected; the designer
                // starts it disabled to match the unchecked box.
                this.cmbSource.Enabled = this.chkSourceConnected.Checked;
            }
        }

        private void cmbSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_iPort != null && m_iPort.Settings != null && m_iPort.Settings.Enabled == true)
            {
                // Index 0–7 is stored as Source 1–8.
                m_iPort.Settings.Source = cmbSource.SelectedIndex + 1;
            }
        }

        /// <summary>
        /// Occurs when user is selecting a new Comm. port.
        /// </summary>
        private void cmbPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_iPort != null && m_iPort.Settings != null && m_iPort.Settings.Enabled == true)
            {
                // The port is only replaced while the IPort is enabled, so the selections made
                // while reloading a disabled IPort leave its stored port as it was.
                m_iPort.Port = this.cmbPorts.SelectedItem as OptionsMrc88.XTGUIPort;
            }
        }

        /// <summary>
        /// Event fired when user wants to enable/disable this IPort.
        /// </summary>
        private void chkEnabled_CheckedChanged(object sender, EventArgs e)
        {

            if (m_iPort != null && m_iPort.Settings != null)
            {
                // The new flag is stored before the refresh, so an IPort that has just been
                // enabled stores the port selected during the refresh.
                m_iPort.Settings.Enabled = this.chkEnabled.Checked;

                UpdateSettingGUI();
            }
        }

        /// <summary>
        /// Selects the desired communication port
        /// </summary>
        /// <param name="bSysPort">Is a system port</param>
        /// <param name="sysPort">System port</param>
        /// <param name="bRouter">Is a router port</param>
        /// <param name="routerPort">The router port</param>
        private void SetCommunicationPort(bool bSysPort,
            int sysPort, bool bRouter, int routerPort)
        {
            XTGUIPort xtgp = null;
            ComboBox.ObjectCollection portList = cmbPorts.Items;

            for (int i = 0; i < portList.Count; i++)
            {
                XTGUIPort xg = portList[i] as XTGUIPort;
                if (bRouter == true)
                {
                    if (xg.IsRouterPort && xg.SysPort == sysPort
                        && xg.RouterPort == routerPort)
                    {
                        xtgp = xg;
                        break;
                    }
                }
                else
                {
                    if (bSysPort == true)
                    {
                        if (!xg.IsRouterPort && xg.SysPort == sysPort)
                        {
                            xtgp = xg;
                            break;
                        }
                    }
                }
            }
            if (xtgp != null)
            {
                cmbPorts.SelectedItem = xtgp;
            }
            else
            {
                if (cmbPorts.Items.Count > 0)
                {
                    this.cmbPorts.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds one zone box. The Tag holds the input number as a string, which
        /// SaveZoneAudioInputSettings parses back, and the handler is attached to Click.
        /// </summary>
        private void SetupZoneCheckBox(CheckBox check, string name, int number, int x, int y, int width, int tabIndex, EventHandler click)
        {
            check.AutoSize = true;
            check.Location = new Point(x, y);
            check.Name = name;
            check.Size = new Size(width, 17);
            check.TabIndex = tabIndex;
            check.Tag = number.ToString();
            check.Text = "Input " + number.ToString();
            check.UseVisualStyleBackColor = true;
            check.Click += click;
        }

        /// <summary>
        /// The order in which the zone boxes are added to each group sets their Controls index, and
        /// the zone input mapping depends on that order. The options panel and the expanded group
        /// both start disabled until IPort and ExpandedSystem are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlOptions = new Panel();
            this.grpSource = new GroupBox();
            this.chkSourceConnected = new CheckBox();
            this.cmbSource = new ComboBox();
            this.grpZoneAudioInputExpanded = new GroupBox();
            this.chkZoneAudioInput9 = new CheckBox();
            this.chkZoneAudioInput10 = new CheckBox();
            this.chkZoneAudioInput11 = new CheckBox();
            this.chkZoneAudioInput12 = new CheckBox();
            this.chkZoneAudioInput13 = new CheckBox();
            this.chkZoneAudioInput14 = new CheckBox();
            this.chkZoneAudioInput15 = new CheckBox();
            this.chkZoneAudioInput16 = new CheckBox();
            this.grpZoneAudioInputs = new GroupBox();
            this.chkZoneAudioInput1 = new CheckBox();
            this.chkZoneAudioInput2 = new CheckBox();
            this.chkZoneAudioInput3 = new CheckBox();
            this.chkZoneAudioInput4 = new CheckBox();
            this.chkZoneAudioInput5 = new CheckBox();
            this.chkZoneAudioInput6 = new CheckBox();
            this.chkZoneAudioInput7 = new CheckBox();
            this.chkZoneAudioInput8 = new CheckBox();
            this.cmbPorts = new ComboBox();
            this.lblPorts = new Label();
            this.chkEnabled = new CheckBox();
            this.pnlOptions.SuspendLayout();
            this.grpSource.SuspendLayout();
            this.grpZoneAudioInputExpanded.SuspendLayout();
            this.grpZoneAudioInputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.grpSource);
            this.pnlOptions.Controls.Add(this.grpZoneAudioInputExpanded);
            this.pnlOptions.Controls.Add(this.grpZoneAudioInputs);
            this.pnlOptions.Controls.Add(this.cmbPorts);
            this.pnlOptions.Controls.Add(this.lblPorts);
            this.pnlOptions.Enabled = false;
            this.pnlOptions.Location = new Point(7, 26);
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new Size(300, 243);
            this.pnlOptions.TabIndex = 4;
            // 
            // grpSource
            // 
            this.grpSource.Controls.Add(this.chkSourceConnected);
            this.grpSource.Controls.Add(this.cmbSource);
            this.grpSource.Location = new Point(7, 30);
            this.grpSource.Name = "grpSource";
            this.grpSource.Size = new Size(284, 57);
            this.grpSource.TabIndex = 6;
            this.grpSource.TabStop = false;
            this.grpSource.Text = "Source Input";
            // 
            // chkSourceConnected
            // 
            this.chkSourceConnected.AutoSize = true;
            this.chkSourceConnected.Location = new Point(15, 22);
            this.chkSourceConnected.Name = "chkSourceConnected";
            this.chkSourceConnected.Size = new Size(142, 17);
            this.chkSourceConnected.TabIndex = 3;
            this.chkSourceConnected.Text = "Connect to Source Input";
            this.chkSourceConnected.UseVisualStyleBackColor = true;
            this.chkSourceConnected.CheckedChanged += new EventHandler(this.chkSourceConnected_CheckedChanged);
            // 
            // cmbSource
            // 
            this.cmbSource.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSource.Enabled = false;
            this.cmbSource.FormattingEnabled = true;
            this.cmbSource.Location = new Point(163, 20);
            this.cmbSource.Name = "cmbSource";
            this.cmbSource.Size = new Size(106, 21);
            this.cmbSource.TabIndex = 2;
            this.cmbSource.SelectedIndexChanged += new EventHandler(this.cmbSource_SelectedIndexChanged);
            // 
            // grpZoneAudioInputExpanded
            // 
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput9);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput10);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput11);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput12);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput13);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput14);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput15);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput16);
            this.grpZoneAudioInputExpanded.Enabled = false;
            this.grpZoneAudioInputExpanded.Location = new Point(7, 168);
            this.grpZoneAudioInputExpanded.Name = "grpZoneAudioInputExpanded";
            this.grpZoneAudioInputExpanded.Size = new Size(284, 67);
            this.grpZoneAudioInputExpanded.TabIndex = 5;
            this.grpZoneAudioInputExpanded.TabStop = false;
            this.grpZoneAudioInputExpanded.Text = "Zone Audio Input (Expanded System)";
            // 
            // expanded zone audio inputs 9 - 16
            // 
            SetupZoneCheckBox(this.chkZoneAudioInput9, "chkZoneAudioInput9", 9, 15, 19, 59, 0, new EventHandler(this.chkZoneAudioInput9_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput10, "chkZoneAudioInput10", 10, 80, 19, 65, 1, new EventHandler(this.chkZoneAudioInput10_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput11, "chkZoneAudioInput11", 11, 145, 19, 65, 2, new EventHandler(this.chkZoneAudioInput11_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput12, "chkZoneAudioInput12", 12, 210, 19, 65, 3, new EventHandler(this.chkZoneAudioInput12_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput13, "chkZoneAudioInput13", 13, 15, 42, 65, 4, new EventHandler(this.chkZoneAudioInput13_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput14, "chkZoneAudioInput14", 14, 80, 42, 65, 5, new EventHandler(this.chkZoneAudioInput14_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput15, "chkZoneAudioInput15", 15, 145, 42, 65, 6, new EventHandler(this.chkZoneAudioInput15_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput16, "chkZoneAudioInput16", 16, 210, 42, 65, 7, new EventHandler(this.chkZoneAudioInput16_Click));
            // 
            // grpZoneAudioInputs
            // 
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput1);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput2);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput3);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput4);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput5);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput6);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput7);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput8);
            this.grpZoneAudioInputs.Location = new Point(7, 93);
            this.grpZoneAudioInputs.Name = "grpZoneAudioInputs";
            this.grpZoneAudioInputs.Size = new Size(284, 69);
            this.grpZoneAudioInputs.TabIndex = 4;
            this.grpZoneAudioInputs.TabStop = false;
            this.grpZoneAudioInputs.Text = "Zone Audio Input";
            // 
            // zone audio inputs 1 - 8
            // 
            SetupZoneCheckBox(this.chkZoneAudioInput1, "chkZoneAudioInput1", 1, 15, 19, 59, 0, new EventHandler(this.chkZoneAudioInput1_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput2, "chkZoneAudioInput2", 2, 80, 19, 59, 1, new EventHandler(this.chkZoneAudioInput2_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput3, "chkZoneAudioInput3", 3, 145, 19, 59, 2, new EventHandler(this.chkZoneAudioInput3_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput4, "chkZoneAudioInput4", 4, 210, 19, 59, 3, new EventHandler(this.chkZoneAudioInput4_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput5, "chkZoneAudioInput5", 5, 15, 42, 59, 4, new EventHandler(this.chkZoneAudioInput5_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput6, "chkZoneAudioInput6", 6, 80, 42, 59, 5, new EventHandler(this.chkZoneAudioInput6_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput7, "chkZoneAudioInput7", 7, 145, 42, 59, 6, new EventHandler(this.chkZoneAudioInput7_Click));
            SetupZoneCheckBox(this.chkZoneAudioInput8, "chkZoneAudioInput8", 8, 210, 42, 59, 7, new EventHandler(this.chkZoneAudioInput8_Click));
            // 
            // cmbPorts
            // 
            this.cmbPorts.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbPorts.FormattingEnabled = true;
            this.cmbPorts.Location = new Point(42, 3);
            this.cmbPorts.Name = "cmbPorts";
            this.cmbPorts.Size = new Size(234, 21);
            this.cmbPorts.TabIndex = 1;
            this.cmbPorts.SelectedIndexChanged += new EventHandler(this.cmbPorts_SelectedIndexChanged);
            // 
            // lblPorts
            // 
            this.lblPorts.AutoSize = true;
            this.lblPorts.Location = new Point(4, 6);
            this.lblPorts.Name = "lblPorts";
            this.lblPorts.Size = new Size(32, 13);
            this.lblPorts.TabIndex = 0;
            this.lblPorts.Text = "Port :";
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new Point(14, 3);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new Size(65, 17);
            this.chkEnabled.TabIndex = 5;
            this.chkEnabled.Text = "Enabled";
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.CheckedChanged += new EventHandler(this.chkEnabled_CheckedChanged);
            // 
            // XTIPortOptionsMrc88
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.pnlOptions);
            this.Name = "XTIPortOptionsMrc88";
            this.Size = new Size(313, 275);
            this.pnlOptions.ResumeLayout(false);
            this.pnlOptions.PerformLayout();
            this.grpSource.ResumeLayout(false);
            this.grpSource.PerformLayout();
            this.grpZoneAudioInputExpanded.ResumeLayout(false);
            this.grpZoneAudioInputExpanded.PerformLayout();
            this.grpZoneAudioInputs.ResumeLayout(false);
            this.grpZoneAudioInputs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
