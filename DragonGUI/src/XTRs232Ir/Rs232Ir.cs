/*
 * Wraps a docked RS232 command panel as a base unit control named "RS232IR". Initialize runs the
 * base setup first. If the transaction engine is the RS232 IR type, it then fills the panel with
 * that engine's RS232 objects and routes the panel's item clicks to ItemsClickEventHandler.
 * SelectedItem reports whichever RS232 item the panel has selected. When the control loads, it
 * fills its container and turns a hosting form into a resizable tool window with a size grip.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using telvato.marshal;

using BaseUnit;
using GUICommon;
using SelvaRa;

namespace XTRs232Ir 
{
    /// <summary>
    /// Summary description for Rs232Ir.
    /// </summary>
    public class Rs232Ir : BaseUnitCtrl
    {
        /// <summary>
        /// Created in InitializeComponent. SelectedItem and IntializeRS232 both dereference it, so
        /// the constructor must run before either is used.
        /// </summary>
        private SelvaRa.XTRs232Commands xtRs232Commands;
        #region "Data Member"
        private System.ComponentModel.Container components;

        #endregion

        #region "Property"

        protected override String BaseUnitName
        {
            get
            {
                return "RS232IR";
            }
        }

        public override GUIBase SelectedItem
        {
            get
            {
                return xtRs232Commands.SelectedRS232;
            }
        }

        private telvato.CDETxnEngineRs232Ir TxnEngineRS232IR
        {
            // The 'as' cast yields null when there is no engine or the engine is of another type.
            // IntializeRS232 then leaves the panel empty.
            get {return TxnEngine as telvato.CDETxnEngineRs232Ir;}
        }

        #endregion
    
        #region "Overriden Methods"

        public Rs232Ir()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Left empty, so no client size is computed here. The control's size comes from the
        /// designer size and the Dock = Fill set on load.
        /// </summary>
        public override void SetClientSize()
        {
            
        }

        #endregion

        #region " Component Designer generated code "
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
            this.xtRs232Commands = new SelvaRa.XTRs232Commands();
            this.SuspendLayout();
            // 
            // m_canvas
            // 
            this.m_canvas.Location = new System.Drawing.Point(135, 158);
            this.m_canvas.Visible = false;
            // 
            // xtRs232Commands
            // 
            this.xtRs232Commands.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtRs232Commands.Location = new System.Drawing.Point(0, 0);
            this.xtRs232Commands.Name = "xtRs232Commands";
            this.xtRs232Commands.Size = new System.Drawing.Size(360, 352);
            this.xtRs232Commands.TabIndex = 3;
            // 
            // Rs232Ir
            // 
            this.Controls.Add(this.xtRs232Commands);
            this.Name = "Rs232Ir";
            this.Size = new System.Drawing.Size(360, 352);
            this.Load += new System.EventHandler(this.Rs232Ir_Load);
            this.Controls.SetChildIndex(this.m_canvas, 0);
            this.Controls.SetChildIndex(this.xtRs232Commands, 0);
            this.ResumeLayout(false);
        }
        #endregion

        #region "Public Methods"

        // Summary:
        //main initialization code
        public override void Initialize()
        {
            base.Initialize();

            // Runs only after base.Initialize has finished, so the panel is filled as the last
            // step of initialization.
            IntializeRS232();
        }

        #endregion


        #region "Private Methods"

        // Summary:
        //initialize rs232 into control
        private void IntializeRS232()
		{
			if ( TxnEngineRS232IR != null ) 
			{
				//Fill the rs232's controls.
				xtRs232Commands.SetRS232Objects( TxnEngineRS232IR.RS232Objects );
				// The click handler is attached only inside this null check. With no RS232 IR
				// engine, panel clicks never reach ItemsClickEventHandler.
				xtRs232Commands.ItemsClickEvent += new GUICommon.ItemsClickDelegate( this.ItemsClickEventHandler );	
			}
            
        }

		#endregion

        private void Rs232Ir_Load(object sender, EventArgs e)
        {
            Dock = DockStyle.Fill;

            // ParentForm is null when the control is not hosted on a form. In that case only the
            // docking above takes effect.
            Form frmParent = ParentForm;

            if ( frmParent != null )
            {
                frmParent.SizeGripStyle = SizeGripStyle.Show;
                frmParent.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            }
        }
    }
}
