/*
 * Lets the user pick one of three sense modes (power management, trigger on or trigger off) from
 * button-style radio buttons, and reports each new pick through ItemsClickEvent. SenseType is read
 * back from whichever button is checked, and TriggerType is derived from it, so the buttons are
 * the only stored selection. All three buttons share optSenses_CheckedChanged. It raises the event
 * with either SenseObject or PowerObject in a one-item list, after copying the current choice into
 * that object. Those objects must be assigned before a button is checked; while they are null,
 * nothing is raised.
 */
using System;
using System.Collections.Generic;

namespace TalnoNix
{
    public partial class SenseSP4 : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Is Power Management selected
        /// </summary>
        public bool IsPowerManagementSelected
        {
            get
            {
                return (this.SenseType == telvato.ManagedEnums.GUISenseType.PowerMgt);
            }
        }

        /// <summary>
        /// Is either triggers activated
        /// </summary>
        public bool IsSenseTriggerSelected
        {
            get
            {
                return (this.SenseType == telvato.ManagedEnums.GUISenseType.TriggerOn) || (this.SenseType == telvato.ManagedEnums.GUISenseType.TriggerOff);
            }
        }

        /// <summary>
        /// Sense trigger type
        /// </summary>
        public telvato.ManagedEnums.GUISenseType SenseType
        {
            get
            {
                telvato.ManagedEnums.GUISenseType type = telvato.ManagedEnums.GUISenseType.None;
                // Buttons are tested in a fixed order, so if more than one were checked, power
                // management would win; with none checked the result stays None.
                if (this.optPowerMgt.Checked)
                {
                    type = telvato.ManagedEnums.GUISenseType.PowerMgt;
                }
                else if (this.optTriggerOn.Checked)
                {
                    type = telvato.ManagedEnums.GUISenseType.TriggerOn;
                }
                else if (this.optTriggerOff.Checked)
                {
                    type = telvato.ManagedEnums.GUISenseType.TriggerOff;
                }
                return type;
            }
            set
            {
                switch (value)
                {
                    case telvato.ManagedEnums.GUISenseType.PowerMgt:
                        // Setting Checked raises the button's CheckedChanged handler. So setting
                        // SenseType from code raises ItemsClickEvent just as a click does, and the
                        // other buttons in gbSense are unchecked automatically.
                        this.optPowerMgt.Checked = true;
                        break;
                    case telvato.ManagedEnums.GUISenseType.TriggerOn:
                        this.optTriggerOn.Checked = true;
                        break;
                    case telvato.ManagedEnums.GUISenseType.TriggerOff:
                        this.optTriggerOff.Checked = true;
                        break;
                    default:
                        {
                            // Any other value, including None, clears all three buttons, after
                            // which SenseType reads back as None.
                            this.optPowerMgt.Checked = false;
                            this.optTriggerOn.Checked = false;
                            this.optTriggerOff.Checked = false;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Sense trigger type
        /// </summary>
        public telvato.ManagedEnums.SenseTriggerType TriggerType
        {
            get
            {
                telvato.ManagedEnums.SenseTriggerType type = telvato.ManagedEnums.SenseTriggerType.None;
                // Power management and no selection both map to SenseTriggerType.None.
                if (this.SenseType == telvato.ManagedEnums.GUISenseType.TriggerOn)
                {
                    type = telvato.ManagedEnums.SenseTriggerType.On;
                }
                else if (this.SenseType == telvato.ManagedEnums.GUISenseType.TriggerOff)
                {
                    type = telvato.ManagedEnums.SenseTriggerType.Off;
                }
                return type;
            }
            set
            {
                // Only On and Off change the selection; None or any other value leaves the buttons
                // as they are, so this setter cannot clear a selection.
                if (value == telvato.ManagedEnums.SenseTriggerType.Off)
                {
                    this.SenseType= telvato.ManagedEnums.GUISenseType.TriggerOff;
                }
                else if (value == telvato.ManagedEnums.SenseTriggerType.On)
                {
                    this.SenseType = telvato.ManagedEnums.GUISenseType.TriggerOn;
                }
            }
        }

        /// <summary>
        /// Selected sense option changed event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void optSenses_CheckedChanged(object sender, System.EventArgs e)
        {
            System.Windows.Forms.RadioButton temp = sender as System.Windows.Forms.RadioButton;
            if (temp != null)
            {
                // Moving from one button to another raises CheckedChanged twice: once for the
                // button that was unchecked and once for the newly checked one. Only the newly
                // checked one passes this test, so each change raises at most one event.
                if (temp.Checked)
                {
                    // The branch is chosen from SenseType rather than from the sender, because by
                    // now the sender is the only checked button.
                    if (this.SenseType == telvato.ManagedEnums.GUISenseType.PowerMgt)
                    {
                        this.RaisePowerManagementClickEvent();
                    }
                    else if (this.SenseType == telvato.ManagedEnums.GUISenseType.TriggerOff ||
                            this.SenseType == telvato.ManagedEnums.GUISenseType.TriggerOn)
                    {
                        this.RaiseSenseTriggerClickEvent();
                    }
                }
            }
        }

        /// <summary>
        /// Items click events
        /// </summary>
        public event GUICommon.ItemsClickDelegate ItemsClickEvent;
        /// <summary>
        /// Project Txn Engine
        /// </summary>
        private telvato.CDETxnEngine m_projectTxnEngine;

        /// <summary>
        /// Project Txn Engine Property
        /// </summary>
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


        /// <summary>
        /// Constructor
        /// </summary>
        public SenseSP4()
        {
            this.InitializeComponent();
        }

        #region Private Members
        /// <summary>
        /// GUI Sense Trigger
        /// </summary>
        private telvato.marshal.GUISenseTrigger m_senseObject;
        /// <summary>
        /// GUI power management object
        /// </summary>
        private telvato.marshal.GUIPowerManagement m_powerObject;
        #endregion //Private Members


        /// <summary>
        /// Gets or sets the sense object
        /// </summary>
        public telvato.marshal.GUISenseTrigger SenseObject
        {
            get
            {
                return this.m_senseObject;
            }
            set
            {
                this.m_senseObject = value;
            }
        }

        public telvato.marshal.GUIPowerManagement PowerObject
        {
            get
            {
                return this.m_powerObject;
            }
            set
            {
                this.m_powerObject = value;
            }
        }

        /// <summary>
        /// Sets or gets the currently selected smartpad power management type
        /// </summary>
        public telvato.ManagedEnums.PowerManagementType CurrentPowerManagementType
        {
            get
            {
                // The getter returns Smartpad4 whatever value was assigned, so
                // RaisePowerManagementClickEvent always stamps that type on PowerObject.
                return telvato.ManagedEnums.PowerManagementType.Smartpad4 ;
            }
            set
            {
            }
        }

        /// <summary>
        /// Sets or gets the Sense for the Sense object
        /// </summary>
        public uint Sense
        {
            get
            {
                // Returns 1 whatever value is assigned.
                return 1;
            }
            set
            {
            }
        }

        /// <summary>
        /// Sets or gets the Source for the Sense object
        /// </summary>
        public uint Source
        {
            get
            {
                // Returns 1 whatever value is assigned.
                return 1;
            }
            set
            {
            }
        }

        /// <summary>
        /// Raise the sense trigger item clicked event
        /// </summary>
        private void RaiseSenseTriggerClickEvent()
        {
            if (this.SenseObject != null)
            {
                // The current trigger direction is written into the SenseObject instance itself
                // before it is sent, so handlers receive that same object already updated. If
                // SenseObject is null the method does nothing, even when there are subscribers.
                this.SenseObject.TriggerType = this.TriggerType;
                List<telvato.marshal.GUIBase> tempList = new List<telvato.marshal.GUIBase>();
                tempList.Add(this.SenseObject);
                if (this.ItemsClickEvent != null)
                {
                    // The event arguments carry the one-item list and the GUISenseTrigger type;
                    // the third argument is passed as null.
                    this.ItemsClickEvent(this, new GUICommon.ItemClickEventArgs(tempList, typeof(telvato.marshal.GUISenseTrigger), null));
                }
            }
        }

        /// <summary>
        /// Raise the power management item clicked event
        /// </summary>
        private void RaisePowerManagementClickEvent()
        {
            if (this.PowerObject != null)
            {
                // PowerObject is updated in place before it is sent, mirroring
                // RaiseSenseTriggerClickEvent; nothing happens while PowerObject is null.
                this.PowerObject.ManagementType = this.CurrentPowerManagementType;
                List<telvato.marshal.GUIBase> tempList = new List<telvato.marshal.GUIBase>();
                tempList.Add(this.PowerObject);
                if (this.ItemsClickEvent != null)
                {
                    this.ItemsClickEvent(this, new GUICommon.ItemClickEventArgs(tempList, typeof(telvato.marshal.GUIPowerManagement), null));
                }
            }
        }

    }
}
