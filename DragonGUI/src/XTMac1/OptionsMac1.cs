/*
 * Options dialog that edits one value, the display group code of zone 1, through a group-code
 * control. The engine constructor fills the control from the stored options. Pressing OK writes
 * the control's value back before the base OK handling runs.
 */
namespace XTMac1
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using SelvaRa;
    using telvato;
    using BaseUnit;

    /// <summary>
    /// Summary description for OptionsMac1.
    /// </summary>
    public partial class OptionsMac1 : BaseOptions
    {
        /// <summary>
        /// Parameterless form for the designer only, so it loads no options.
        /// </summary>
        [System.ComponentModel.DesignOnly(true)]
        public OptionsMac1()
        {
            InitializeComponent();
        }

        public OptionsMac1(CDEGlobalEngine engine) : base(engine)
        {
            InitializeComponent();
            DisplayOptions();
        }

        private void DisplayOptions()
        {
            xtGroupCode.GroupCode = m_options.GetZoneOptions(1).Rc68DisplayGroupCode;
        }

        private void UpdateOptions()
        {
            if (null != m_options)
            {
                m_options.GetZoneOptions(1).Rc68DisplayGroupCode = xtGroupCode.GroupCode;
            }
        }

        protected override void btnOk_Click(object sender, System.EventArgs e)
        {
            UpdateOptions();
            base.btnOk_Click(sender, e);
        }
    }
}
