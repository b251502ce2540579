/*
 * A base-unit control for the "URC2" unit that supplies its own context menu of macro actions and
 * passes each action to the base class or the transaction engine. Load locks the canvas.
 * UpdateGTLMenu enables Punch, Paste and Delete Bank from the current GTL and the selected item
 * before the menu is used.
 */
using System;
using System.Windows.Forms;

using telvato.marshal;
using telvato.ManagedEnums;
using telvato;

namespace XTUrc2
{
    public partial class Urc2 : BaseUnit.BaseUnitCtrl
    {
        public Urc2()
        {
            InitializeComponent();
        }

        #region properties
        public override ContextMenuStrip GTLContextMenu
        {
            get { return ctxMnuGTL; }
        }

        protected override string BaseUnitName
        {
            get { return "URC2"; }
        }

        /// <summary>
        /// A new options control is built on each get; with no engine the getter returns null.
        /// </summary>
        public override BaseUnit.BaseOptions OptionsCtrl
        {
            get
            {
                if (TxnEngine == null)
                    return null;

                return new OptionsUrc2(m_clientEngine);
            }
        }
       #endregion /properties
       # region event handlers
        private void Urc2_Load(object sender, EventArgs e)
        {
            LockCanvas = true;
        }
        #endregion

        #region npu context menu handlers
        private void mnuGTLCopy_Click(object sender, EventArgs e)
        {
            CopyMacro(TxnEngine, SelectedItem);
        }

        private void mnuGTLDeleteKey_Click(object sender, EventArgs e)
        {
            Delete();
        }


        /// <summary>
        /// After the delete the macro display and symbols for the current tier are redrawn so the
        /// canvas drops the removed macros; this refresh runs whether or not an engine is set.
        /// </summary>
        private void mnuGTLDeleteBank_Click(object sender, EventArgs e)
        {
            if (TxnEngine != null)
                TxnEngine.DeleteBank();
            UpdateMacroDisplay(TxnEngine);

            UpdateMacroSymbols(Tier, true);
        }

        private void mnuGTLDeleteAll_Click(object sender, EventArgs e)
        {
            if (TxnEngine != null)
                TxnEngine.DeleteAll();
            UpdateMacroDisplay(TxnEngine);

            UpdateMacroSymbols(Tier, true);
        }

        private void mnuGTLPaste_Click(object sender, EventArgs e)
        {
            PasteMacro(TxnEngine, SelectedItem);
        }

        private void mnuGTLPunch_Click(object sender, EventArgs e)
        {
            Punch();
        }
        #endregion

        #region overrides
        /// <summary>
        /// Reads TxnEngine.CurrentGTL with no null check, so this must only run with an engine set.
        /// For a source GTL Delete Bank is enabled and Punch disabled; otherwise the reverse. Paste
        /// follows the engine's answer for the selected item and tier.
        /// </summary>
        protected override void UpdateGTLMenu()
        {
            GUIGTL gtl = TxnEngine.CurrentGTL;

            mnuGTLPunch.Enabled = !gtl.IsSource;
            mnuGTLPaste.Enabled = TxnEngine.CanPasteMacro(SelectedItem, Tier);

            mnuGTLDeleteBank.Enabled = gtl.IsSource;
        }
        #endregion
    }
}
