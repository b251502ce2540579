/*
 * A WinForms user control that keeps option states per zone in a dictionary and shows one zone at
 * a time in a zone name text box and a group code control. When the zone selector raises its
 * change event, the handler writes the controls back into the previous zone's state and then loads
 * the new zone's state into the controls. Callers fill the store with AddZones and prune it with
 * RemoveZones or ClearZones, and these update the selector's count. Derived controls override
 * DisplayZone and SaveZoneState to carry more fields, calling the base versions first.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelvaRa;

namespace ZenroRa
{
    /// <summary>
    /// Keeps one state object per zone, keyed by zone number, and keeps the zone selector's count
    /// equal to the number of stored states.
    /// </summary>
    public class XTZoneOptionsMrc : UserControl
    {
        private IContainer components;

        /// <summary>
        /// The zone selector: its ZoneCount mirrors the number of stored states, and its
        /// SelectedZone is the zone the controls show. Its change event is wired to the handler in
        /// InitializeComponent.
        /// </summary>
        protected XTMrcZones xtMrcZones;
        protected XTGroupCode xtGroupCode;

        protected Panel pnlGrouping;
        protected Label lblZoneName;
        protected TextBox txtZoneName;

        /// <summary>
        /// Keyed by each state's ZoneNumber. The values are the caller's own objects, so
        /// SaveZoneState edits them in place and the caller sees the edits without any copy back.
        /// </summary>
        protected Dictionary<uint, ZoneOptionsStateMrc> m_zoneOptionsStateList = new Dictionary<uint,ZoneOptionsStateMrc>();

        public XTZoneOptionsMrc()
        {
            InitializeComponent();
        }

        public void ClearZones()
        {
            m_zoneOptionsStateList.Clear();
            // After clearing, the selector's count becomes 0.
            xtMrcZones.ZoneCount = m_zoneOptionsStateList.Count;
        }

        public void AddZones(List<ZoneOptionsStateMrc> zones)
        {
            if (zones != null)
            {
                foreach (ZoneOptionsStateMrc state in zones)
                {
                    // Adding a zone number that is already stored replaces its old state instead
                    // of making Dictionary.Add throw.
                    if (m_zoneOptionsStateList.ContainsKey(state.ZoneNumber))
                        m_zoneOptionsStateList.Remove(state.ZoneNumber);

                    // Adding zones 1 and 2, then zone 2 again, leaves two entries, and the second
                    // zone 2 object is the one kept.
                    m_zoneOptionsStateList.Add(state.ZoneNumber, state);
                }

                // A null list changes nothing, not even the selector's count.
                xtMrcZones.ZoneCount = m_zoneOptionsStateList.Count;
            }
        }

        /// <summary>
        /// Zone numbers that have no stored state are skipped without error.
        /// </summary>
        public void RemoveZones(uint[] zones)
        {
            if (zones != null && zones.Length > 0)
            {
                for (int i = 0; i < zones.Length; i++)
                {
                    uint zone = zones[i];
                    if (m_zoneOptionsStateList.ContainsKey(zone))
                        m_zoneOptionsStateList.Remove(zone);
                }
            }

            // The count is refreshed even when nothing was removed.
            xtMrcZones.ZoneCount = m_zoneOptionsStateList.Count;
        }

        /// <summary>
        /// Reads the count from the selector rather than from the dictionary. The add, remove and
        /// clear methods keep the two equal after each change they make.
        /// </summary>
        public uint ZoneCount
        {
            get
            {
                return (uint)xtMrcZones.ZoneCount;
            }
        }

        /// <summary>
        /// Returns null for a zone number that has no stored state.
        /// </summary>
        public ZoneOptionsStateMrc GetZoneState(uint zone)
        {
            ZoneOptionsStateMrc state = null;

            if (!m_zoneOptionsStateList.TryGetValue(zone, out state))
                state = null;

            return state;
        }

        public uint CurrentGroupCode
        {
            get
            {
                return xtGroupCode.GroupCode;
            }
            set
            {
                xtGroupCode.GroupCode = value;
            }
        }

        public string CurrentZoneName
        {
            get
            {
                return txtZoneName.Text;
            }
            set
            {
                txtZoneName.Text = value;
            }
        }

        /// <summary>
        /// Saving must come first: it reads the controls before DisplayZone overwrites them, or the
        /// previous zone's edits would be lost.
        /// </summary>
        private void xtMrcZones_SelectedZoneChanged(object sender, ZoneChangedEventArgs e)
        {
            SaveZoneState(e.PreviousZone);
            DisplayZone(e.NewZone);
        }

        /// <summary>
        /// For an unknown zone nothing changes, and the controls keep the last zone's values.
        /// </summary>
        public virtual void DisplayZone(uint zone)
        {
            ZoneOptionsStateMrc state = GetZoneState(zone);

            if (state != null)
            {
                CurrentZoneName = state.ZoneName;
                CurrentGroupCode = state.RC68GroupCode;

                // Moves the selector to the zone shown, so a caller that uses DisplayZone directly
                // also updates the selector.
                xtMrcZones.SelectedZone = (int)zone;
            }
        }

        public uint CurrentZone
        {
            get
            {
                // The selector starts at zone 1, as set in InitializeComponent, before any zones
                // are added.
                return (uint)xtMrcZones.SelectedZone;
            }
        }

        /// <summary>
        /// For an unknown zone the edits in the controls are dropped.
        /// </summary>
        public virtual void SaveZoneState(uint zone)
        {
            ZoneOptionsStateMrc state = GetZoneState(zone);

            if (state != null)
            {
                state.ZoneName = CurrentZoneName;
                state.RC68GroupCode = CurrentGroupCode;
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlGrouping = new System.Windows.Forms.Panel();
            this.txtZoneName = new System.Windows.Forms.TextBox();
            this.lblZoneName = new System.Windows.Forms.Label();
            this.xtGroupCode = new SelvaRa.XTGroupCode();
            this.xtMrcZones = new ZenroRa.XTMrcZones();
            this.pnlGrouping.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlGrouping
            // 
            this.pnlGrouping.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlGrouping.Controls.Add(this.lblZoneName);
            this.pnlGrouping.Controls.Add(this.txtZoneName);
            this.pnlGrouping.Controls.Add(this.xtGroupCode);
            this.pnlGrouping.Location = new System.Drawing.Point(3, 33);
            this.pnlGrouping.Name = "pnlGrouping";
            this.pnlGrouping.Size = new System.Drawing.Size(230, 111);
            this.pnlGrouping.TabIndex = 27;
            // 
            // txtZoneName
            // 
            this.txtZoneName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.txtZoneName.Location = new System.Drawing.Point(91, 8);
            this.txtZoneName.Name = "txtZoneName";
            this.txtZoneName.Size = new System.Drawing.Size(131, 20);
            this.txtZoneName.TabIndex = 0;
            this.txtZoneName.Text = "Zone";
            // 
            // lblZoneName
            // 
            this.lblZoneName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblZoneName.AutoSize = true;
            this.lblZoneName.Location = new System.Drawing.Point(19, 11);
            this.lblZoneName.Name = "lblZoneName";
            this.lblZoneName.Size = new System.Drawing.Size(66, 13);
            this.lblZoneName.TabIndex = 1;
            this.lblZoneName.Text = "Zone Name:";
            this.lblZoneName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // xtGroupCode
            // 
            this.xtGroupCode.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.xtGroupCode.Caption = "Group Code";
            this.xtGroupCode.GroupCode = ((uint)(0));
            this.xtGroupCode.Location = new System.Drawing.Point(10, 32);
            this.xtGroupCode.Name = "xtGroupCode";
            this.xtGroupCode.Size = new System.Drawing.Size(212, 71);
            this.xtGroupCode.TabIndex = 25;
            // 
            // xtMrcZones
            // 
            this.xtMrcZones.Dock = System.Windows.Forms.DockStyle.Top;
            this.xtMrcZones.Location = new System.Drawing.Point(0, 0);
            this.xtMrcZones.Name = "xtMrcZones";
            this.xtMrcZones.SelectedZone = 1;
            this.xtMrcZones.Size = new System.Drawing.Size(236, 27);
            this.xtMrcZones.TabIndex = 24;
            this.xtMrcZones.ZoneCount = 0;
            this.xtMrcZones.OnSelectedZoneChanged += new XTMrcZones.SelectedZoneChanged(this.xtMrcZones_SelectedZoneChanged);
            // 
            // XTZoneOptionsMrc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlGrouping);
            this.Controls.Add(this.xtMrcZones);
            this.Name = "XTZoneOptionsMrc";
            this.Size = new System.Drawing.Size(236, 153);
            this.pnlGrouping.ResumeLayout(false);
            this.pnlGrouping.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
