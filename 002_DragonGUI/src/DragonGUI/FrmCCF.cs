using System;
using System.Windows.Forms;

namespace DragonGUI
{
	/// <summary>
	/// Takes a discrete IR code in CCF (Pronto hex) form, pasted or typed as groups of four hex
	/// digits.
	/// </summary>
	public class FrmCCF : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Label lblCode;
		private TextBox txtCode;
		private Button btnOk;
		private Button btnCancel;

		public FrmCCF()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The code with its white space made single spaces; empty until OK.
		/// </summary>
		public string DiscreteCmd
		{
			get
			{
				if (DialogResult != DialogResult.OK) return string.Empty;
				return string.Join(" ", txtCode.Text.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			foreach (char c in txtCode.Text)
			{
				if (!Uri.IsHexDigit(c) && !char.IsWhiteSpace(c))
				{
					MessageBox.Show("The code may hold only hex digits and spaces.", "CCF Code", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.lblCode = new Label();
			this.txtCode = new TextBox();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// lblCode
			// 
			this.lblCode.AutoSize = true;
			this.lblCode.Location = new System.Drawing.Point(9, 9);
			this.lblCode.Name = "lblCode";
			this.lblCode.Text = "CCF code:";
			// 
			// txtCode
			// 
			this.txtCode.AcceptsReturn = true;
			this.txtCode.Location = new System.Drawing.Point(12, 28);
			this.txtCode.Multiline = true;
			this.txtCode.Name = "txtCode";
			this.txtCode.ScrollBars = ScrollBars.Vertical;
			this.txtCode.Size = new System.Drawing.Size(360, 150);
			this.txtCode.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(216, 188);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(297, 188);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// FrmCCF
			// 
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(384, 221);
			this.Controls.Add(this.lblCode);
			this.Controls.Add(this.txtCode);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmCCF";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "CCF Code";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
