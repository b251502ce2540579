/*
 * Specializes the SP4 base unit for an XTR39 card. Initialize adds four status bar panels, resets
 * the status bar, creates the project overview form, and gives the engine a battery bitmap loaded
 * from resources together with an offset rectangle. InitializeTxnEngine subscribes to background
 * image changes, which are shown centered on the canvas. On load, the control hides three tabs and
 * inserts "Battery Status" and "Punch" menu items. UpdateGTLMenu enables Punch only for static
 * buttons, and Delete refuses to remove any selection that contains a static button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using telvato;
using telvato.marshal;
using CalveRio;
using MinoVel;

using BaseUnit;

namespace XTXTR39
{
    using TalnoNix;

    public class XTR39 : SP4
    {
        /// <summary>
        /// Embedded resource name that Initialize uses to load the bitmap passed to SetBatteryInfo.
        /// </summary>
        private const string RESOURCE_BATTERY_IMAGE = "DragonGUI.Resources.battery.bmp";

        #region "Data Member"

        /// <summary>
        /// Passed unchanged with the battery bitmap to SetBatteryInfo; the engine decides how the
        /// values are used.
        /// </summary>
        static private Rectangle BATTERY_OFFSET = new Rectangle(1, 1, 3, 1);

        private CDETxnEngineXTR39 TxnEngineXTR39
        {
            get
            {
                // Null when no engine exists or when the engine is not a CDETxnEngineXTR39.
                return TxnEngine == null ? null : TxnEngine as CDETxnEngineXTR39;
            }
        }

        private ToolStripMenuItem mnuGTLPunch;
        private ToolStripMenuItem mnuCanvasBatteryStatus;
        private System.ComponentModel.IContainer components;
        
        #endregion

        #region "Event Handler"

        public XTR39()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Get base unit name
        /// </summary>
        protected override string BaseUnitName
        {
            get
            {
                return "XTR39";
            }
        }

        /// <summary>
        /// Initialize XTR39Smartpad
        /// </summary>
        public override void Initialize()
        {
            InitializeInternal();

			#region " Status Bar Panels "

			// Panels are appended in this order: bitmap memory count, graphics memory count, GTL
			// type, position. They are skipped entirely when there is no status bar.
			if( statusBar != null )
            {
                statusBar.Items.Add( this.sbpBmpMemCount);
                statusBar.Items.Add( this.sbpGfxMemCount );
                statusBar.Items.Add( this.sbpGTLType     );
                statusBar.Items.Add( this.sbpPosition    );
            }

			#endregion

			// Called after the panels exist, with empty text and point (0,0).
			OnUpdateStatusBar( String.Empty, new Point(0,0) );
            CreatePrjOverviewForm();

            if ( TxnEngineXTR39 != null )
            {
                Bitmap bmpBattery = ControlUtilities.GetBitmapFromResource( RESOURCE_BATTERY_IMAGE );
                TxnEngineXTR39.SetBatteryInfo( bmpBattery, BATTERY_OFFSET );
            }
        }

        /// <summary>
        /// Navigate for this card
        /// </summary>
        /// <param name="GTL"></param>
        /// <returns></returns>
        public override bool NavigateAfterSelectedGTL( GUIGTL GTL )
        {
            // Returns false for every GTL, whatever its properties.
            return false;
        }

        #endregion

        #region "Methods"

        protected override BaseMacroList CreateCommandListControl()
        {
            // The macro list is given the client engine before it is returned to the caller.
            BaseMacroList cmdList = new MacroListXTR9();
            cmdList.ClientEngine = ClientEngine;
            return cmdList;
        }

        /// <summary>
        /// Initialize TxnEngine
        /// </summary>
        protected override void InitializeTxnEngine()
        {
            base.InitializeTxnEngine();

            if ( TxnEngineXTR39 != null )
            {
                TxnEngineXTR39.ClientBackgroundImageChanged += TxnEngineXTR39_ClientBackgroundImageChanged;
            }
        }

        /// <summary>
        /// Get Option control
        /// </summary>
        public override BaseOptions OptionsCtrl
        {
            get
            {
                // A new OptionsXTR39 is built on every read of this property. The result is null
                // while there is no client engine.
                return m_clientEngine == null ? null : new OptionsXTR39( m_clientEngine );
            }
        }

        protected override void Delete()
        {
            if ( TxnEngineSP4 != null )
            {
                List<GUIBase> buttons = SelectedGTLs;

                // Nothing happens when there is no SP4 engine or the selection is empty.
                if ( buttons != null && buttons.Count > 0 )
                {
                    // Items that are not GUIGTL become null in this list and are skipped by the
                    // IsStatic check below.
                    List<GUIGTL> guiGTLs = buttons.ConvertAll<GUIGTL>( delegate( GUIBase item ) { return item as GUIGTL; } );

                    // Example: three selected buttons, the second static. The scan stops at the
                    // second button, a warning is shown, and nothing is deleted.
                    Boolean AllButtonsNonStatic = true;

                    for ( Int32 i = 0; i < guiGTLs.Count; i++ )
                    {
                        if ( guiGTLs[i] != null && guiGTLs[i].IsStatic )
                        {
                            AllButtonsNonStatic = false;
                            break;
                        }
                    }

                    if ( AllButtonsNonStatic )
                    {
                        base.Delete();
                    }
                    else
                    {
                        MessageBox.Show( "You cannot delete a fixed button", "Delete", MessageBoxButtons.OK, MessageBoxIcon.Warning );
                    }
                }
            }
        }
        
        #endregion

        /// <summary>
        /// Handle background changed even when load a new project
        /// </summary>
        /// <param name="bg"></param>
        private void TxnEngineXTR39_ClientBackgroundImageChanged( Image bg )
        {
            // The image is centered, not stretched, whenever a new project supplies a background.
            Canvas.BackgroundImage = bg;
            Canvas.BackgroundImageLayout = ImageLayout.Center;
        }

        /// <summary>
        /// set size base on card type
        /// </summary>
        public override void SetClientSize()
        {
            Size clientSize = Canvas.ClientSize;
            
            // Example: a 320x240 canvas with BarHeights 50 gives a client size of 322x292.
            clientSize.Height += ( 2 + BarHeights );
            clientSize.Width += 2;
            
            this.ClientSize = clientSize;
        }


        /// <summary>
        /// Update GTL menu
        /// </summary>
        protected override void UpdateGTLMenu()
        {
            base.UpdateGTLMenu();

            GUIGTL gtl = TxnEngineXTR39.CurrentGTL;

            if ( gtl != null )
            {
                // Punch is enabled only for static buttons. Both navigate items are enabled when
                // the button is navigable or is a source. With no current GTL, all three items
                // keep their previous state.
                mnuGTLPunch.Enabled = gtl.IsStatic;

                Boolean canNavigate = gtl.IsNavigable() || gtl.IsSource;
                mnuGTLNavigateBegin.Enabled = canNavigate;
                mnuGTLNavigate.Enabled = canNavigate;
            }
        }

        /// <summary>
        /// Update graphic state
        /// </summary>
        /// <param name="refresh"></param>
        protected override void UpdateGraphicStateOnCanvas( Boolean refresh )
        {
            GraphicCollection gc = Canvas.GraphicCollection;

            foreach ( Graphic g in gc )
            {
                GraphicImage gfxImg = g as GraphicImage;

                if ( gfxImg != null )
                {
                    // Each image's index comes from GetGraphicIndex of its selection state. Its
                    // Selected flag is then set to match, so the picture and the flag stay in
                    // step.
                    Boolean state = Canvas.SelectedGraphicCollection.Contains( gfxImg );

                    gfxImg.CurrentImageIndex = GetGraphicIndex( state );
                    gfxImg.set_State( Graphic.GraphicStateFlags.Selected, state );
                }
            }

            // The canvas is repainted only when refresh is true.
            if ( refresh )
            {
                Canvas.Refresh();
            }
        }

        #region "Component Designer generated code"
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.mnuGTLPunch = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuCanvasBatteryStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.SuspendLayout();
            // 
            // xtRs232Commands
            // 
            this.xtRs232Commands.Location = new System.Drawing.Point(0, 49);
            // 
            // tabCtrl
            // 
            this.tabCtrl.Location = new System.Drawing.Point(0, 25);
            // 
            // m_canvas
            // 
            this.m_canvas.LockCanvas = false;
            this.m_canvas.Location = new System.Drawing.Point(112, 125);
            // 
            // mnuGTLPunch
            // 
            this.mnuGTLPunch.Name = "mnuGTLPunch";
            this.mnuGTLPunch.Size = new System.Drawing.Size(219, 22);
            this.mnuGTLPunch.Text = "Punch";
            this.mnuGTLPunch.Click += new System.EventHandler(this.mnuGTLPunch_Click);
            // 
            // mnuCanvasBatteryStatus
            // 
            this.mnuCanvasBatteryStatus.Name = "mnuCanvasBatteryStatus";
            this.mnuCanvasBatteryStatus.Size = new System.Drawing.Size(179, 22);
            this.mnuCanvasBatteryStatus.Text = "Battery Status";
            this.mnuCanvasBatteryStatus.Click += new System.EventHandler(this.mnuCanvasBatteryStatus_Click);
            // 
            // XTR39
            // 
            this.LockCanvas = false;
            this.Name = "XTR39";
            this.Load += new System.EventHandler(this.XTR39_Load);
            this.Controls.SetChildIndex(this.xtRs232Commands, 0);
            this.Controls.SetChildIndex(this.xtSenseSP4, 0);
            this.Controls.SetChildIndex(this.tabCtrl, 0);
            this.Controls.SetChildIndex(this.m_canvas, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private void XTR39_Load(object sender, EventArgs e)
        {
            // These three inherited tabs are hidden for this card.
            tabRc68.Visible = false;
            tabRs232.Visible = false;
            tabSense.Visible = false;

            mnuCanvasInsertObjects.DropDownItems.AddRange( new ToolStripItem[] { mnuCanvasBatteryStatus } );
            // Punch is placed before the last two items of the GTL context menu, so the menu needs
            // at least two items.
            ctxMnuGTL.Items.Insert( ctxMnuGTL.Items.Count - 2, mnuGTLPunch );
        }

        protected override String PunchMessage
        {
            get
            {
                // This confirmation text is what Punch in the base class presents, via this
                // override.
                string body = "This operation will copy the Macros and navigation properties associated with the current button " +
                    "onto the corresponding button in other pages.\r\nThis action will replace any existing macros on every target button.\r\nAre you sure you " +
                    "want to continue?";

                return body;
            }
        }

        private void mnuGTLPunch_Click( object sender, EventArgs e )
        {
            Punch();
        }

        private void mnuCanvasBatteryStatus_Click( object sender, EventArgs e )
        {
            // The battery status object is placed at m_cursorLoc after conversion by
            // ChangeCoordinateSystem.
            TxnEngineXTR39.AddBatteryStatusObject( ChangeCoordinateSystem( m_cursorLoc ) );
        }
    }
}
