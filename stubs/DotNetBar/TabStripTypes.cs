// Stand-in for the third-party DevComponents DotNetBar tab strip (not served by any registry):
// the event arguments and enums of TabStrip, with only the members the program uses.
using System;

namespace DevComponents.DotNetBar
{
    /// <summary>
    /// Arguments of TabStrip.SelectedTabChanged: the tab now selected, or null.
    /// </summary>
    public class TabStripTabChangedEventArgs : EventArgs
    {
        private TabItem m_newTab;

        public TabStripTabChangedEventArgs(TabItem newTab)
        {
            m_newTab = newTab;
        }

        public TabItem NewTab
        {
            get { return m_newTab; }
        }
    }

    /// <summary>
    /// Arguments of TabStrip.TabItemClose, raised by the strip's close button.
    /// </summary>
    public class TabStripActionEventArgs : EventArgs
    {
    }

    /// <summary>Look of the strip; kept, not drawn.</summary>
    public enum eTabStripStyle
    {
        Office2007Document,
        SimulatedTheme
    }

    /// <summary>Side the tabs face; kept, not drawn. The strip's shape decides row or column.</summary>
    public enum eTabStripAlignment
    {
        Top,
        Bottom,
        Left,
        Right
    }

    /// <summary>How tabs are laid out; the stand-in always puts them in one line.</summary>
    public enum eTabLayoutType
    {
        SingleLinePhysical
    }
}
