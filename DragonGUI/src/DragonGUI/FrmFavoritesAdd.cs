/*
 * Asks for a favorite's name and address; OK closes the dialog only when both, trimmed, hold text.
 */
using System;
using System.Windows.Forms;

namespace DragonGUI
{
	/// <summary>
	/// Asks for the name and address of a new favorite link. OK needs both.
	/// </summary>
	public class FrmFavoritesAdd : GUICommon.FrmOkCancel
	{
		private Label lblLabel;
		private TextBox txtLabel;
		private Label lblURL;
		private TextBox txtURL;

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
			InitializeDialog("Add to Favorites", new System.Drawing.Size(382, 107), new System.Drawing.Point(214, 74), new EventHandler(this.btnOk_Click), true, this.lblLabel, this.txtLabel, this.lblURL, this.txtURL);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
