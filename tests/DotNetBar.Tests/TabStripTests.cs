using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using Xunit;

public class TabStripTests
{
    [Fact]
    public void SelectingATabShowsItsControlAndRaisesTheEvent()
    {
        Panel first = new Panel(), second = new Panel();
        TabItem tabFirst = new TabItem { AttachedControl = first };
        TabItem tabSecond = new TabItem { AttachedControl = second };
        TabStrip strip = new TabStrip { AutoSelectAttachedControl = true };
        List<TabItem> raised = new List<TabItem>();
        strip.SelectedTabChanged += (s, e) => raised.Add(e.NewTab);
        strip.Tabs.Add(tabFirst);
        strip.Tabs.Add(tabSecond);

        strip.SelectedTab = tabSecond;
        strip.SelectedTab = tabSecond;
        Assert.True(second.Visible);
        Assert.False(first.Visible);

        strip.Tabs.Remove(tabSecond);
        Assert.Same(tabFirst, strip.SelectedTab);
        Assert.True(first.Visible);
        Assert.Equal(new[] { tabFirst, tabSecond, tabFirst }, raised);
    }
}
