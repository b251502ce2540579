// Stand-in for the third-party DevComponents DotNetBar tab strip (not served by any registry):
// a row (or, when taller than wide, a column) of owner-drawn tab headers with only the members
// the program uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Shows one header per visible tab. Selecting a tab (by a click or through SelectedTab) shows
    /// its AttachedControl, hides the other tabs' attached controls and raises SelectedTabChanged;
    /// a click also raises the tab's Click. Dragging a header moves the tab when CanReorderTabs is
    /// set. The close button raises TabItemClose and leaves removing the tab to its handler.
    /// </summary>
    public class TabStrip : Control
    {
        public delegate void SelectedTabChangedEventHandler(object sender, TabStripTabChangedEventArgs e);
        public delegate void UserActionEventHandler(object sender, TabStripActionEventArgs e);

        /// <summary>
        /// The tabs of a strip, in header order.
        /// </summary>
        public class TabsCollection : IEnumerable
        {
            private TabStrip m_owner;
            internal List<TabItem> m_items = new List<TabItem>();

            internal TabsCollection(TabStrip owner)
            {
                m_owner = owner;
            }

            public void Add(TabItem tab)
            {
                tab.m_strip = m_owner;
                m_items.Add(tab);
                m_owner.UpdateAttachedControls();
                if (m_owner.SelectedTab == null)
                    m_owner.SelectedTab = tab;
                m_owner.Invalidate();
            }

            /// <summary>
            /// Removing the selected tab selects its neighbour, or nothing when no tab is left.
            /// </summary>
            public void Remove(TabItem tab)
            {
                int index = m_items.IndexOf(tab);
                if (index < 0)
                    return;
                m_items.RemoveAt(index);
                tab.m_strip = null;
                if (tab == m_owner.SelectedTab)
                    m_owner.SelectedTab = m_items.Count == 0 ? null : m_items[Math.Min(index, m_items.Count - 1)];
                m_owner.Invalidate();
            }

            public void Clear()
            {
                foreach (TabItem tab in m_items)
                    tab.m_strip = null;
                m_items.Clear();
                m_owner.SelectedTab = null;
                m_owner.Invalidate();
            }

            public IEnumerator GetEnumerator()
            {
                return m_items.GetEnumerator();
            }
        }

        private TabsCollection m_tabs;
        private TabItem m_selectedTab;
        private TabItem m_dragTab;
        private Font m_selectedTabFont;
        private bool m_autoSelectAttachedControl = true;
        private bool m_closeButtonVisible;

        public event SelectedTabChangedEventHandler SelectedTabChanged;
        public event UserActionEventHandler TabItemClose;

        public TabStrip()
        {
            m_tabs = new TabsCollection(this);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint
                | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
        }

        public TabsCollection Tabs
        {
            get { return m_tabs; }
        }

        /// <summary>
        /// The selected tab, or null. Setting the tab already selected changes nothing and raises
        /// no event; setting it from code does not raise the tab's Click.
        /// </summary>
        public TabItem SelectedTab
        {
            get { return m_selectedTab; }
            set
            {
                if (value == m_selectedTab)
                    return;
                m_selectedTab = value;
                UpdateAttachedControls();
                Invalidate();
                if (SelectedTabChanged != null)
                    SelectedTabChanged(this, new TabStripTabChangedEventArgs(value));
            }
        }

        public bool AutoSelectAttachedControl
        {
            get { return m_autoSelectAttachedControl; }
            set
            {
                m_autoSelectAttachedControl = value;
                UpdateAttachedControls();
            }
        }

        public bool CloseButtonVisible
        {
            get { return m_closeButtonVisible; }
            set
            {
                m_closeButtonVisible = value;
                Invalidate();
            }
        }

        public bool CanReorderTabs { get; set; }

        public Font SelectedTabFont
        {
            get { return m_selectedTabFont ?? Font; }
            set
            {
                m_selectedTabFont = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Only stored here, and painting ignores it, unlike DotNetBar, where the style sets how
        /// the strip and its tabs are drawn.
        /// </summary>
        public eTabStripStyle Style { get; set; }

        /// <summary>
        /// Only stored here, and the strip's shape alone picks row or column, unlike DotNetBar,
        /// where this puts the tabs on the named side.
        /// </summary>
        public eTabStripAlignment TabAlignment { get; set; }

        public eTabLayoutType TabLayoutType { get; set; }

        public bool ThemeAware { get; set; }

        /// <summary>
        /// Shows the selected tab's attached control and hides those of the other tabs (a control
        /// shared with the selected tab stays shown).
        /// </summary>
        internal void UpdateAttachedControls()
        {
            if (!m_autoSelectAttachedControl)
                return;
            Control shown = m_selectedTab == null ? null : m_selectedTab.AttachedControl;
            foreach (TabItem tab in m_tabs.m_items)
            {
                if (tab.AttachedControl != null && tab.AttachedControl != shown)
                    tab.AttachedControl.Visible = false;
            }
            if (shown != null)
                shown.Visible = true;
        }

        private bool Vertical
        {
            get { return Height > Width; }
        }

        private Rectangle CloseButtonBounds
        {
            get
            {
                int side = Math.Min(Width, Height);
                return Vertical ? new Rectangle(0, Height - side, side, side) : new Rectangle(Width - side, 0, side, side);
            }
        }

        private List<KeyValuePair<TabItem, Rectangle>> GetHeaders()
        {
            List<KeyValuePair<TabItem, Rectangle>> headers = new List<KeyValuePair<TabItem, Rectangle>>();
            int pos = 0;
            foreach (TabItem tab in m_tabs.m_items)
            {
                if (!tab.Visible)
                    continue;
                Font font = tab == m_selectedTab ? SelectedTabFont : Font;
                int length = TextRenderer.MeasureText(tab.Text ?? string.Empty, font).Width + 12;
                Rectangle rc = Vertical ? new Rectangle(0, pos, Width, length) : new Rectangle(pos, 0, length, Height);
                headers.Add(new KeyValuePair<TabItem, Rectangle>(tab, rc));
                pos += length;
            }
            return headers;
        }

        private TabItem HitTest(Point pt)
        {
            foreach (KeyValuePair<TabItem, Rectangle> header in GetHeaders())
            {
                if (header.Value.Contains(pt))
                    return header.Key;
            }
            return null;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                if (Vertical)
                    format.FormatFlags = StringFormatFlags.DirectionVertical;
                foreach (KeyValuePair<TabItem, Rectangle> header in GetHeaders())
                {
                    bool selected = header.Key == m_selectedTab;
                    Rectangle rc = header.Value;
                    rc.Width -= 1;
                    rc.Height -= 1;
                    if (selected)
                        e.Graphics.FillRectangle(SystemBrushes.Window, rc);
                    e.Graphics.DrawRectangle(SystemPens.ControlDark, rc);
                    e.Graphics.DrawString(header.Key.Text, selected ? SelectedTabFont : Font, SystemBrushes.ControlText, header.Value, format);
                }
            }
            if (m_closeButtonVisible)
            {
                Rectangle rc = CloseButtonBounds;
                rc.Inflate(-rc.Width / 3, -rc.Height / 3);
                e.Graphics.DrawLine(SystemPens.ControlText, rc.Left, rc.Top, rc.Right, rc.Bottom);
                e.Graphics.DrawLine(SystemPens.ControlText, rc.Left, rc.Bottom, rc.Right, rc.Top);
            }
            base.OnPaint(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left)
                return;
            if (m_closeButtonVisible && CloseButtonBounds.Contains(e.Location))
            {
                if (TabItemClose != null)
                    TabItemClose(this, new TabStripActionEventArgs());
                return;
            }
            TabItem tab = HitTest(e.Location);
            if (tab != null)
            {
                SelectedTab = tab;
                m_dragTab = tab;
                tab.RaiseClick();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (!CanReorderTabs || m_dragTab == null || e.Button != MouseButtons.Left)
                return;
            TabItem target = HitTest(e.Location);
            if (target != null && target != m_dragTab)
            {
                List<TabItem> items = m_tabs.m_items;
                int index = items.IndexOf(target);
                items.Remove(m_dragTab);
                items.Insert(index, m_dragTab);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_dragTab = null;
        }
    }
}
