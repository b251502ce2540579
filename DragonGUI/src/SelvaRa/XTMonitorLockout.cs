/*
 * Shows a grid of check boxes, one row per zone and one column per source, and copies it to and
 * from a settings table as one bit mask per zone. Assigning LayoutInfo rebuilds the grid.
 * ReadSettings and SaveSettings then cover only the rows and columns that exist at that time.
 * EnabledZones greys out the rows past it, both when it is set and after each rebuild. The two
 * option boxes last for the control's lifetime, and their visibility tells whether the unit offers
 * them.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace SelvaRa
{
	/// <summary>
	/// The shape of a monitor-lockout grid: how many sources (columns) and zones (rows) the unit
	/// can have, and the extra space between the cells.
	/// </summary>
	public class XTMonitorLockLayoutInfoType
	{
		public int Sources;
		public int Zones;
		public int HorizontalSpacing;
		public int VerticalSpacing;

		public XTMonitorLockLayoutInfoType(int sources, int zones, int horizontalSpacing, int verticalSpacing)
		{
			Sources = sources;
			Zones = zones;
			HorizontalSpacing = horizontalSpacing;
			VerticalSpacing = verticalSpacing;
		}
	}

	/// <summary>
	/// Monitor lockout: for each zone, the sources it may not monitor. The settings table holds, for
	/// each zone number (uint, from 1), a uint whose bit n-1 locks out source n; "WholeHouse" and
	/// "PriorityLockout" (bool) hold the two options the unit may offer besides.
	/// </summary>
	public class XTMonitorLockout : UserControl
	{
		private const int CellSize = 20;
		private const string WholeHouseKey = "WholeHouse";
		private const string PriorityLockoutKey = "PriorityLockout";

		private XTMonitorLockLayoutInfoType m_layout = new XTMonitorLockLayoutInfoType(0, 0, 0, 0);
		private int m_enabledZones;
		/// <summary>
		/// Indexed [zone, source], both from 0. It and the label arrays start empty, so
		/// ReadSettings, SaveSettings and UpdateEnabled do nothing until a layout is assigned.
		/// </summary>
		private CheckBox[,] m_cells = new CheckBox[0, 0];
		private Label[] m_zoneLabels = new Label[0];
		private Label[] m_sourceLabels = new Label[0];
		private CheckBox chkWholeHouse;
		private CheckBox chkPriorityLockout;

		public XTMonitorLockout()
		{
			chkWholeHouse = new CheckBox();
			chkWholeHouse.AutoSize = true;
			chkWholeHouse.Text = "Whole house lockout";
			chkWholeHouse.Visible = false;
			chkPriorityLockout = new CheckBox();
			chkPriorityLockout.AutoSize = true;
			chkPriorityLockout.Text = "Priority lockout";
			chkPriorityLockout.Visible = false;
			Controls.Add(chkWholeHouse);
			Controls.Add(chkPriorityLockout);
			this.Name = "XTMonitorLockout";
			this.AutoScroll = true;
			this.Size = new System.Drawing.Size(400, 300);
		}

		public XTMonitorLockLayoutInfoType LayoutInfo
		{
			get { return m_layout; }
			set
			{
				// A null layout becomes an empty one, which clears the grid. Changing fields of
				// the object the getter returns does not rebuild the grid; only assigning a layout
				// does.
				m_layout = (value != null) ? value : new XTMonitorLockLayoutInfoType(0, 0, 0, 0);
				BuildGrid();
			}
		}

		/// <summary>
		/// How many zones the unit has now; the rows past it cannot be changed.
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

		public bool WholeHouseEnabled
		{
			get { return chkWholeHouse.Visible; }
			set { chkWholeHouse.Visible = value; }
		}

		public bool PriorityLockoutEnabled
		{
			get { return chkPriorityLockout.Visible; }
			set { chkPriorityLockout.Visible = value; }
		}

		/// <summary>
		/// A zone whose entry is missing or is not a uint gets all its boxes cleared, and a null
		/// table clears everything. Example: mask 5 (bits 0 and 2) checks sources 1 and 3. Options
		/// are read even while hidden.
		/// </summary>
		public void ReadSettings(Hashtable settings)
		{
			for (int zone = 0; zone < m_cells.GetLength(0); zone++)
			{
				uint mask = 0;
				// The key must be a boxed uint: a Hashtable treats a boxed int key as different,
				// so an int key for the same zone is not found.
				if (settings != null && settings[(uint)(zone + 1)] is uint)
				{
					mask = (uint)settings[(uint)(zone + 1)];
				}
				for (int source = 0; source < m_cells.GetLength(1); source++)
				{
					m_cells[zone, source].Checked = (mask & (1u << source)) != 0;
				}
			}
			chkWholeHouse.Checked = settings != null && settings[WholeHouseKey] is bool && (bool)settings[WholeHouseKey];
			chkPriorityLockout.Checked = settings != null && settings[PriorityLockoutKey] is bool && (bool)settings[PriorityLockoutKey];
		}

		/// <summary>
		/// Writes a mask for every built row, including rows past EnabledZones; entries for zones
		/// beyond the grid stay as they were.
		/// </summary>
		public void SaveSettings(Hashtable settings)
		{
			if (settings != null)
			{
				for (int zone = 0; zone < m_cells.GetLength(0); zone++)
				{
					uint mask = 0;
					for (int source = 0; source < m_cells.GetLength(1); source++)
					{
						if (m_cells[zone, source].Checked) mask |= 1u << source;
					}
					settings[(uint)(zone + 1)] = mask;
				}
				// A hidden option is not written, so any value the table already holds for it is
				// kept.
				if (WholeHouseEnabled) settings[WholeHouseKey] = chkWholeHouse.Checked;
				if (PriorityLockoutEnabled) settings[PriorityLockoutKey] = chkPriorityLockout.Checked;
			}
		}

		private void BuildGrid()
		{
			SuspendLayout();
			foreach (Control ctl in m_cells) { Controls.Remove(ctl); ctl.Dispose(); }
			foreach (Control ctl in m_zoneLabels) { Controls.Remove(ctl); ctl.Dispose(); }
			foreach (Control ctl in m_sourceLabels) { Controls.Remove(ctl); ctl.Dispose(); }
			int zones = Math.Max(0, m_layout.Zones);
			// At most 32 columns, one per bit of the uint mask. Math.Max stops a negative count
			// from giving an invalid array size.
			int sources = Math.Max(0, Math.Min(32, m_layout.Sources));
			// Example: with HorizontalSpacing 4 a column is 24 wide, so source 3 sits at x = 60 +
			// 2 * 24 = 108. The left margin of 60 leaves room for the zone labels.
			int cellWidth = CellSize + m_layout.HorizontalSpacing;
			int cellHeight = CellSize + m_layout.VerticalSpacing;
			const int left = 60;
			m_cells = new CheckBox[zones, sources];
			m_zoneLabels = new Label[zones];
			m_sourceLabels = new Label[sources];
			for (int source = 0; source < sources; source++)
			{
				Label lbl = new Label();
				lbl.AutoSize = true;
				lbl.Location = new System.Drawing.Point(left + source * cellWidth, 0);
				lbl.Text = "S" + (source + 1);
				m_sourceLabels[source] = lbl;
				Controls.Add(lbl);
			}
			for (int zone = 0; zone < zones; zone++)
			{
				int top = CellSize + zone * cellHeight;
				Label lbl = new Label();
				lbl.AutoSize = true;
				lbl.Location = new System.Drawing.Point(3, top + 3);
				lbl.Text = "Zone " + (zone + 1);
				m_zoneLabels[zone] = lbl;
				Controls.Add(lbl);
				for (int source = 0; source < sources; source++)
				{
					CheckBox chk = new CheckBox();
					chk.Location = new System.Drawing.Point(left + source * cellWidth, top);
					chk.Size = new System.Drawing.Size(CellSize, CellSize);
					m_cells[zone, source] = chk;
					Controls.Add(chk);
				}
			}
			// Example: 8 zones with VerticalSpacing 0 put the option boxes at y = 20 + 160 + 6 =
			// 186 and at 210.
			int bottom = CellSize + zones * cellHeight + 6;
			chkWholeHouse.Location = new System.Drawing.Point(3, bottom);
			chkPriorityLockout.Location = new System.Drawing.Point(3, bottom + 24);
			// Re-applies EnabledZones to the new rows, so EnabledZones may be set before or after
			// LayoutInfo.
			UpdateEnabled();
			ResumeLayout(false);
		}

		private void UpdateEnabled()
		{
			for (int zone = 0; zone < m_cells.GetLength(0); zone++)
			{
				m_zoneLabels[zone].Enabled = zone < m_enabledZones;
				for (int source = 0; source < m_cells.GetLength(1); source++)
				{
					m_cells[zone, source].Enabled = zone < m_enabledZones;
				}
			}
		}
	}
}
