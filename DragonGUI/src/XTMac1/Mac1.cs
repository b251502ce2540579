namespace XTMac1
{
    /// <summary>
    /// The MAC1's control: the URC2's keypad control under the MAC1's name, with the MAC1's options.
    /// </summary>
    public class Mac1 : XTUrc2.Urc2
    {
        protected override string BaseUnitName
        {
            get { return "MAC1"; }
        }

        /// <summary>
        /// Null without an engine, else a new options control on each read.
        /// </summary>
        public override BaseUnit.BaseOptions OptionsCtrl
        {
            get { return TxnEngine == null ? null : new OptionsMac1(m_clientEngine); }
        }
    }
}
