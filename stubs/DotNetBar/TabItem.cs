// Stand-in for the third-party DevComponents DotNetBar tab strip (not served by any registry):
// one tab of a TabStrip, with only the members the program uses.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// A tab of a <see cref="TabStrip"/>. While the tab is selected, the strip shows its
    /// AttachedControl; Click is raised when the user clicks the tab.
    /// </summary>
    public class TabItem : Component
    {
        private Control m_attachedControl;
        private string m_text = string.Empty;
        private bool m_visible = true;
        internal TabStrip m_strip;

        public event EventHandler Click;

        public TabItem()
        {
        }

        public TabItem(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        public string Name { get; set; }

        public object Tag { get; set; }

        public Control AttachedControl
        {
            get { return m_attachedControl; }
            set
            {
                m_attachedControl = value;
                if (m_strip != null)
                    m_strip.UpdateAttachedControls();
            }
        }

        public string Text
        {
            get { return m_text; }
            set
            {
                m_text = value;
                if (m_strip != null)
                    m_strip.Invalidate();
            }
        }

        /// <summary>
        /// A tab that is not visible has no header in the strip.
        /// </summary>
        public bool Visible
        {
            get { return m_visible; }
            set
            {
                m_visible = value;
                if (m_strip != null)
                    m_strip.Invalidate();
            }
        }

        internal void RaiseClick()
        {
            if (Click != null)
                Click(this, EventArgs.Empty);
        }
    }
}
