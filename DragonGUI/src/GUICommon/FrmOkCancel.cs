using System;
using System.Drawing;
using System.Windows.Forms;

namespace GUICommon
{
	/// <summary>
	/// The frame the small OK/Cancel dialogs share: their content, then OK and Cancel side by side,
	/// a fixed border, centred on the owner. Cancel closes the dialog; OK runs the form's own handler.
	/// </summary>
	public class FrmOkCancel : Form
	{
		protected Button btnOk;
		protected Button btnCancel;

		/// <summary>
		/// Adds the content, OK at okLocation and Cancel beside it (both tabbing after the content),
		/// and sets the dialog's frame. Called between SuspendLayout and ResumeLayout.
		/// </summary>
		protected void InitializeDialog(string text, Size clientSize, Point okLocation, EventHandler okClick, bool acceptOnEnter, params Control[] content)
		{
			this.btnOk = new Button();
			this.btnCancel = new Button();
			int tabIndex = 0;
			foreach (Control control in content)
			{
				tabIndex = Math.Max(tabIndex, control.TabIndex + 1);
			}
			// 
			// btnOk
			// 
			this.btnOk.Location = okLocation;
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(75, 23);
			this.btnOk.TabIndex = tabIndex;
			this.btnOk.Text = "OK";
			this.btnOk.Click += okClick;
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(okLocation.X + 81, okLocation.Y);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.TabIndex = tabIndex + 1;
			this.btnCancel.Text = "Cancel";
			// 
			// the dialog
			// 
			if (acceptOnEnter)
			{
				this.AcceptButton = this.btnOk;
			}
			this.CancelButton = this.btnCancel;
			this.ClientSize = clientSize;
			this.Controls.AddRange(content);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = GetType().Name;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = text;
		}
	}
}
