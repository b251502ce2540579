/*
 * Builds a row of push-style radio buttons, one per zone, and tracks the chosen zone. Setting
 * ZoneCount rebuilds the buttons and then marks the current SelectedZone again; setting
 * SelectedZone only changes which button is checked. Both go through ShowSelectedZone, which keeps
 * m_updating set while it checks buttons, so button_CheckedChanged ignores those changes.
 */
using System;
using System.Windows.Forms;

namespace ZenroRa
{
	/// <summary>
	/// The zone shown before and after the user picks another zone.
	/// </summary>
	public class ZoneChangedEventArgs : EventArgs
	{
		private uint m_previousZone;
		private uint m_newZone;

		public ZoneChangedEventArgs(uint previousZone, uint newZone)
		{
			m_previousZone = previousZone;
			m_newZone = newZone;
		}

		public uint PreviousZone
		{
			get { return m_previousZone; }
		}

		public uint NewZone
		{
			get { return m_newZone; }
		}
	}

	/// <summary>
	/// A strip with one button per zone (numbered from 1). Picking a zone raises
	/// OnSelectedZoneChanged; setting SelectedZone from code raises nothing, so owners can show
	/// the engine's zone without sending it back.
	/// </summary>
	public class XTMrcZones : UserControl
	{
		public delegate void SelectedZoneChanged(object sender, ZoneChangedEventArgs e);
		public event SelectedZoneChanged OnSelectedZoneChanged;

		private const int ButtonWidth = 26;
		private Label lblZone;
		private RadioButton[] m_buttons = new RadioButton[0];
		private int m_selectedZone;
		/// <summary>
		/// True only while ShowSelectedZone changes Checked from code.
		/// </summary>
		private bool m_updating;

		public XTMrcZones()
		{
			this.lblZone = new Label();
			this.lblZone.AutoSize = true;
			this.lblZone.Location = new System.Drawing.Point(3, 7);
			this.lblZone.Text = "Zone:";
			this.Controls.Add(this.lblZone);
			this.Name = "XTMrcZones";
			this.Size = new System.Drawing.Size(236, 27);
		}

		public int ZoneCount
		{
			get { return m_buttons.Length; }
			set
			{
				SuspendLayout();
				foreach (RadioButton button in m_buttons)
				{
					Controls.Remove(button);
					button.Dispose();
				}
				// A negative count gives no buttons.
				m_buttons = new RadioButton[Math.Max(0, value)];
				for (int i = 0; i < m_buttons.Length; i++)
				{
					RadioButton button = new RadioButton();
					button.Appearance = Appearance.Button;
					button.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
					// Example: zone 3 (i = 2) sits at x = 45 + 2 * 26 = 97, to the right of the
					// Zone label, with 2 pixels between buttons.
					button.Location = new System.Drawing.Point(45 + i * ButtonWidth, 2);
					button.Size = new System.Drawing.Size(ButtonWidth - 2, 23);
					button.Text = (i + 1).ToString();
					// Holds the 1-based zone number that button_CheckedChanged reads back.
					button.Tag = i + 1;
					button.TabIndex = i;
					button.CheckedChanged += new EventHandler(this.button_CheckedChanged);
					m_buttons[i] = button;
					Controls.Add(button);
				}
				// A SelectedZone of 0 or above the new count leaves every button unchecked.
				ShowSelectedZone();
				ResumeLayout(false);
			}
		}

		public int SelectedZone
		{
			get { return m_selectedZone; }
			set
			{
				m_selectedZone = value;
				ShowSelectedZone();
			}
		}

		private void ShowSelectedZone()
		{
			m_updating = true;
			for (int i = 0; i < m_buttons.Length; i++)
			{
				m_buttons[i].Checked = (i + 1 == m_selectedZone);
			}
			m_updating = false;
		}

		private void button_CheckedChanged(object sender, EventArgs e)
		{
			RadioButton button = sender as RadioButton;
			// Checking one radio button unchecks its sibling, which also fires this handler. Only
			// the newly checked button is handled.
			if (!m_updating && button != null && button.Checked)
			{
				int previous = m_selectedZone;
				// Set before the event is raised, so handlers that read SelectedZone already see
				// the new zone. Clicking the zone that is already chosen raises nothing.
				m_selectedZone = (int)button.Tag;
				if (previous != m_selectedZone && OnSelectedZoneChanged != null)
				{
					OnSelectedZoneChanged(this, new ZoneChangedEventArgs((uint)previous, (uint)m_selectedZone));
				}
			}
		}
	}
}
