using System.Windows.Forms;
using telvato;

namespace SelvaRa.OpenFileDialogEx
{
	/// <summary>
	/// Where the form sits beside the file dialog.
	/// </summary>
	public enum AddonWindowLocation
	{
		Right
	}

	/// <summary>
	/// A form that goes with an open-file dialog. Showing it shows OpenDialog, set up by the owner,
	/// and gives the dialog's result; the chosen file is in OpenDialog.FileName.
	/// </summary>
	public class FormOpenFileDialog : Form
	{
		private OpenFileDialog m_openDialog = new OpenFileDialog();
		private AddonWindowLocation m_startLocation = AddonWindowLocation.Right;
		private CDEGlobalEngine m_clientEngine;

		public FormOpenFileDialog()
		{
			this.Name = "FormOpenFileDialog";
			this.ShowInTaskbar = false;
		}

		public OpenFileDialog OpenDialog
		{
			get { return m_openDialog; }
		}

		public AddonWindowLocation StartLocation
		{
			get { return m_startLocation; }
			set { m_startLocation = value; }
		}

		public CDEGlobalEngine ClientEngine
		{
			get { return m_clientEngine; }
			set { m_clientEngine = value; }
		}

		public new DialogResult ShowDialog(IWin32Window owner)
		{
			return m_openDialog.ShowDialog(owner);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				m_openDialog.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
