using telvato.marshal;

namespace WelraVo
{
    /// <summary>
    /// The options page of the MRC88m: the MRC88 page, which adds the HD88 tab for this page (it
    /// knows the page by the name ToString gives).
    /// </summary>
    public class OptionsMrc88m : GarneTro.OptionsMrc88
    {
        public OptionsMrc88m(telvato.CDEGlobalEngine engine) : base(engine)
        {
        }

        public override string ToString()
        {
            return "WelraVo.OptionsMrc88m";
        }

        /// <summary>
        /// An XIS100 device: its settings and the port it is connected to.
        /// </summary>
        public class XTGUIXIS100
        {
            GarneTro.OptionsMrc88.XTGUIPort m_port;
            GUIIPortSettings m_settings;
            public GarneTro.OptionsMrc88.XTGUIPort Port { get { return this.m_port; } set { this.m_port = value; } }

            public GUIIPortSettings Settings { get { return this.m_settings; } set { this.m_settings = value; } }
            public XTGUIXIS100(GUIIPortSettings settings, GarneTro.OptionsMrc88.XTGUIPort port)
            {
                this.m_port = port;
                this.m_settings = settings;
            }
        }
    }
}
