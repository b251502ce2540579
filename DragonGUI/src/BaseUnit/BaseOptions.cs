using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace BaseUnit
{   
	/// <summary>
	/// BaseOptions - Base class for a "CDE Options" dialog box, that works 
	/// with a telvato.CDEGlobalEngine object
	/// </summary>
    public class BaseOptions : System.Windows.Forms.UserControl
    {
        #region Private Data
        private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;

		protected telvato.BaseOptions.GUIOptionsBase	m_options = null;
		private System.Windows.Forms.Panel pnlButtons;
		private System.Windows.Forms.GroupBox grpLine;
		protected telvato.CDEGlobalEngine	m_engine = null;
        #endregion

        #region Events
        /// <summary> Event fired when Ok is clicked </summary>
        public event EventHandler	OkClickEvent;

        /// <summary>Event fired when Cancel is clicked</summary>
        public event EventHandler	CancelClickEvent;
        #endregion

        #region Properties
		/// <summary>
		/// Null unless the engine and its TxnEngine were both present when the control was
		/// constructed, and null again after disposal.
		/// </summary>
		protected telvato.BaseOptions.GUIOptionsBase Options
		{
			get
			{
				return m_options;
			}
		}

		/// <summary>
		/// Dereferences m_engine with no check. It throws when the control was built with the
		/// designer constructor or with a null engine.
		/// </summary>
		protected telvato.CBaseTxnEngine TxnEngine
		{
			get 
			{
				return m_engine.TxnEngine;
			}
			
		}
        #endregion

        #region Constructors and (Dis)Posers
        /// <summary>
        /// Initializes a new instance of the BaseOptions class.
		/// DesignOnly constructor: only called in the designer
        /// </summary>
        [DesignOnlyAttribute(true)]
		public BaseOptions ( ) 
		{
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent ( ) ;
		}
        
        /// <summary> 
		/// Initializes a new instance of the BaseOptions class.
		/// </summary>
		/// <param name="engine">telvato.CDEGlobalEngine object</param>
		public BaseOptions ( telvato.CDEGlobalEngine engine  ) 
		{
			// Required for Windows.Forms Class Composition Designer support
			InitializeComponent ( ) ;
			// A null engine is accepted here. Options then stays null and TxnEngine throws when
			// read.
			m_engine =  engine;

			
			// Options should be part of this
			if ( m_engine != null && m_engine.TxnEngine != null )
			{
				// The options object is shared with the engine's transaction engine, not copied.
				// Changes made through Options land in that object.
				m_options = m_engine.TxnEngine.GUIOptions ;
			}

			

			
		}
		   
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose ( bool disposing ) 
        {
			if ( disposing ) 
			{
				if ( components != null ) 
				{
				components.Dispose ( ) ;
				}

				// References are dropped on disposal, so Options and TxnEngine must not be used
				// after Dispose.
				m_engine		= null;
				m_options		= null;
				
			}
			
			base.Dispose ( disposing ) ;
         }
        #endregion
        
        #region Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent ( ) 
        {
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOk = new System.Windows.Forms.Button();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.grpLine = new System.Windows.Forms.GroupBox();
			this.pnlButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			// When a form hosts this control, a click on this button also sets the form's
			// DialogResult, which closes a modal form after the click event is raised.
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(244, 26);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 18;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOk
			// 
			this.btnOk.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			// As with Cancel, a click on OK sets the host form's DialogResult to OK as well as
			// raising OkClickEvent.
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(164, 26);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 17;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
			// 
			// pnlButtons
			// 
			this.pnlButtons.Controls.Add(this.grpLine);
			this.pnlButtons.Controls.Add(this.btnOk);
			this.pnlButtons.Controls.Add(this.btnCancel);
			// Docked to the bottom, so the button strip stays below whatever a derived panel adds,
			// at any size.
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Location = new System.Drawing.Point(0, 208);
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(324, 56);
			this.pnlButtons.TabIndex = 19;
			// 
			// grpLine
			// 
			this.grpLine.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.grpLine.Location = new System.Drawing.Point(4, 4);
			this.grpLine.Name = "grpLine";
			this.grpLine.Size = new System.Drawing.Size(314, 8);
			this.grpLine.TabIndex = 19;
			this.grpLine.TabStop = false;
			// 
			// BaseOptions
			// 
			this.Controls.Add(this.pnlButtons);
			this.Name = "BaseOptions";
			this.Size = new System.Drawing.Size(324, 264);
			this.pnlButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
        #endregion

        #region Component Events
        /// <summary>
        /// Virtual so a derived panel can act before or instead of raising CancelClickEvent. The
        /// event is raised only when a handler is attached.
        /// </summary>
        protected virtual void btnCancel_Click(object sender, System.EventArgs e)
        {
            if (CancelClickEvent != null)
                CancelClickEvent(this, e);
        }

        /// <summary>
        /// Virtual so a derived panel can, for example, save its settings before raising
        /// OkClickEvent. The event passes this control as sender.
        /// </summary>
        protected virtual void btnOk_Click(object sender, System.EventArgs e)
        {
            if (OkClickEvent != null)
                OkClickEvent(this, e);
        }
        #endregion
    }
}
