using System;
using System.Windows.Forms;

namespace DragonGUI
{
	/// <summary>
	/// Asks for the name and address of a new favorite link. OK needs both.
	/// </summary>
	public class FrmFavoritesAdd : Form
	{
		private System.ComponentModel.IContainer components = null;
		private Label lblLabel;
		private TextBox txtLabel;
		private Label lblURL;
		private TextBox txtURL;
		private Button btnOk;
		private Button btnCancel;

		public FrmFavoritesAdd()
		{
			InitializeComponent();
		}

		public string Label
		{
			get { return txtLabel.Text.Trim(); }
		}

		public string URL
		{
			get { return txtURL.Text.Trim(); }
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
			if (Label.Length == 0 || URL.Length == 0)
			{
				MessageBox.Show("Please enter a name and an address.", "Add to Favorites", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.lblLabel = new System.Windows.Forms.Label();
			this.txtLabel = new TextBox();
			this.lblURL = new System.Windows.Forms.Label();
			this.txtURL = new TextBox();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			// 
			// lblLabel
			// 
			this.lblLabel.AutoSize = true;
			this.lblLabel.Location = new System.Drawing.Point(9, 15);
			this.lblLabel.Name = "lblLabel";
			this.lblLabel.Text = "Name:";
			// 
			// txtLabel
			// 
			this.txtLabel.Location = new System.Drawing.Point(70, 12);
			this.txtLabel.Name = "txtLabel";
			this.txtLabel.Size = new System.Drawing.Size(300, 20);
			this.txtLabel.TabIndex = 0;
			// 
			// lblURL
			// 
			this.lblURL.AutoSize = true;
			this.lblURL.Location = new System.Drawing.Point(9, 45);
			this.lblURL.Name = "lblURL";
			this.lblURL.Text = "Address:";
			// 
			// txtURL
			// 
			this.txtURL.Location = new System.Drawing.Point(70, 42);
			this.txtURL.Name = "txtURL";
			this.txtURL.Size = new System.Drawing.Size(300, 20);
			this.txtURL.TabIndex = 1;
			this.txtURL.Text = "http://";
			// 
			// btnOk
			// 
			this.btnOk.Location = new System.Drawing.Point(214, 74);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 2;
			this.btnOk.Text = "OK";
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(295, 74);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Text = "Cancel";
			// 
			// FrmFavoritesAdd
			// 
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(382, 107);
			this.Controls.Add(this.lblLabel);
			this.Controls.Add(this.txtLabel);
			this.Controls.Add(this.lblURL);
			this.Controls.Add(this.txtURL);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmFavoritesAdd";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Add to Favorites";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
