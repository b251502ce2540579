/*
 * Adds a Router Port submenu with a drop-down list to the inherited macro context menu when the
 * control loads. The submenu is shown only for output-routing commands on an SP4 engine with the
 * RS232 router enabled. Picking an entry passes the combo to the inherited ChangeRouterPort as the
 * primary port.
 */
using System;
using System.Windows.Forms;
using telvato;

namespace TalnoNix
{
    public partial class MacroListSP4 : ZenroRa.MacroListMrc44
    {
        /// <summary>
        /// Null when the engine is not a CDETxnEngineSP4, which UpdateMacroMenu checks before
        /// reading IsRS232RouterEnabled.
        /// </summary>
        protected telvato.CDETxnEngineSP4 TxnEngineSP4 { get { return TxnEngine as telvato.CDETxnEngineSP4; } }

        public MacroListSP4()
        {
            InitializeComponent();
        }

        ///<summary>
        /// Cleanup resources occupied by this class

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
  
        private void tsRouterPortCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A choice here always means the primary port, so the router's SystemPort becomes 0.
            ChangeRouterPort(sender, true);
        }

        protected override void UpdateMacroMenu()
        {
            telvato.marshal.GUIMacroCommand macroCommand = GetSelectedCommand();
            // With no selected command, or one without a Command, the type keeps the enum's
            // default value.
            telvato.ManagedEnums.CommandDataType cmdType = new telvato.ManagedEnums.CommandDataType();
            if (macroCommand != null && macroCommand.Command != null)
                cmdType = macroCommand.Command.Type;

            // All three conditions must hold; otherwise the submenu and its combo are disabled and
            // the combo is hidden.
            if (cmdType == telvato.ManagedEnums.CommandDataType.GUICmdTypeOutputRoutingHDC && TxnEngineSP4 != null && TxnEngineSP4.IsRS232RouterEnabled)
            {
                tsRouterPort.Enabled = true;
                tsRouterPortCombo.Visible = true;
                tsRouterPortCombo.Enabled = true;
            }
            else
            {
                tsRouterPort.Enabled = false;
                tsRouterPortCombo.Visible = false;
                tsRouterPortCombo.Enabled = false;
            }

            base.UpdateMacroMenu();
        }

        private void MacroListSP4_Load(object sender, EventArgs e)
        {
           
            ctxMenuMacro.Items.AddRange(new ToolStripItem[] {
            this.tsRouterPort});

            this.InitializeRS232Output(this.tsRouterPortCombo, null);
        }
    };
}
