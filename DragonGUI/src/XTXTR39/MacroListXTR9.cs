namespace XTXTR39
{
    /// <summary>
    /// The XTR39's macro list: the SP4 list it is built on, which shows the router port item only
    /// while the unit's RS232 router is enabled.
    /// </summary>
    public class MacroListXTR9 : TalnoNix.MacroListSP4
    {
    }
}
