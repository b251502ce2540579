/*
 * A Windows Forms control for one source's power management: two push-button-style radio buttons
 * choose On or Off, and a Sensor group chooses Current or Video. Checking On or Off writes the
 * choice onto the attached GUIPowerManagement object and raises ItemsClickEvent with that object,
 * while a sensor change raises SensorChangedEvent. The UnSelectControl and SelectControl overrides
 * save and clear the On/Off choice, then restore it and toggle a bold caption. EnableSensor keeps
 * On/Off usable only while at least one sensor stays enabled.
 */
namespace ZenroRa
{
    using GUICommon;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using telvato.ManagedEnums;
    using telvato.marshal;
    using SelvaRa;

    public class XTPowerManagement : XTMutualExclusive
    {
        private RadioButton optOnMacro;
        private RadioButton optOffMacro;
        private RadioButton optVideoSense;
        private RadioButton optCurrentSense;
        private GroupBox grpSense;
        private GroupBox grpPowerManagement;
        /// <summary>
        /// Backing delegate for ItemsClickEvent; it is null until a handler is added.
        /// </summary>
        private ItemsClickDelegate m_itemsClickHandlers;
        /// <summary>
        /// The On/Off choice saved by UnSelectControl and put back by SelectControl.
        /// </summary>
        private PowerManagementType m_ePowerMgtType;
        private telvato.CDETxnEngine m_projectTxnEngine;
        private Container components;
        private GUIPowerManagement m_powerObject;
        private Delegate_SensorChanged m_sensorChangedHandlers;
        private uint m_source;

        public event ItemsClickDelegate ItemsClickEvent
        {
            // Synchronized locks on this instance, so concurrent adds and removes do not lose
            // handlers.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_itemsClickHandlers += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_itemsClickHandlers -= value;
            }
        }

        public telvato.CDETxnEngine ProjectTxnEngine
        {
            get
            {
                return m_projectTxnEngine;
            }
            set
            {
                m_projectTxnEngine = value;
            }
        }

        public XTPowerManagement()
        {
            InitializeComponent();
            // Runs after InitializeComponent because it reads the radio buttons; neither On nor
            // Off is checked yet, so the saved choice starts as PwrMgtNone.
            UnSelectControl();
        }

        public GUIPowerManagement PowerObject
        {
            get
            {
                return m_powerObject;
            }
            set
            {
                m_powerObject = value;
            }
        }

        public bool IsSelected
        {
            get
            {
                return base.Selected;
            }
        }

        private void RaiseItemsClickEvent()
        {
            // With no PowerObject attached, nothing is raised.
            if (PowerObject != null)
            {
                // The type is written onto the object before handlers run, so they read the new
                // choice.
                PowerObject.ManagementType = CurrentPowerManagementType;

                List<GUIBase> oList = new List<GUIBase>();
                oList.Add(PowerObject);

                if (m_itemsClickHandlers != null)
                {
                    // to raise the event
                    m_itemsClickHandlers(this, new ItemClickEventArgs(oList, typeof(GUIPowerManagement), null));
                }
            }
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null) components.Dispose();
                // Only drops the reference; the object itself is not disposed here.
                if (m_powerObject != null)
                    m_powerObject = null;
            }
            base.Dispose(disposing);
        }

        // NOTE: The following procedure is required by the Windows Forms Designer
        // It can be modified using the Windows Forms Designer.  
        // Do not modify it using the code editor.
        private void InitializeComponent()
        {
            optOnMacro = new System.Windows.Forms.RadioButton();
            optOffMacro = new System.Windows.Forms.RadioButton();
            optVideoSense = new System.Windows.Forms.RadioButton();
            optCurrentSense = new System.Windows.Forms.RadioButton();
            grpSense = new System.Windows.Forms.GroupBox();
            grpPowerManagement = new System.Windows.Forms.GroupBox();
            grpSense.SuspendLayout();
            grpPowerManagement.SuspendLayout();
            SuspendLayout();
            // 
            // optOnMacro
            // 
            optOnMacro.Appearance = System.Windows.Forms.Appearance.Button;
            optOnMacro.CausesValidation = false;
            optOnMacro.Location = new System.Drawing.Point(8, 17);
            optOnMacro.Name = "optOnMacro";
            optOnMacro.Size = new System.Drawing.Size(32, 24);
            optOnMacro.TabIndex = 1;
            optOnMacro.Text = "On";
            optOnMacro.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            optOnMacro.CheckedChanged += new System.EventHandler(this.optPowerManagement_CheckedChanged);
            // 
            // optOffMacro
            // 
            optOffMacro.Appearance = System.Windows.Forms.Appearance.Button;
            optOffMacro.CausesValidation = false;
            optOffMacro.Location = new System.Drawing.Point(57, 17);
            optOffMacro.Name = "optOffMacro";
            optOffMacro.Size = new System.Drawing.Size(32, 24);
            optOffMacro.TabIndex = 2;
            optOffMacro.Text = "Off";
            optOffMacro.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            optOffMacro.CheckedChanged += new System.EventHandler(this.optPowerManagement_CheckedChanged);
            // 
            // optVideoSense
            // 
            optVideoSense.Checked = true;
            optVideoSense.Location = new System.Drawing.Point(8, 41);
            optVideoSense.Name = "optVideoSense";
            optVideoSense.Size = new System.Drawing.Size(56, 16);
            optVideoSense.TabIndex = 3;
            optVideoSense.TabStop = true;
            optVideoSense.Text = "Video";
            optVideoSense.CheckedChanged += new System.EventHandler(this.optSensor_CheckedChanged);
            // 
            // optCurrentSense
            // 
            optCurrentSense.Location = new System.Drawing.Point(8, 17);
            optCurrentSense.Name = "optCurrentSense";
            optCurrentSense.Size = new System.Drawing.Size(64, 16);
            optCurrentSense.TabIndex = 4;
            optCurrentSense.Text = "Current";
            optCurrentSense.CheckedChanged += new System.EventHandler(this.optSensor_CheckedChanged);
            // 
            // grpSense
            // 
            grpSense.Controls.Add(optCurrentSense);
            grpSense.Controls.Add(optVideoSense);
            grpSense.Location = new System.Drawing.Point(8, 48);
            grpSense.Name = "grpSense";
            grpSense.Size = new System.Drawing.Size(81, 64);
            grpSense.TabIndex = 5;
            grpSense.TabStop = false;
            grpSense.Text = "Sensor";
            // 
            // grpPowerManagement
            // 
            grpPowerManagement.Controls.Add(grpSense);
            grpPowerManagement.Controls.Add(optOffMacro);
            grpPowerManagement.Controls.Add(optOnMacro);
            grpPowerManagement.Dock = System.Windows.Forms.DockStyle.Fill;
            grpPowerManagement.Location = new System.Drawing.Point(0, 0);
            grpPowerManagement.Name = "grpPowerManagement";
            grpPowerManagement.Size = new System.Drawing.Size(96, 116);
            grpPowerManagement.TabIndex = 6;
            grpPowerManagement.TabStop = false;
            // 
            // XTPowerManagement
            // 
            this.Controls.Add(grpPowerManagement);
            Name = "XTPowerManagement";
            Size = new System.Drawing.Size(96, 116);
            grpSense.ResumeLayout(false);
            grpPowerManagement.ResumeLayout(false);
            ResumeLayout(false);

        }
        // Delegate declaration.
        public delegate void Delegate_SensorChanged(object sender, SenseType eSensor);

        // Event declaration.
        public event Delegate_SensorChanged SensorChangedEvent
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m_sensorChangedHandlers += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m_sensorChangedHandlers -= value;
            }
        }

        public uint Source
        {
            set
            {
                m_source = value;
                // The caption follows the number, e.g. 3 shows "Source 3".
                this.grpPowerManagement.Text = "Source " + m_source.ToString();
            }
            get
            {
                return m_source;
            }
        }

        public PowerManagementType CurrentPowerManagementType
        {
            get
            {
                // Off is tested before On; with neither checked the result is PwrMgtNone.
                PowerManagementType ePwrType = PowerManagementType.PwrMgtNone;
                if (optOffMacro.Checked)
                    ePwrType = PowerManagementType.PwrMgtOff;
                else if (optOnMacro.Checked)
                    ePwrType = PowerManagementType.PwrMgtOn;

                return ePwrType;
            }
            set
            {
                // PwrMgtNone clears both buttons, which raises no event because the handler
                // ignores unchecking.
                if (value == PowerManagementType.PwrMgtNone)
                {
                    optOnMacro.Checked = false;
                    optOffMacro.Checked = false;
                    return;
                }

                // Checking a button clears its sibling in the same group and raises
                // ItemsClickEvent; values other than On and Off map to no button and change
                // nothing.
                RadioButton rb = GetPowerManagementControl(value);
                if (rb != null)
                {
                    rb.Checked = true;
                }
            }
        }

        public SenseType Sensor
        {
            get
            {
                // Current is tested before Video; with neither checked the result is SenseNone.
                SenseType eSenseType = SenseType.SenseNone;
                if (optCurrentSense.Checked)
                    eSenseType = SenseType.SenseCurrent;
                else if (optVideoSense.Checked)
                    eSenseType = SenseType.SenseVideo;

                return eSenseType;
            }
            set
            {
                // SenseNone clears both sensors; optSensor_CheckedChanged then reports nothing.
                if (value == SenseType.SenseNone)
                {
                    optCurrentSense.Checked = false;
                    optVideoSense.Checked = false;
                    return;
                }

                RadioButton rb = GetSensorControl(value);
                if (rb != null)
                {
                    rb.Checked = true;
                }
            }
        }

        /// <summary>
        /// Only On and Off map to a button; every other value returns null.
        /// </summary>
        private RadioButton GetPowerManagementControl(PowerManagementType eType)
        {
            RadioButton rb = null;
            if (eType == PowerManagementType.PwrMgtOn)
                rb = optOnMacro;
            else if (eType == PowerManagementType.PwrMgtOff)
                rb = optOffMacro;

            return rb;
        }
        /// <summary>
        /// Only Current and Video map to a button; every other value returns null.
        /// </summary>
        private RadioButton GetSensorControl(SenseType eSenseType)
        {
            RadioButton rb = null;
            if (eSenseType == SenseType.SenseCurrent)
                rb = optCurrentSense;
            else if (eSenseType == SenseType.SenseVideo)
                rb = optVideoSense;

            return rb;
        }

        /// <summary>
        /// A sense with no button, such as SenseNone, counts as disabled.
        /// </summary>
        public bool IsSensorEnabled(SenseType eSenseType)
        {
            RadioButton rb = GetSensorControl(eSenseType);
            return (rb != null && rb.Enabled);
        }
        public void EnableSensor(SenseType eSenseType, bool enable)
        {
            RadioButton rb = GetSensorControl(eSenseType);
            if (rb != null)
                rb.Enabled = enable;

            // Every value other than SenseCurrent is treated as Video's pair, so SenseNone pairs
            // with Current. For example, disabling Video while Current is already disabled
            // disables On and Off, and any call with enable true re-enables them both.
            SenseType eOtherSense = eSenseType == SenseType.SenseCurrent ? SenseType.SenseVideo : SenseType.SenseCurrent;

            // we need to at least have one sensor available in order to enable this control.
            if (!enable && !IsSensorEnabled(eOtherSense))
            {
                optOffMacro.Enabled = false;
                optOnMacro.Enabled = false;
            }
            else
            {
                optOffMacro.Enabled = true;
                optOnMacro.Enabled = true;
            }
        }
        private void optSensor_CheckedChanged(object sender, EventArgs e)
        {
            // No handlers means nothing to do. A change that leaves both sensors unchecked is not
            // reported.
            if (m_sensorChangedHandlers != null)
            {
                SenseType eSense = this.Sensor;

                if (eSense != SenseType.SenseNone)
                    m_sensorChangedHandlers(this, eSense);
            }
        }

        private void optPowerManagement_CheckedChanged(object sender, EventArgs e)
        {
            RadioButton chk = sender as RadioButton;
            // Both the checked and the unchecked button raise CheckedChanged, so only the newly
            // checked one raises the event; clearing in UnSelectControl stays silent.
            if (chk != null)
            {
                if (chk.Checked)
                {
                    RaiseItemsClickEvent();
                }
            }
        }

        /// <summary>
        /// The control simply needs to save its state
        /// </summary>
        protected override void UnSelectControl()
        {
            // Saved before clearing, because once both buttons are cleared the getter returns
            // PwrMgtNone.
            m_ePowerMgtType = this.CurrentPowerManagementType;

            optOffMacro.Checked = false;
            optOnMacro.Checked = false;

            // A new Font keeps the family and size and only switches the style back to regular.
            grpPowerManagement.Font = new System.Drawing.Font(this.grpPowerManagement.Font.FontFamily.Name, this.grpPowerManagement.Font.Size, FontStyle.Regular);
        }
        /// <summary>
        /// Select the last valid state
        /// </summary>
        protected override void SelectControl()
        {
            // Bold caption marks the selected control.
            grpPowerManagement.Font = new System.Drawing.Font(this.grpPowerManagement.Font.FontFamily.Name, this.grpPowerManagement.Font.Size, FontStyle.Bold);
            // Re-checking the saved button raises ItemsClickEvent when a PowerObject is attached;
            // a saved PwrMgtNone leaves both buttons cleared.
            this.CurrentPowerManagementType = m_ePowerMgtType;
        }
    }
}
