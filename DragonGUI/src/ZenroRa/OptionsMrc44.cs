/*
 * Implements an options page that loads the controller settings from a GUIOptionsMrc44 into
 * controls on five tabs, lets the user edit them, and writes them back when OK is pressed. The
 * constructor fills the IR and backlight combo boxes from the supported-value lists and then calls
 * ReadOptions, which copies every stored value into the controls; combo selections are found by
 * matching display text, so the lists must be filled first. btnOk_Click calls SaveOptions, which
 * copies the controls back into the same options object and sends a changed expanded-mode flag
 * through the transaction engine. The expanded check box is the shared switch for zone count:
 * UpdateExpandedGui sets the enabled zones on the lockout and linking controls and adds or removes
 * the upper zones in zoneOptions. ReadZoneSettings and SaveZoneSettings move per-zone name, group
 * code and keypad contrast between zoneOptions and the stored options.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using telvato;
using telvato.BaseOptions;
using telvato.ManagedEnums;
using SelvaRa;
using CalveRio;

namespace ZenroRa
{
    /// <summary>
    /// The base class supplies m_options and the OK handler. This page reads and writes m_options
    /// only through the cast copy m_optionsMrc44.
    /// </summary>
    public class OptionsMrc44 : BaseUnit.BaseOptions
    {
        private Panel pnlController;
        private GroupBox grpBox;
        private ComboBox cmbBackLight;
        private GroupBox grpIrSettings;
        private ComboBox cmbIrOut3;
        private Label lblIr3;
        private Label lblIr4;
        private ComboBox cmbIrOut4;
        private Label lblIrCommon;
        private ComboBox cmbIrOutCommon;
        private Panel pnlMonitorLockout;
        private XTMonitorLockout xtMonitorLockout;
        private Panel pnlZoneLinking;
        private XTZoneLink xtZoneLink;
        private IContainer components;
        private CheckBox chkExpanded;
        private CheckBox chkIrRoutingEnabled;
        /// <summary>
        /// Holds one state object per zone, addressed by 1-based zone number. Its ZoneCount is what
        /// the add, remove and save loops test.
        /// </summary>
        private XTZoneOptionsMrc44 zoneOptions;
        /// <summary>
        /// Assigned once by InitializeTxnEngine. It is only used in SaveOptions, to push an
        /// expanded-mode change.
        /// </summary>
        private CDETxnEngineMrc m_txnEngineMrc;
        private Panel pnlDebouncesettings;
        private XTDebounceSettings xtDebounceSettings;
        private TabControl tabControl;
        private TabPage tpController;
        private TabPage tpDebounce;
        private TabPage tpMonitorLO;
        private TabPage tpZoneLinking;
        private TabPage tpZoneSettings;
        /// <summary>
        /// Stays null with the designer constructor or a non-Mrc44 options object. ReadOptions,
        /// SaveOptions and both zone methods test it before doing anything.
        /// </summary>
        private GUIOptionsMrc44 m_optionsMrc44;
        
        private CDETxnEngineMrc TxnEngineMrc
        {
            get { return m_txnEngineMrc; }
        }

        /// <summary>
        /// This constructor is for the designer only. It leaves m_optionsMrc44 and the transaction
        /// engine null.
        /// </summary>
        [DesignOnly(true)]
        public OptionsMrc44()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The engine is dereferenced for its TxnEngine, so passing null throws here at the latest.
        /// </summary>
        public OptionsMrc44(CDEGlobalEngine engine)
            : base(engine)
        {
            InitializeComponent();

            // The options are populated before ReadOptions, because selection by display text
            // needs the supported items to be in the lists first.
            InitializeTxnEngine(engine.TxnEngine);
            InitializeOptions();

            ReadOptions();
        }

        private bool ExpandedSystem
        {
            get { return chkExpanded.Checked; }
            // Setting Checked from code does not raise the check box's Click event, so the setter
            // must call UpdateExpandedGui itself to keep the zone controls in step.
            set
            {
                chkExpanded.Checked = value;
                UpdateExpandedGui(value);
            }
        }

        private bool IrRoutingEnabled
        {
            get { return chkIrRoutingEnabled.Checked; }
            set { chkIrRoutingEnabled.Checked = value;}
        }
        
        private void InitializeOptions()
        {
            // m_options comes from the base class. If it is not a GUIOptionsMrc44, every read and
            // save on this page does nothing.
            m_optionsMrc44 = m_options as GUIOptionsMrc44;

            PopulateIrIntesityLists();
            PopulateBacklightList();
        }

        private void PopulateBacklightList()
        {
            cmbBackLight.SuspendLayout();
            cmbBackLight.Items.Clear();

            
            if(m_optionsMrc44 != null)
            {
                ArrayList lightSettings = m_optionsMrc44.SupportedBackLightSettings;

                // If m_optionsMrc44 is null, the list stays empty and BacklightSetting reads as 0.
                cmbBackLight.Items.AddRange(lightSettings.ToArray(typeof(object)) as object[]);
            }

            cmbBackLight.ResumeLayout();
        }

        /// <summary>
        /// The three IR lists hold the same supported values, so a given intensity is found by the
        /// same display text in each box.
        /// </summary>
        private void PopulateIrIntesityLists()
        {
            cmbIrOut4.SuspendLayout();
            cmbIrOut3.SuspendLayout();
            cmbIrOutCommon.SuspendLayout();

            cmbIrOutCommon.Items.Clear();
            cmbIrOut4.Items.Clear();
            cmbIrOut3.Items.Clear();

            if (m_optionsMrc44 != null)
            {
                ArrayList settings = m_optionsMrc44.SupportedIrIntensitySettings;

                // Each combo box gets its own array copy of the list. The designer also adds the
                // strings "Low", "Medium" and "High", but Items.Clear above removes them.
                cmbIrOut3.Items.AddRange(settings.ToArray(typeof(object)) as object[]);
                cmbIrOut4.Items.AddRange(settings.ToArray(typeof(object)) as object[]);
                cmbIrOutCommon.Items.AddRange(settings.ToArray(typeof(object)) as object[]);
            }

            cmbIrOut4.ResumeLayout();
           cmbIrOut3.ResumeLayout();
           cmbIrOutCommon.ResumeLayout();
        }
        
        /// <summary>
        /// Reading and writing go through the display text of a GUIIrIntensity. A value stored with
        /// an intensity that is not in the supported list reads back as Medium.
        /// </summary>
        private IrOutIntensityType Ir3Intensity
        {
            get { return GetIrIntensity(cmbIrOut3);}
            set { SetIrIntensity(cmbIrOut3, value); }
        }

        private IrOutIntensityType Ir4Intensity
        {
            get { return GetIrIntensity(cmbIrOut4); }
            set { SetIrIntensity(cmbIrOut4, value); }
        }

        private IrOutIntensityType IrCommonIntensity
        {
            get { return GetIrIntensity(cmbIrOutCommon);}
            set { SetIrIntensity(cmbIrOutCommon, value); }
        }

        /// <summary>
        /// The timeout is held as the selected GUITimeSetting item, not as a separate field. The
        /// list must therefore be filled before a value is set.
        /// </summary>
        private int BacklightSetting
        {
            get
            {
                // Zero is returned when nothing is selected and also when the selected item is not
                // a GUITimeSetting.
                int timeout = 0;
                if(cmbBackLight.SelectedIndex >= 0)
                {
                    GUITimeSetting setting = cmbBackLight.Items[cmbBackLight.SelectedIndex] as GUITimeSetting;
                    if(setting != null)
                    {
                        timeout = setting.Value;
                    }
                }
                return timeout;
            }

            set
            {
                GUITimeSetting newSetting = new GUITimeSetting(value);
                // Selection is found by matching display text. If the stored timeout is not one of
                // the supported settings, FindStringExact returns -1, nothing is selected, and the
                // getter then yields 0.
                cmbBackLight.SelectedIndex = cmbBackLight.FindStringExact(newSetting.ToString());
            }
        }
        /// <summary>
        /// A null box is ignored. When no item matches, SelectedIndex becomes -1, which clears any
        /// earlier selection, and GetIrIntensity then yields Medium.
        /// </summary>
        private void SetIrIntensity(ComboBox cmb, IrOutIntensityType intensity)
        {
            if(cmb != null)
            {
                cmb.SelectedIndex = cmb.FindStringExact(new GUIIrIntensity(intensity).ToString());
            }
        }

        private IrOutIntensityType GetIrIntensity(ComboBox cmb)
        {
            // Medium is the fallback whenever nothing is selected or the selected item is not a
            // GUIIrIntensity.
            IrOutIntensityType irInt = IrOutIntensityType.Medium;
            if(cmb != null && cmb.SelectedIndex >= 0)
            {
                GUIIrIntensity gIr = cmb.Items[cmb.SelectedIndex] as GUIIrIntensity;
                if(gIr != null)
                {
                    irInt = gIr.Type;
                }

            }
            return irInt;
        }

        /// <summary>
        /// Runs once from the constructor, after InitializeOptions has filled the combo boxes.
        /// Without the lists, every text lookup returns -1 and the boxes stay empty.
        /// </summary>
        private void ReadOptions()
        {
            if (m_optionsMrc44 != null)
            {
                // Setting ExpandedSystem also calls UpdateExpandedGui, which adds or removes
                // zones. That runs before ReadZoneSettings, and ReadZoneSettings then clears the
                // zones and rebuilds them from the stored options, so those added or removed zones
                // are replaced.
                ExpandedSystem = m_optionsMrc44.ExpandedSystem;
                
                // The zone count read here depends on ExpandedSystem, so this call must come after
                // the line above.
                ReadZoneSettings();

                IrRoutingEnabled = m_optionsMrc44.IrRoutingEnabled;

                Ir3Intensity = m_optionsMrc44.Ir3Intensity;
                Ir4Intensity = m_optionsMrc44.Ir4Intensity;
                IrCommonIntensity = m_optionsMrc44.IrCommonIntensity;

                BacklightSetting = m_optionsMrc44.BackLightTimeout;

                // By this point, setting ExpandedSystem above has already set EnabledZones on both
                // the linking and the lockout controls.
                xtZoneLink.ReadOptions(m_optionsMrc44.ZoneLinkingOptions);

                xtMonitorLockout.ReadSettings(m_optionsMrc44.MonitorLockoutOptions);
            
                xtDebounceSettings.ReadDebounceSettings(m_optionsMrc44);
            }
        }

        /// <summary>
        /// Returns true only after every step has run. An exception from any step leaves success
        /// false and propagates out to btnOk_Click.
        /// </summary>
        private bool SaveOptions()
        {
            bool success = false;

            // The using block disposes the WaitCursor when the block ends, including when a step
            // throws.
            using (new WaitCursor())
            {
                // With no Mrc44 options, nothing is saved and false is returned.
                if (m_optionsMrc44 != null)
                {
                    // Send the value upstream only when it changed
                    if (TxnEngineMrc != null &&
                        ExpandedSystem != m_optionsMrc44.ExpandedSystem)
                    {
                        // The comparison runs before the stored ExpandedSystem is overwritten
                        // below. Moving that assignment above this block would mean the change is
                        // never sent.
                        TxnEngineMrc.SetExpandedSystem(ExpandedSystem);
                    }

                    // These assignments must stay after the comparison above, which reads the old
                    // stored ExpandedSystem.
                    m_optionsMrc44.IrRoutingEnabled = IrRoutingEnabled;
                    m_optionsMrc44.ExpandedSystem = ExpandedSystem;

                    m_optionsMrc44.Ir3Intensity = Ir3Intensity;
                    m_optionsMrc44.Ir4Intensity = Ir4Intensity;
                    m_optionsMrc44.IrCommonIntensity = IrCommonIntensity;
                    m_optionsMrc44.BackLightTimeout = BacklightSetting;

                    // Each child control writes its own part of the options, mirroring the order
                    // of reads in ReadOptions.
                    xtZoneLink.SaveOptions(m_optionsMrc44.ZoneLinkingOptions);

                    xtMonitorLockout.SaveSettings(m_optionsMrc44.MonitorLockoutOptions);
                
                    xtDebounceSettings.SaveDebounceSettings(m_optionsMrc44);
                    
                    // Zone settings are written last. The expanded zones exist in zoneOptions only
                    // while expanded mode is on, so only the zones shown at save time are copied
                    // back.
                    SaveZoneSettings();

                    success = true;
                }
            }

            return success;
        }

        /// <summary>
        /// SaveOptions returns false only when m_optionsMrc44 is null, so that is the only case
        /// that shows this message.
        /// </summary>
        protected override void btnOk_Click(object sender, EventArgs e)
        {
            bool success = SaveOptions();

            if (!success)
            {
                MessageBox.Show(this, "Error setting options", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The base handler runs even when saving failed, after the error message has been
            // shown.
            base.btnOk_Click(sender, e);
        }

        private void InitializeTxnEngine(CBaseTxnEngine engine)
        {
            // This is null when the engine is not a CDETxnEngineMrc. In that case the
            // expanded-mode change is stored locally only.
            m_txnEngineMrc = engine as CDETxnEngineMrc;
        }

        /// <summary>
        /// InitializeComponent never assigns components, so the null check is what keeps this line
        /// from throwing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the five tabs and their controls. Only chkExpanded gets an event handler here,
        /// for Click. The EnabledZones values given to the lockout and linking controls are
        /// overwritten when ReadOptions sets ExpandedSystem.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlController = new System.Windows.Forms.Panel();
            this.chkIrRoutingEnabled = new System.Windows.Forms.CheckBox();
            this.chkExpanded = new System.Windows.Forms.CheckBox();
            this.grpIrSettings = new System.Windows.Forms.GroupBox();
            this.lblIrCommon = new System.Windows.Forms.Label();
            this.cmbIrOutCommon = new System.Windows.Forms.ComboBox();
            this.lblIr4 = new System.Windows.Forms.Label();
            this.cmbIrOut4 = new System.Windows.Forms.ComboBox();
            this.lblIr3 = new System.Windows.Forms.Label();
            this.cmbIrOut3 = new System.Windows.Forms.ComboBox();
            this.grpBox = new System.Windows.Forms.GroupBox();
            this.cmbBackLight = new System.Windows.Forms.ComboBox();
            this.pnlDebouncesettings = new System.Windows.Forms.Panel();
            this.xtDebounceSettings = new XTDebounceSettings();
            this.pnlMonitorLockout = new System.Windows.Forms.Panel();
            this.xtMonitorLockout = new SelvaRa.XTMonitorLockout();
            this.pnlZoneLinking = new System.Windows.Forms.Panel();
            this.xtZoneLink = new SelvaRa.XTZoneLink();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tpController = new System.Windows.Forms.TabPage();
            this.tpDebounce = new System.Windows.Forms.TabPage();
            this.tpMonitorLO = new System.Windows.Forms.TabPage();
            this.tpZoneLinking = new System.Windows.Forms.TabPage();
            this.tpZoneSettings = new System.Windows.Forms.TabPage();
            this.zoneOptions = new ZenroRa.XTZoneOptionsMrc44();
            this.pnlController.SuspendLayout();
            this.grpIrSettings.SuspendLayout();
            this.grpBox.SuspendLayout();
            this.pnlDebouncesettings.SuspendLayout();
            this.pnlMonitorLockout.SuspendLayout();
            this.pnlZoneLinking.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tpController.SuspendLayout();
            this.tpDebounce.SuspendLayout();
            this.tpMonitorLO.SuspendLayout();
            this.tpZoneLinking.SuspendLayout();
            this.tpZoneSettings.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlController
            // 
            this.pnlController.Controls.Add(this.chkIrRoutingEnabled);
            this.pnlController.Controls.Add(this.chkExpanded);
            this.pnlController.Controls.Add(this.grpIrSettings);
            this.pnlController.Controls.Add(this.grpBox);
            this.pnlController.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlController.Location = new System.Drawing.Point(3, 3);
            this.pnlController.Name = "pnlController";
            this.pnlController.Size = new System.Drawing.Size(410, 374);
            this.pnlController.TabIndex = 21;
            // 
            // chkIrRoutingEnabled
            // 
            this.chkIrRoutingEnabled.AutoSize = true;
            this.chkIrRoutingEnabled.Location = new System.Drawing.Point(79, 57);
            this.chkIrRoutingEnabled.Name = "chkIrRoutingEnabled";
            this.chkIrRoutingEnabled.Size = new System.Drawing.Size(119, 17);
            this.chkIrRoutingEnabled.TabIndex = 1;
            this.chkIrRoutingEnabled.Text = "IR Routing Enabled";
            // 
            // chkExpanded
            // 
            this.chkExpanded.AutoSize = true;
            this.chkExpanded.Location = new System.Drawing.Point(79, 80);
            this.chkExpanded.Name = "chkExpanded";
            this.chkExpanded.Size = new System.Drawing.Size(153, 17);
            this.chkExpanded.TabIndex = 0;
            this.chkExpanded.Text = "Expanded System Enabled";
            this.chkExpanded.Click += new System.EventHandler(this.chkExpanded_Click);
            // 
            // grpIrSettings
            // 
            this.grpIrSettings.Controls.Add(this.lblIrCommon);
            this.grpIrSettings.Controls.Add(this.cmbIrOutCommon);
            this.grpIrSettings.Controls.Add(this.lblIr4);
            this.grpIrSettings.Controls.Add(this.cmbIrOut4);
            this.grpIrSettings.Controls.Add(this.lblIr3);
            this.grpIrSettings.Controls.Add(this.cmbIrOut3);
            this.grpIrSettings.Location = new System.Drawing.Point(79, 190);
            this.grpIrSettings.Name = "grpIrSettings";
            this.grpIrSettings.Size = new System.Drawing.Size(253, 127);
            this.grpIrSettings.TabIndex = 3;
            this.grpIrSettings.TabStop = false;
            this.grpIrSettings.Text = "IR Output Intensity";
            // 
            // lblIrCommon
            // 
            this.lblIrCommon.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblIrCommon.AutoSize = true;
            this.lblIrCommon.Location = new System.Drawing.Point(12, 70);
            this.lblIrCommon.Name = "lblIrCommon";
            this.lblIrCommon.Size = new System.Drawing.Size(48, 13);
            this.lblIrCommon.TabIndex = 5;
            this.lblIrCommon.Text = "Common";
            this.lblIrCommon.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmbIrOutCommon
            // 
            this.cmbIrOutCommon.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cmbIrOutCommon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIrOutCommon.Items.AddRange(new object[] {
            "Low",
            "Medium",
            "High"});
            this.cmbIrOutCommon.Location = new System.Drawing.Point(12, 90);
            this.cmbIrOutCommon.Name = "cmbIrOutCommon";
            this.cmbIrOutCommon.Size = new System.Drawing.Size(104, 21);
            this.cmbIrOutCommon.TabIndex = 4;
            // 
            // lblIr4
            // 
            this.lblIr4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblIr4.AutoSize = true;
            this.lblIr4.Location = new System.Drawing.Point(133, 21);
            this.lblIr4.Name = "lblIr4";
            this.lblIr4.Size = new System.Drawing.Size(62, 13);
            this.lblIr4.TabIndex = 3;
            this.lblIr4.Text = "IR Output 4";
            this.lblIr4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmbIrOut4
            // 
            this.cmbIrOut4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cmbIrOut4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIrOut4.Items.AddRange(new object[] {
            "Low",
            "Medium",
            "High"});
            this.cmbIrOut4.Location = new System.Drawing.Point(136, 41);
            this.cmbIrOut4.Name = "cmbIrOut4";
            this.cmbIrOut4.Size = new System.Drawing.Size(102, 21);
            this.cmbIrOut4.TabIndex = 2;
            // 
            // lblIr3
            // 
            this.lblIr3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblIr3.AutoSize = true;
            this.lblIr3.Location = new System.Drawing.Point(12, 21);
            this.lblIr3.Name = "lblIr3";
            this.lblIr3.Size = new System.Drawing.Size(62, 13);
            this.lblIr3.TabIndex = 1;
            this.lblIr3.Text = "IR Output 3";
            this.lblIr3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmbIrOut3
            // 
            this.cmbIrOut3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.cmbIrOut3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIrOut3.Items.AddRange(new object[] {
            "Low",
            "Medium",
            "High"});
            this.cmbIrOut3.Location = new System.Drawing.Point(12, 41);
            this.cmbIrOut3.Name = "cmbIrOut3";
            this.cmbIrOut3.Size = new System.Drawing.Size(104, 21);
            this.cmbIrOut3.TabIndex = 0;
            // 
            // grpBox
            // 
            this.grpBox.Controls.Add(this.cmbBackLight);
            this.grpBox.Location = new System.Drawing.Point(79, 113);
            this.grpBox.Name = "grpBox";
            this.grpBox.Size = new System.Drawing.Size(120, 56);
            this.grpBox.TabIndex = 1;
            this.grpBox.TabStop = false;
            this.grpBox.Text = "Backlight Settings";
            // 
            // cmbBackLight
            // 
            this.cmbBackLight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBackLight.Location = new System.Drawing.Point(12, 18);
            this.cmbBackLight.Name = "cmbBackLight";
            this.cmbBackLight.Size = new System.Drawing.Size(96, 21);
            this.cmbBackLight.TabIndex = 0;
            // 
            // pnlDebouncesettings
            // 
            this.pnlDebouncesettings.BackColor = System.Drawing.SystemColors.Control;
            this.pnlDebouncesettings.Controls.Add(this.xtDebounceSettings);
            this.pnlDebouncesettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDebouncesettings.Location = new System.Drawing.Point(3, 3);
            this.pnlDebouncesettings.Name = "pnlDebouncesettings";
            this.pnlDebouncesettings.Size = new System.Drawing.Size(410, 374);
            this.pnlDebouncesettings.TabIndex = 25;
            // 
            // xtDebounceSettings
            // 
            this.xtDebounceSettings.Location = new System.Drawing.Point(75, 79);
            this.xtDebounceSettings.Name = "xtDebounceSettings";
            this.xtDebounceSettings.Size = new System.Drawing.Size(260, 216);
            this.xtDebounceSettings.TabIndex = 0;
            // 
            // pnlMonitorLockout
            // 
            this.pnlMonitorLockout.Controls.Add(this.xtMonitorLockout);
            this.pnlMonitorLockout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMonitorLockout.Location = new System.Drawing.Point(0, 0);
            this.pnlMonitorLockout.Name = "pnlMonitorLockout";
            this.pnlMonitorLockout.Size = new System.Drawing.Size(416, 380);
            this.pnlMonitorLockout.TabIndex = 22;
            // 
            // xtMonitorLockout
            // 
            this.xtMonitorLockout.EnabledZones = 4;
            this.xtMonitorLockout.LayoutInfo = new SelvaRa.XTMonitorLockLayoutInfoType(4, 8, 2, 2);
            this.xtMonitorLockout.Location = new System.Drawing.Point(8, 40);
            this.xtMonitorLockout.Name = "xtMonitorLockout";
            this.xtMonitorLockout.PriorityLockoutEnabled = false;
            this.xtMonitorLockout.Size = new System.Drawing.Size(400, 300);
            this.xtMonitorLockout.TabIndex = 0;
            this.xtMonitorLockout.WholeHouseEnabled = false;
            // 
            // pnlZoneLinking
            // 
            this.pnlZoneLinking.Controls.Add(this.xtZoneLink);
            this.pnlZoneLinking.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlZoneLinking.Location = new System.Drawing.Point(0, 0);
            this.pnlZoneLinking.Name = "pnlZoneLinking";
            this.pnlZoneLinking.Size = new System.Drawing.Size(416, 380);
            this.pnlZoneLinking.TabIndex = 23;
            // 
            // xtZoneLink
            // 
            this.xtZoneLink.EnabledZones = 4;
            this.xtZoneLink.Location = new System.Drawing.Point(41, 32);
            this.xtZoneLink.Name = "xtZoneLink";
            this.xtZoneLink.Size = new System.Drawing.Size(335, 316);
            this.xtZoneLink.TabIndex = 0;
            this.xtZoneLink.ZoneCount = 8;
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tpController);
            this.tabControl.Controls.Add(this.tpDebounce);
            this.tabControl.Controls.Add(this.tpMonitorLO);
            this.tabControl.Controls.Add(this.tpZoneLinking);
            this.tabControl.Controls.Add(this.tpZoneSettings);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(424, 406);
            this.tabControl.TabIndex = 0;
            // 
            // tpController
            // 
            this.tpController.Controls.Add(this.pnlController);
            this.tpController.Location = new System.Drawing.Point(4, 22);
            this.tpController.Name = "tpController";
            this.tpController.Padding = new System.Windows.Forms.Padding(3);
            this.tpController.Size = new System.Drawing.Size(416, 380);
            this.tpController.TabIndex = 0;
            this.tpController.Text = "Controller";
            this.tpController.UseVisualStyleBackColor = true;
            // 
            // tpDebounce
            // 
            this.tpDebounce.Controls.Add(this.pnlDebouncesettings);
            this.tpDebounce.Location = new System.Drawing.Point(4, 22);
            this.tpDebounce.Name = "tpDebounce";
            this.tpDebounce.Padding = new System.Windows.Forms.Padding(3);
            this.tpDebounce.Size = new System.Drawing.Size(416, 380);
            this.tpDebounce.TabIndex = 1;
            this.tpDebounce.Text = "De-bounce Setting";
            this.tpDebounce.UseVisualStyleBackColor = true;
            // 
            // tpMonitorLO
            // 
            this.tpMonitorLO.Controls.Add(this.pnlMonitorLockout);
            this.tpMonitorLO.Location = new System.Drawing.Point(4, 22);
            this.tpMonitorLO.Name = "tpMonitorLO";
            this.tpMonitorLO.Size = new System.Drawing.Size(416, 380);
            this.tpMonitorLO.TabIndex = 2;
            this.tpMonitorLO.Text = "Monitor Lockout";
            this.tpMonitorLO.UseVisualStyleBackColor = true;
            // 
            // tpZoneLinking
            // 
            this.tpZoneLinking.Controls.Add(this.pnlZoneLinking);
            this.tpZoneLinking.Location = new System.Drawing.Point(4, 22);
            this.tpZoneLinking.Name = "tpZoneLinking";
            this.tpZoneLinking.Size = new System.Drawing.Size(416, 380);
            this.tpZoneLinking.TabIndex = 3;
            this.tpZoneLinking.Text = "Zone Linking";
            this.tpZoneLinking.UseVisualStyleBackColor = true;
            // 
            // tpZoneSettings
            // 
            this.tpZoneSettings.Controls.Add(this.zoneOptions);
            this.tpZoneSettings.Location = new System.Drawing.Point(4, 22);
            this.tpZoneSettings.Name = "tpZoneSettings";
            this.tpZoneSettings.Size = new System.Drawing.Size(416, 380);
            this.tpZoneSettings.TabIndex = 4;
            this.tpZoneSettings.Text = "Zone Settings";
            this.tpZoneSettings.UseVisualStyleBackColor = true;
            // 
            // zoneOptions
            // 
            this.zoneOptions.CurrentGroupCode = ((uint)(0u));
            this.zoneOptions.CurrentZoneName = "Zone";
            this.zoneOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zoneOptions.Location = new System.Drawing.Point(0, 0);
            this.zoneOptions.Name = "zoneOptions";
            this.zoneOptions.Size = new System.Drawing.Size(416, 380);
            this.zoneOptions.TabIndex = 5;
            // 
            // OptionsMrc44
            // 
            this.Controls.Add(this.tabControl);
            this.Name = "OptionsMrc44";
            this.Size = new System.Drawing.Size(424, 462);
            this.Controls.SetChildIndex(this.tabControl, 0);
            this.pnlController.ResumeLayout(false);
            this.pnlController.PerformLayout();
            this.grpIrSettings.ResumeLayout(false);
            this.grpIrSettings.PerformLayout();
            this.grpBox.ResumeLayout(false);
            this.pnlDebouncesettings.ResumeLayout(false);
            this.pnlMonitorLockout.ResumeLayout(false);
            this.pnlZoneLinking.ResumeLayout(false);
            this.tabControl.ResumeLayout(false);
            this.tpController.ResumeLayout(false);
            this.tpDebounce.ResumeLayout(false);
            this.tpMonitorLO.ResumeLayout(false);
            this.tpZoneLinking.ResumeLayout(false);
            this.tpZoneSettings.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Called both from the ExpandedSystem setter and from the check-box Click handler. The
        /// guards in the add and remove helpers let it run repeatedly with the same value without
        /// changing the zone list twice.
        /// </summary>
        private void UpdateExpandedGui(bool expanded)
        {
            // EXPANDED
            if (expanded)
            {
                // The unsigned zone-count constants are cast to int because EnabledZones is
                // assigned an int here.
                xtMonitorLockout.EnabledZones = (int)GUIZoneMrc44Options.ExpandedZoneCount;
                xtZoneLink.EnabledZones = (int)GUIZoneMrc44Options.ExpandedZoneCount;

                AddExpandedZones();
            }
            else // NON EXPANDED
            {
                xtMonitorLockout.EnabledZones = (int)GUIZoneMrc44Options.NonExpandedZoneCount;
                xtZoneLink.EnabledZones = (int)GUIZoneMrc44Options.NonExpandedZoneCount;

                RemoveExpandedZones();
            }
        }

        private void RemoveExpandedZones()
        {
            // Removal only happens when the full expanded set is present. This keeps a repeated
            // uncheck from removing zones that are already gone.
            if (zoneOptions.ZoneCount >= GUIZoneMrc44Options.ExpandedZoneCount)
            {
                uint[] zonesToRemove = null;

                // These are unsigned values, so ExpandedZoneCount must not be less than
                // NonExpandedZoneCount, or the subtraction wraps around.
                uint numZonestoRemove =
                    GUIZoneMrc44Options.ExpandedZoneCount - GUIZoneMrc44Options.NonExpandedZoneCount;

                // The array is sized to exactly the number of loop passes, so j never runs past
                // its last index.
                zonesToRemove = new uint[numZonestoRemove];

                int j = 0;
                // This collects the zone numbers NonExpandedZoneCount+1 through ExpandedZoneCount.
                // For example, 4 and 8 give zones 5, 6, 7 and 8.
                for (uint i = GUIZoneMrc44Options.NonExpandedZoneCount + 1; i <= GUIZoneMrc44Options.ExpandedZoneCount; i++)
                {
                    zonesToRemove[j] = i;
                    j++;
                }

                // Zones are named by number, not by position, so the removal does not depend on
                // the order in zoneOptions.
                zoneOptions.RemoveZones(zonesToRemove);

                // After zones are removed, the display returns to zone 1, because the zone that
                // was being shown may have been one of the removed ones.
                zoneOptions.DisplayZone(1);
            }
        }

        /// <summary>
        /// Only the zone count is compared, not which zone numbers are present. With fewer zones
        /// than ExpandedZoneCount, every number from NonExpandedZoneCount+1 up is added again.
        /// </summary>
        private void AddExpandedZones()
        {
            // This guard stops a repeated check from adding the expanded zones a second time.
            if (zoneOptions.ZoneCount < GUIZoneMrc44Options.ExpandedZoneCount)
            {
               List<ZoneOptionsStateMrc> expandedElements = new List<ZoneOptionsStateMrc>();
               for (uint i = GUIZoneMrc44Options.NonExpandedZoneCount + 1; i <= GUIZoneMrc44Options.ExpandedZoneCount; i++)
               {
                   ZoneOptionsStateMrc44 state = new ZoneOptionsStateMrc44(i); 
                   if (state != null)
                   {
                       // New zones get default names, group codes and contrast, not stored values.
                       // If stored options exist for these zones, they only appear again after
                       // ReadZoneSettings runs.
                       state.ZoneName = "Zone " + i.ToString();
                       // Uses the same defaults that a freshly expanded controller would show,
                       // because nothing is read from m_optionsMrc44 here.
                       state.RC68GroupCode = GUIZoneMrc44Options.DefaultDisplayGroupCode;

                       state.PrimaryKeypadContrast = GUIZoneMrc44Options.DefaultKeypadContrast;
                       state.SecondaryKeypadContrast = GUIZoneMrc44Options.DefaultKeypadContrast;
                       
                       expandedElements.Add(state);
                   }
                }

                zoneOptions.AddZones(expandedElements);
            }
        }

        /// <summary>
        /// Only the on-screen zone lists change here. The stored flag and the transaction engine
        /// are updated when OK is pressed.
        /// </summary>
        private void chkExpanded_Click(object sender, EventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            if (chk != null)
            {
                // The Click event fires after Checked has toggled, so the new state is applied to
                // the zone lists right away.
                UpdateExpandedGui(chk.Checked);
            }
        }

        /// <summary>
        /// Copies each zone state in zoneOptions into the matching GUIZoneMrc44Options. Stored
        /// zones above the current ZoneCount keep their previous values.
        /// </summary>
        private void SaveZoneSettings()
        {
            if (m_optionsMrc44 != null)
            {
   
                // The zone on screen is saved into its state first, so edits made to it since it
                // was last switched away from are included.
                zoneOptions.SaveZoneState(zoneOptions.CurrentZone);

                // Zone numbers are 1-based and run up to ZoneCount. If GetZoneState or
                // GetZoneOptions yields a null or a different type for a zone, that zone is
                // skipped without any notice.
                for (uint i = 1; i <= zoneOptions.ZoneCount; i++)
                {
                    ZoneOptionsStateMrc44 zState = zoneOptions.GetZoneState(i) as ZoneOptionsStateMrc44;
                    if (zState != null)
                    {
                        GUIZoneMrc44Options zOptions =  m_optionsMrc44.GetZoneOptions(i) as GUIZoneMrc44Options;
                        if (zOptions != null)
                        {
                            // The fields copied here match those copied in ReadZoneSettings and
                            // defaulted in AddExpandedZones. A new per-zone field has to be added
                            // in all three places, or it will not survive a read and save.
                            zOptions.Name = zState.ZoneName;
                            zOptions.Rc68DisplayGroupCode = zState.RC68GroupCode;
                            
                            zOptions.PrimaryKeypadContrast = zState.PrimaryKeypadContrast;
                            zOptions.SecondaryKeypadContrast = zState.SecondaryKeypadContrast;


                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the zone list from scratch from the stored options, replacing any zones added
        /// earlier, including default zones from AddExpandedZones.
        /// </summary>
        private void ReadZoneSettings()
        {
            if (m_optionsMrc44 != null)
            {
                zoneOptions.ClearZones();
                // The zone count follows the check box, not the stored flag, so ExpandedSystem
                // must be set before this method is called.
                uint zonecount = ExpandedSystem
                                     ? GUIZoneMrc44Options.ExpandedZoneCount
                                     : GUIZoneMrc44Options.NonExpandedZoneCount;
                List<ZoneOptionsStateMrc> state = new List<ZoneOptionsStateMrc>();
                // For example, with expanded mode checked this reads zones 1 through
                // ExpandedZoneCount. With it unchecked, only zones 1 through NonExpandedZoneCount
                // are read.
                for (uint i = 1; i <= zonecount; i++)
                {
                    GUIZoneMrc44Options zOptions = m_optionsMrc44.GetZoneOptions(i) as GUIZoneMrc44Options;

                    // Any zone whose options are missing or of another type is left out of the
                    // list instead of being given defaults.
                    if (zOptions != null)
                    {
                        ZoneOptionsStateMrc44 zState = new ZoneOptionsStateMrc44(i);
                        if (zState != null)
                        {
                            zState.ZoneName = zOptions.Name;
                            zState.RC68GroupCode = zOptions.Rc68DisplayGroupCode;

                            zState.PrimaryKeypadContrast = zOptions.PrimaryKeypadContrast;
                            zState.SecondaryKeypadContrast = zOptions.SecondaryKeypadContrast;

                            state.Add(zState);
                        }
                    }
                }

                // All zones are added in one call after the loop, so the zone control gets the
                // complete list at once rather than one zone at a time.
                zoneOptions.AddZones(state);

                // Shows zone 1 again, because the zone displayed before ClearZones no longer
                // exists as it was.
                zoneOptions.DisplayZone(1);
            }
        }
    }
}
