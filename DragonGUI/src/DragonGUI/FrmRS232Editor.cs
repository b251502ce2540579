/*
 * A resizable dialog that shows a byte list in the binary editor grid; OK and Cancel close it with
 * their DialogResult, and Escape acts as Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DragonGUI
{
	/// <summary>
	/// Edits the bytes of an RS232 command in the binary editor grid. The caller sets Text to the
	/// command's name.
	/// </summary>
	public class FrmRS232Editor : Form
	{
		private System.ComponentModel.IContainer components = null;
		private BinaryEditor.XTDataGridView xtDataGridView;
		private Button btnOk;
		private Button btnCancel;

		public FrmRS232Editor()
		{
			InitializeComponent();
		}

		public List<byte> Data
		{
			get { return xtDataGridView.Data; }
			// Null becomes an empty list, so this setter never hands the grid null.
			set { xtDataGridView.Data = (value != null) ? value : new List<byte>(); }
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.xtDataGridView = new BinaryEditor.XTDataGridView();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			((System.ComponentModel.ISupportInitialize)(this.xtDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// xtDataGridView
			// 
			this.xtDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.xtDataGridView.Location = new System.Drawing.Point(12, 12);
			this.xtDataGridView.Name = "xtDataGridView";
			this.xtDataGridView.Size = new System.Drawing.Size(560, 300);
			this.xtDataGridView.TabIndex = 0;
			// 
			// btnOk
			// 
			this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOk.DialogResult = DialogResult.OK;
			this.btnOk.Location = new System.Drawing.Point(416, 322);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new System.Drawing.Size(75, 23);
			this.btnOk.TabIndex = 1;
			this.btnOk.Text = "OK";
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(497, 322);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			// 
			// FrmRS232Editor
			// 
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(584, 355);
			this.Controls.Add(this.xtDataGridView);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.MinimizeBox = false;
			this.Name = "FrmRS232Editor";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "RS232 Editor";
			((System.ComponentModel.ISupportInitialize)(this.xtDataGridView)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
