using System.Drawing;
using System.Windows.Forms;
using telvato.BaseOptions;
using telvato.ManagedEnums;
using telvato.marshal;

namespace WelraVo
{
    /// <summary>
    /// The options page of the MRC88m: the MRC88 page, which adds the HD88 tab for this page (it
    /// knows the page by the name ToString gives), with an XIS100 tab among the source components.
    /// </summary>
    public class OptionsMrc88m : GarneTro.OptionsMrc88
    {
        private TabPage tpXIS100 = new TabPage("XIS100");
        private XTXIS100OptionsMrc88m xtXIS100Settings = new XTXIS100OptionsMrc88m();

        public OptionsMrc88m(telvato.CDEGlobalEngine engine) : base(engine)
        {
            this.xtXIS100Settings.Location = new Point(97, 88);
            this.tpXIS100.UseVisualStyleBackColor = true;
            this.tpXIS100.Controls.Add(this.xtXIS100Settings);
            this.tabControl2.Controls.Add(this.tpXIS100);
        }

        /// <summary>The MRC88 options, then the XIS100's settings and the port its driver has.</summary>
        protected override void ReadOptions()
        {
            base.ReadOptions();
            GarneTro.OptionsMrc88.XTGUIPort port = null;
            bool bSystemPort = false, bRouterPort = false;
            int systemPort = 0, routerPort = 0;
            if (m_rs232Options.GetDriverPort(ref bSystemPort, ref systemPort, ref bRouterPort, ref routerPort, DriverType.DRV_XIS100, 0))
                port = new GarneTro.OptionsMrc88.XTGUIPort(ExpandedSystem, systemPort, bRouterPort, routerPort);
            // The port list goes first: the panel fills its list from it when it is given the device.
            this.xtXIS100Settings.ExpandedSystem = ExpandedSystem;
            this.xtXIS100Settings.AvailablePorts = GetAvailablePorts(DriverType.DRV_XIS100, 0);
            this.xtXIS100Settings.XIS100 = new XTGUIXIS100(((GUIOptionsMrc88m)m_optionsMrc88).XIS100Settings, port);
        }

        /// <summary>The MRC88 source components, then the XIS100's driver, on the chosen port while it is enabled.</summary>
        protected override bool SaveSourceComponentOptions()
        {
            bool bSuccess = base.SaveSourceComponentOptions();
            XTGUIXIS100 xis100 = this.xtXIS100Settings.XIS100;
            if (xis100 != null && xis100.Settings.Enabled && xis100.Port != null)
                m_optionsMrc88.EnableDriver(DriverType.DRV_XIS100, !xis100.Port.IsRouterPort, xis100.Port.SysPort, xis100.Port.IsRouterPort, xis100.Port.RouterPort, 0);
            else
                m_optionsMrc88.DisableDriver(DriverType.DRV_XIS100, 0);
            return bSuccess;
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
