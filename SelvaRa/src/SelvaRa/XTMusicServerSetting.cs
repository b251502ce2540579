/*
 * A user control for choosing whether an output connects to a source input, a zone audio input, or
 * both, and which numbered input. Each check box enables or disables its own combo box. The count
 * properties refill the combos with 1-based labels. UpdateGUI pushes saved settings into the
 * controls, and the Connect, Source and ZoneAudioInput properties read them back as 1-based
 * numbers.
 */
using System;
using System.Windows.Forms;

namespace SelvaRa
{
    public partial class XTMusicServerSetting : UserControl
    {
        /// <summary>
        /// The constructor does not populate the combos, so they stay empty until a count is set or
        /// a Populate method is called.
        /// </summary>
        private int m_sourceInputCount = 8;
        private int m_zoneAudioInputCount = 8;

        public XTMusicServerSetting()
        {
                    InitializeComponent();
        }

        public String Title
        {
            get
            {
                return grpXMSOutput.Text;
            }
            set
            {
                grpXMSOutput.Text = value;
            }
        }

        public int SourceInputCount
        {
            get
            {
                return m_sourceInputCount;
            }
            set
            {
                // Setting the count rebuilds the list right away, so any earlier selection is lost
                // and reset to the first entry.
                m_sourceInputCount = value;
                PopulateSourceInputs();
            }
        }

        public int ZoneAudioInputCount
        {
            get
            {
                return m_zoneAudioInputCount;
            }
            set
            {
                m_zoneAudioInputCount = value;
                PopulateZoneAudioInputs();

            }
        }

        public void PopulateSourceInputs()
        {
            cmbXMSOutputSource.Items.Clear();
            // Labels are numbered from 1, so a count of 3 gives "Source 1" to "Source 3"; a count
            // of zero or less leaves the list empty with nothing selected.
            for( int index = 1; index <= SourceInputCount; index ++ )
            {
                cmbXMSOutputSource.Items.Add("Source " + index.ToString() );
            }

            if (cmbXMSOutputSource.Items.Count > 0)
            {
                cmbXMSOutputSource.SelectedIndex = 0;
            }
        }

        private void chkXMSOutputSource_CheckedChanged(object sender, EventArgs e)
        {
            // The designer starts the combo disabled, so it becomes usable only while its box is
            // checked.
            cmbXMSOutputSource.Enabled = chkXMSOutputSource.Checked;
        }

        public void PopulateZoneAudioInputs()
        {
            cmbXMSOutputZoneAudio.Items.Clear();
            for (int index = 1; index <= ZoneAudioInputCount; index++)
            {
                cmbXMSOutputZoneAudio.Items.Add("Zone Audio Input " + index.ToString());
            }
            if (cmbXMSOutputZoneAudio.Items.Count > 0)
            {
                cmbXMSOutputZoneAudio.SelectedIndex = 0;
            }
        }

        private void chkXMSOutputZoneAudioInput_CheckedChanged(object sender, EventArgs e)
        {
            cmbXMSOutputZoneAudio.Enabled = chkXMSOutputZoneAudioInput.Checked;
        }

        public bool ConnectSource
        {
            get
            {
                return chkXMSOutputSource.Checked;
            }
        }

        public bool ConnectZoneAudio
        {
            get
            {
                return chkXMSOutputZoneAudioInput.Checked;
            }
        }
        public UInt32 Source
        {
            get
            {
                // This turns the zero-based index back into a 1-based number; with nothing
                // selected, SelectedIndex is -1 and the result is 0.
                return (UInt32)(cmbXMSOutputSource.SelectedIndex + 1);
            }
        }

        public UInt32 ZoneAudioInput
        {
            get
            {
                return (UInt32)(cmbXMSOutputZoneAudio.SelectedIndex + 1);
            }
        }

        public void UpdateGUI(bool bConnectSource, UInt32 source, bool bConnectZoneAudio, UInt32 zoneAudioInput)
        {
            // Setting Checked raises CheckedChanged, which enables or disables the combo to match.
            // When the flag is false, the current selection is kept.
            chkXMSOutputSource.Checked = bConnectSource;
            if (bConnectSource)
            {
                // A number within the item count selects index number minus one, so source 3 with
                // 8 items selects index 2. Larger numbers fall back to the first item.
                if (cmbXMSOutputSource.Items.Count >= source)
                {
                    cmbXMSOutputSource.SelectedIndex = ((int)source - 1);
                }
                else
                {
                    cmbXMSOutputSource.SelectedIndex = 0;
                }
            }

            chkXMSOutputZoneAudioInput.Checked = bConnectZoneAudio;
            if (bConnectZoneAudio)
            {
                // The zone audio input follows the same rule as the source: a number within the
                // item count selects number minus one, otherwise the first item.
                if (cmbXMSOutputZoneAudio.Items.Count >= zoneAudioInput)
                {
                    cmbXMSOutputZoneAudio.SelectedIndex = ((int)zoneAudioInput - 1);
                }
                else
                {
                    cmbXMSOutputZoneAudio.SelectedIndex = 0;
                }
            }
        }
    }
}
