/*
 * A WinForms user control that edits the Settings and Port of an assigned XTGUIXIS100 object.
 * Assigning XIS100 pushes its values into the controls through UpdateSettingGUI, and the event
 * handlers write user changes back into m_XIS100.Settings or m_XIS100.Port. Most handlers write
 * only while Settings.Enabled is true. AvailablePorts must hold a list before XIS100 is assigned,
 * because UpdateSettingGUI calls ToArray on it. ExpandedSystem switches the group for inputs 9–16
 * on or off, and the zone audio input save reads that group only while it is enabled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WelraVo
{
    public partial class XTXIS100OptionsMrc88m : UserControl
    {
        /// <summary>
        /// The object being edited; it stays null until a non-null value is assigned, and every
        /// handler checks for null before writing to it.
        /// </summary>
        private OptionsMrc88m.XTGUIXIS100 m_XIS100 = null;
        /// <summary>
        /// Port objects offered in cmbPorts; the list is copied into the combo box again on each
        /// UpdateSettingGUI call.
        /// </summary>
        private ArrayList m_availableCommPorts;

        public WelraVo.OptionsMrc88m.XTGUIXIS100 XIS100
        {
          get
          {
            return m_XIS100;
          }
          set
          {
            // A null assignment is ignored, so the previous object stays bound. Setting
            // chkEnabled.Checked may raise chkEnabled_CheckedChanged, which also calls
            // UpdateSettingGUI, so the refresh can run twice.
            if (value != null)
            {
              m_XIS100 = value;
              chkEnabled.Checked = m_XIS100.Settings.Enabled;
              UpdateSettingGUI();
            }
          }
        }


        /// <summary>
        /// Only enables the group; inputs 9–16 keep their checked state, but
        /// SaveZoneAudioInputSettings skips them while the group is disabled.
        /// </summary>
        public bool ExpandedSystem
        {
            set
            {
                grpZoneAudioInputExpanded.Enabled = value;
            }
        }

        public XTXIS100OptionsMrc88m()
        {
            InitializeComponent();
            m_XIS100 = null;
            // The source list is filled before any object is bound, so the SelectedIndexChanged
            // raised here finds m_XIS100 null and writes nothing.
            FillSourceInputs();
        }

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

        private void FillSourceInputs()
        {
            cmbSource.SuspendLayout();
            cmbSource.Items.Clear();

            // Index i of cmbSource holds "Source i+1", which is why Settings.Source and
            // SelectedIndex differ by one.
            for (int i = 1; i <= 8; i++)
            {
                cmbSource.Items.Add("Source " + i.ToString());
            }

            if (cmbSource.Items.Count > 0)
            {
                cmbSource.SelectedIndex = 0;
            }
            this.ResumeLayout(false);

        }

        private void UpdateSettingGUI()
        {
            if (m_XIS100 != null)
            {
                // While Settings.Enabled is false, the option controls are greyed out and their
                // values are not refreshed.
                pnlOptions.Enabled = m_XIS100.Settings.Enabled;

                if (m_XIS100.Settings.Enabled)
                {
                    // Setting Checked raises chkSourceConnected_CheckedChanged, which writes the
                    // same value back and enables or disables cmbSource.
                    chkSourceConnected.Checked = m_XIS100.Settings.SourceConnected;
                    if (m_XIS100.Settings.SourceConnected)
                    {
                        // Source is expected in 1–8; for example, Source 3 selects index 2, and a
                        // value outside that range makes SelectedIndex throw.
                        cmbSource.SelectedIndex = m_XIS100.Settings.Source- 1;
                    }

                    UpdateZoneAudioInputSettings(m_XIS100.Settings.ZoneAudioInput);
                }

                cmbPorts.Items.Clear();
                cmbPorts.Items.AddRange(m_availableCommPorts.ToArray(typeof(Object)) as object[]);
              
                if (cmbPorts.Items.Count > 0)
              {
                  // With no ports available, chkEnabled is disabled so the device cannot be
                  // switched on.
                  chkEnabled.Enabled = true;
                  // Selecting index 0 raises cmbPorts_SelectedIndexChanged, which stores the first
                  // port into m_XIS100.Port while Settings.Enabled is true.
                  if ((m_XIS100.Port != null) && (m_XIS100.Settings.Enabled))
                      SetCommunicationPort(!m_XIS100.Port.IsRouterPort,
                          m_XIS100.Port.SysPort,
                          m_XIS100.Port.IsRouterPort, m_XIS100.Port.RouterPort);                 
                  else
                      cmbPorts.SelectedIndex = 0;
              }
              else
                  chkEnabled.Enabled = false;
            
          }

        }

        /// <summary>
        /// Checkbox lookup depends on the designer's Controls.Add order, so Controls[k] of the
        /// first group is input k+1 and Controls[k] of the expanded group is input k+9. Values must
        /// lie in 1–16. For example, input 11 maps to the expanded group's Controls[2]. Setting
        /// Checked here does not raise Click, so no save is triggered.
        /// </summary>
        private void UpdateZoneAudioInputSettings(int[] inputs)
        {
            // The same index is used for both groups, which relies on each group holding eight
            // checkboxes.
            for (int i = 0; i < grpZoneAudioInputs.Controls.Count; i++)
            {
                CheckBox checkbox = grpZoneAudioInputs.Controls[i] as CheckBox;
                if (checkbox != null)
                {
                    checkbox.Checked = false;
                }

                checkbox = grpZoneAudioInputExpanded.Controls[i] as CheckBox;
                if (checkbox != null)
                {
                    checkbox.Checked = false;
                }
            }

            for (int i = 0; i < inputs.Length; i++)
            {
                int input = inputs[i];
                if (input <= 8)
                {
                    CheckBox checkbox = grpZoneAudioInputs.Controls[input - 1] as CheckBox;
                    if (checkbox != null)
                    {
                        checkbox.Checked = true;
                    }
                }
                else
                {
                    CheckBox checkbox = grpZoneAudioInputExpanded.Controls[input - 9] as CheckBox;
                    if (checkbox != null)
                    {
                        checkbox.Checked = true;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the Tag strings of the checked boxes, first inputs 1–8 and then 9–16, and
        /// parses them into ints. For example, checking 2, 5 and 10 stores [2, 5, 10] with the
        /// expanded group enabled, and [2, 5] without it. This save does not check
        /// Settings.Enabled.
        /// </summary>
        private void SaveZoneAudioInputSettings()
        {

            ArrayList inputs = new ArrayList();
            for (int i = 0; i < grpZoneAudioInputs.Controls.Count; i++)
            {
                CheckBox checkbox = grpZoneAudioInputs.Controls[i] as CheckBox;
                if (checkbox.Checked)
                {
                    inputs.Add(checkbox.Tag);
                }
            }

            if (grpZoneAudioInputExpanded.Enabled)
            {
                for (int i = 0; i < grpZoneAudioInputExpanded.Controls.Count; i++)
                {
                    CheckBox checkbox = grpZoneAudioInputExpanded.Controls[i] as CheckBox;
                    if (checkbox.Checked)
                    {
                        inputs.Add(checkbox.Tag);
                    }
                }
            }

            int[] zoneAudioInput = new int[inputs.Count];
            for (int i = 0; i < inputs.Count; i++)
            {
                zoneAudioInput[i] = int.Parse(inputs[i] as string);
            }

            if (m_XIS100 != null && m_XIS100.Settings != null)
                m_XIS100.Settings.ZoneAudioInput = zoneAudioInput;

        }

        #region Event Handling
       
      /// <summary>
      /// All sixteen Click handlers save the full set. CheckBox toggles Checked before raising
      /// Click, so the save sees the new state.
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


        #endregion

        private void chkSourceConnected_CheckedChanged(object sender, EventArgs e)
        {
            if ((m_XIS100 != null) && (m_XIS100.Settings != null) && (m_XIS100.Settings.Enabled))
            {

                m_XIS100.Settings.SourceConnected = chkSourceConnected.Checked;
                // cmbSource is usable only while the source is connected.
                cmbSource.Enabled = chkSourceConnected.Checked;
            }
        }

        private void cmbSource_SelectedIndexChanged(object sender, EventArgs e)
        {
            if ((m_XIS100 != null) && (m_XIS100.Settings != null) && (m_XIS100.Settings.Enabled))
            {
                // Converts the zero-based index back to the one-based source number.
                m_XIS100.Settings.Source = cmbSource.SelectedIndex + 1;
            }
        }

        private void cmbPorts_SelectedIndexChanged(object sender, EventArgs e)
        {
          // SelectedItem is cast to XTGUIPort; an item of any other type stores null.
          if ((m_XIS100 != null) && (m_XIS100.Settings != null) && (m_XIS100.Settings.Enabled))
            m_XIS100.Port = cmbPorts.SelectedItem as GarneTro.OptionsMrc88.XTGUIPort;  
        }

        private void chkEnabled_CheckedChanged(object sender, EventArgs e)
        {
            if ((m_XIS100 != null) && (m_XIS100.Settings != null))
            {
                // Enabled is written even while disabled, unlike the other handlers. The GUI
                // refresh that follows also rebuilds the port list.
                m_XIS100.Settings.Enabled = chkEnabled.Checked;
                UpdateSettingGUI();
            }
        }

        /// <summary>
        /// The callers pass bSysPort and bRouter as opposites, so only one match rule applies. The
        /// router rule needs IsRouterPort, SysPort and RouterPort to all match. The system rule
        /// needs a non-router item with the same SysPort. The first match wins; if nothing matches,
        /// the first item is selected.
        /// </summary>
        private void SetCommunicationPort(bool bSysPort, int sysPort, bool bRouter, int routerPort)
        {

            GarneTro.OptionsMrc88.XTGUIPort selection = null;
            ComboBox.ObjectCollection items = cmbPorts.Items;

            for (int i = 0; i < items.Count; i++)
            {
                GarneTro.OptionsMrc88.XTGUIPort item = items[i] as GarneTro.OptionsMrc88.XTGUIPort;

                if (bRouter)
                {
                    if (item.IsRouterPort &&
                        (item.SysPort == sysPort) &&
                        (item.RouterPort == routerPort))
                    {
                        selection = item;
                        break;
                    }
                }
                else if ((bSysPort) && (!item.IsRouterPort))
                {
                    if (item.SysPort == sysPort)
                    {
                        selection = item;
                        break;
                    }
                }
            }

            if (selection != null)
                cmbPorts.SelectedItem = selection;
            else
            {
                if (cmbPorts.Items.Count > 0)
                    cmbPorts.SelectedIndex = 0;
            }

        }


    }
}
