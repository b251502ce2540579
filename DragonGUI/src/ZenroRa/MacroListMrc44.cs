/*
 * Extends the base macro list for Mrc engines: the delay toolbar uses the command delay's range in
 * tenths, and ChangeRouterPort, shared with subclasses, applies a routing choice from a drop-down
 * to the selected macro command. That method writes the choice into the command's router and has
 * the engine update the command's display name. It then copies the new text into the selected list
 * row and hides the context menu.
 */
using System.Windows.Forms;
using telvato;
using telvato.marshal;
using telvato.ManagedEnums;

namespace ZenroRa
{
    public partial class MacroListMrc44 : BaseUnit.BaseMacroList
    {
        private telvato.CDETxnEngineMrc TxnEngineMRC { get { return TxnEngine as telvato.CDETxnEngineMrc; } }

        public MacroListMrc44()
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

        protected override void InitializeToolbar()
        {
            base.InitializeToolbar();

            // The delay range and step are set only when the delay control is visible.
            if (tsDelay.Visible)
            {
                tsDelay.NumericUpDown.Maximum = telvato.marshal.GUICommandDelay.MaxDelayValue;
                tsDelay.NumericUpDown.Minimum = telvato.marshal.GUICommandDelay.MinDelayValue;
                // A decimal of 1 with scale 1 is 0.1, so each arrow click moves the delay by a
                // tenth, matching the one decimal place shown.
                tsDelay.Increment = new decimal(1, 0, 0, false, 1);
                tsDelay.NumericUpDown.Value = telvato.marshal.GUICommandDelay.MinDelayValue;
                tsDelay.DecimalPlaces = 1;
            }
        }

        /// <summary>
        /// primaryPort true stores SystemPort 0, and false stores 1.
        /// </summary>
        protected void ChangeRouterPort(object sender, bool primaryPort)
        {
            ToolStripComboBox tsCombo = sender as ToolStripComboBox;

            if (tsCombo != null)
            {
                BaseUnit.CmdRoutingOutputItems selectedItem;
                selectedItem = (tsCombo.SelectedItem as BaseUnit.CmdRoutingOutputItems);

                GUIMacroCommand macroCommand = GetSelectedCommand();
                if (macroCommand != null)
                {
                    // A selected row is required because its text is overwritten below.
                    if (lvMacro.SelectedItems.Count > 0)
                    {

                        // A command gets its router when it is first routed.
                        macroCommand.Command.Router = macroCommand.Command.Router ?? new telvato.marshal.GUICommandRouter();
                        telvato.marshal.GUICommandRouter router = macroCommand.Command.Router;
                        if (router != null)
                        {
                            router.RoutingType = selectedItem.RoutingOutputType;
                            router.Output = selectedItem.Output;
                            router.SystemPort = (uint)(primaryPort ? 0 : 1);

                            // The engine updates the command's name first, then the row shows
                            // macroCommand.ToString().
                            TxnEngine.UpdateMacroCmdDisplayName(macroCommand);
                            lvMacro.SelectedItems[0].Text = macroCommand.ToString();
                        }
                    }
                }

                // The menu is closed whenever the sender is a combo, even if no command was
                // changed.
                ctxMenuMacro.Hide();
            }
        }

    };
}
