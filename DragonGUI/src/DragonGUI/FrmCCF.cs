using System;
using System.Windows.Forms;

namespace DragonGUI
{
	/// <summary>
	/// Takes a discrete IR code in CCF (Pronto hex) form, pasted or typed as groups of four hex
	/// digits.
	/// </summary>
	public class FrmCCF : GUICommon.FrmOkCancel
	{
		private Label lblCode;
		private TextBox txtCode;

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
			InitializeDialog("CCF Code", new System.Drawing.Size(384, 221), new System.Drawing.Point(216, 188), new EventHandler(this.btnOk_Click), false, this.lblCode, this.txtCode);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
