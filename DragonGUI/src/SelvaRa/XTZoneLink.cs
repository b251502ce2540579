using System;
using System.Collections;
using System.Windows.Forms;

namespace SelvaRa
{
	/// <summary>
	/// Zone linking: each zone joins a link group (or none), and the zones of one group follow each
	/// other. The options table holds, for each zone number (uint, from 1), its group (uint, 0 =
	/// not linked). Zones past EnabledZones are shown but cannot be changed.
	/// </summary>
	public class XTZoneLink : UserControl
	{
		private const int RowHeight = 26;
		private uint m_zoneCount;
		private int m_enabledZones;
		private Label[] m_labels = new Label[0];
		private ComboBox[] m_groups = new ComboBox[0];

		public XTZoneLink()
		{
			this.Name = "XTZoneLink";
			this.AutoScroll = true;
			this.Size = new System.Drawing.Size(335, 316);
		}

		/// <summary>
		/// How many zones the unit can have; each gets a row.
		/// </summary>
		public uint ZoneCount
		{
			get { return m_zoneCount; }
			set
			{
				m_zoneCount = value;
				BuildRows();
			}
		}

		/// <summary>
		/// How many zones the unit has now (fewer when it is not expanded).
		/// </summary>
		public int EnabledZones
		{
			get { return m_enabledZones; }
			set
			{
				m_enabledZones = value;
				UpdateEnabled();
			}
		}

		public void ReadOptions(Hashtable options)
		{
			for (uint zone = 1; zone <= m_groups.Length; zone++)
			{
				uint group = 0;
				if (options != null && options[zone] is uint)
				{
					group = (uint)options[zone];
				}
				ComboBox cmb = m_groups[zone - 1];
				cmb.SelectedIndex = (group < cmb.Items.Count) ? (int)group : 0;
			}
		}

		public void SaveOptions(Hashtable options)
		{
			if (options != null)
			{
				for (uint zone = 1; zone <= m_groups.Length; zone++)
				{
					options[zone] = (uint)Math.Max(0, m_groups[zone - 1].SelectedIndex);
				}
			}
		}

		private void BuildRows()
		{
			SuspendLayout();
			foreach (Control ctl in m_labels) { Controls.Remove(ctl); ctl.Dispose(); }
			foreach (Control ctl in m_groups) { Controls.Remove(ctl); ctl.Dispose(); }
			m_labels = new Label[m_zoneCount];
			m_groups = new ComboBox[m_zoneCount];
			for (int i = 0; i < m_zoneCount; i++)
			{
				Label lbl = new Label();
				lbl.AutoSize = true;
				lbl.Location = new System.Drawing.Point(3, i * RowHeight + 6);
				lbl.Text = "Zone " + (i + 1) + ":";
				ComboBox cmb = new ComboBox();
				cmb.DropDownStyle = ComboBoxStyle.DropDownList;
				cmb.Location = new System.Drawing.Point(70, i * RowHeight + 2);
				cmb.Size = new System.Drawing.Size(120, 21);
				cmb.TabIndex = i;
				cmb.Items.Add("Not linked");
				// As many groups as half the zones: a group links at least two zones.
				for (int group = 1; group <= Math.Max(1, (int)m_zoneCount / 2); group++)
				{
					cmb.Items.Add("Link group " + group);
				}
				cmb.SelectedIndex = 0;
				m_labels[i] = lbl;
				m_groups[i] = cmb;
				Controls.Add(lbl);
				Controls.Add(cmb);
			}
			UpdateEnabled();
			ResumeLayout(false);
		}

		private void UpdateEnabled()
		{
			for (int i = 0; i < m_groups.Length; i++)
			{
				m_labels[i].Enabled = i < m_enabledZones;
				m_groups[i].Enabled = i < m_enabledZones;
			}
		}
	}
}
