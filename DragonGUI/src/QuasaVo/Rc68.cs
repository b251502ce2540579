using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GUICommon;
using telvato.marshal;
using MinoVel;
using telvato.ManagedEnums;

namespace QuasaVo
{
    /// <summary>
    /// Name:   Rc68
    /// Desc:   This class represents the RC68 keypad.
    /// </summary>
    public class Rc68 : BaseUnit.BaseUnitCtrl
    {
        #region Private Data Members

        //  Support class for global menu.
        private ContextMenuStrip ctxMnuGTL;
        private IContainer components;
        private SortedDictionary<UInt32, GUIBase> m_rc68List;

        #endregion

        #region Event Implementation

        /// <summary>
        /// Event that is raised when a GTL item is clicked.
        /// </summary>
        public event ItemsClickDelegate ItemsClickEvent;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets/sets the current RC68 list.
        /// </summary>
        public SortedDictionary<UInt32, GUIBase> RC68List
        {
            get { return m_rc68List; }
            set { m_rc68List = value; }
        }

        #endregion

        #region Protected Properties

        protected override string BaseUnitName
        {
	        get { return "RC68"; }
        }

        //  The transaction engine.
        protected telvato.CBaseTxnEngine m_txnEngine;

        protected override telvato.CBaseTxnEngine TxnEngine
        {
            get { return m_txnEngine; }
        }

        protected telvato.CDETxnEngineRc68Remote TxnEngineRC68Remote
        {
            // Null whenever the engine is unset or is some other engine type, which is why every
            // use of it is guarded.
            get { return m_txnEngine as telvato.CDETxnEngineRc68Remote; }
        }

        #endregion

        /// <summary>
        /// Gets/sets the current overlay.
        /// </summary>
        public string Overlay
        {
            // Empty string rather than null when the engine is missing or is not the RC68 remote
            // engine, so callers can compare or display the result without a null check.
            get { return TxnEngineRC68Remote != null ? TxnEngineRC68Remote.CurrentOverlay : string.Empty; }
            set
            {
                if (TxnEngineRC68Remote != null)
                    TxnEngineRC68Remote.CurrentOverlay = value;
            }
        }

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public Rc68() { InitializeComponent(); }

        #endregion

        #region Public Methods

        /// <summary>
        /// As the control of an RC68 project it works on the open project's engine, and takes the
        /// unit's name as its title, since the RC68 engine raises no project name. RC68Trigger and
        /// Rc68Tool set their own engines.
        /// </summary>
        public override void Initialize()
        {
            if (ClientEngine != null)
                m_txnEngine = ClientEngine.TxnEngine;
            base.Initialize();
            Text = BaseUnitName;
        }

        /// <summary>
        /// Gets/sets the GTL context menu.
        /// </summary>
        public override ContextMenuStrip GTLContextMenu
        {
            get { return ctxMnuGTL; }
            set { ctxMnuGTL = value; }
        }

        /// <summary>
        /// Clears the current selection.
        /// </summary>
        public void ClearCurrentSelection()
        {
            if (TxnEngineRC68Remote != null)
                TxnEngineRC68Remote.ClearCurrentSelection();
        }

        #endregion

        #region Protected Methods

        protected override void InitializeTxnEngine()
        {
            base.InitializeTxnEngine();

            // Runs after the base setup so the keypad type is applied to the engine the base has
            // just initialised; it is skipped when the engine is not the RC68 remote engine.
            if (TxnEngineRC68Remote != null)
            {
                TxnEngineRC68Remote.CurrentRc68Type = Rc68KeypadType.Rc68Keypad;
                RC68List = TxnEngineRC68Remote.RC68Objects;
            }
        }

        //  Selects a graphic node and raises corresponding events.
        public override void SelectGTL(GUIGTL parentItem, GUIGTL item, System.Windows.Forms.MouseEventArgs mouseArgs, bool bSelectMultiple, bool bNavigate)
        {
            // The base selection runs first, so listeners receiving the click event already see
            // the canvas selection updated.
            base.SelectGTL(parentItem, item, mouseArgs, bSelectMultiple, bNavigate);

            // Only nodes whose key is in the RC68 list raise the event; clicks on other graphics
            // just select.
            if ((item != null) && (RC68List != null) && RC68List.ContainsKey(item.Key))
            {
                // The cast may yield null if the entry is not a GUIRC68, and RaiseItemsClickEvent
                // then does nothing.
                GUIRC68 rc68 = RC68List[item.Key] as GUIRC68;
                RaiseItemsClickEvent(rc68, mouseArgs);
            }
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();

                // The list is cleared as well as dropped, so any other holder of the same
                // dictionary sees it empty after disposal.
                if (m_rc68List != null)
                {
                    m_rc68List.Clear();
                    m_rc68List = null;
                }

                m_txnEngine = null;
            }

            // Base disposal always runs, including on the finalizer path when disposing is false.
            base.Dispose(disposing);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();

            this.m_canvas.Location = new System.Drawing.Point(0, 0);
            this.m_canvas.Size = new System.Drawing.Size(202, 385);
            this.m_canvas.WorkRect = new System.Drawing.Rectangle(0, 0, 202, 385);

            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.DoubleBuffered = true;
            this.Name = "Rc68";
            this.Size = new System.Drawing.Size(202, 385);
            this.Controls.SetChildIndex((Control)this.m_canvas, 0);
            this.ResumeLayout(false);
        }

        #endregion

        //  Raises the items clicked event.
        protected void RaiseItemsClickEvent(GUIBase rc68, MouseEventArgs ev)
        {
            // A null key raises no event at all, so listeners never get an empty item list.
            if (rc68 != null)
            {
                List<GUIBase> items = new List<GUIBase>();
                items.Add(rc68);

                // The event is sent as a one-item list tagged with GUIRC68 so listeners can tell
                // what kind of item was clicked.
                if (ItemsClickEvent != null)
                    ItemsClickEvent(this, new ItemClickEventArgs(items, typeof(GUIRC68), ev));
            }
        }

    }
}
