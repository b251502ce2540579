#region Namespaces
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using telvato;
#endregion

namespace AldaRex
{
	/// <summary>
	/// Unit control for the IR/RS232 module.
	/// </summary>
	public class IrRs232 : BaseUnit.BaseUnitCtrl
	{
		private System.ComponentModel.IContainer components;

		#region Constructor
		/// <summary>
		/// Ctor
		/// </summary>
		public IrRs232()
		{
			InitializeComponent();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Returns the options object to the caller - has state held from class creation
		/// </summary>
		public override BaseUnit.BaseOptions OptionsCtrl
		{
			get
			{
				return new OptionsIrRs232( m_clientEngine );
			}
		}
        #endregion
        #region GUI Generated Code
		#region Dispose
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}

			}
			base.Dispose( disposing );
		}
		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.SuspendLayout();
            // 
            // txnCanvas1
            // 
            ((System.Windows.Forms.Control)(this.m_canvas)).Location = new System.Drawing.Point(35, 26);

			// 
			// IrRs232
			//
			this.Name = "IrRs232";
			this.Size = new System.Drawing.Size(195, 234);
			this.Load += new System.EventHandler(this.IrRs232_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

		protected override string BaseUnitName
		{
			get
			{
				return "IRS232";
			}
		}

		private void IrRs232_Load(object sender, EventArgs e)
		{
			// The canvas is locked once the control loads, so the unit's layout cannot be edited
			// from this control.
			LockCanvas = true;
		}
	}
}
