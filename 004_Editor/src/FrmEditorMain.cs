using System.Windows.Forms;
using BaseUnit;
using telvato;
using telvato.ManagedEnums;

namespace DragonGUI
{
	/// <summary>
	/// The editor program's window: the main window's hosting of a unit control, with the Editor control on SP LCD
	/// projects and only the menu the Editor needs (new, open, save, options).
	/// </summary>
	public class FrmEditorMain : FrmMain
	{
		public FrmEditorMain()
		{
			m_title = Text = "Dragon Editor";
		}

		public override void InitializeApp(string[] args)
		{
			m_engine = new CDEGlobalEngine();
			if (args != null && args.Length > 0)
				OpenProject(args[0]);
		}

		protected override void CreateMenus()
		{
			ToolStripMenuItem file = AddItem(m_menu.Items, "&File", null);
			AddItem(file.DropDownItems, "&New", delegate
			{
				if (m_engine.NewProject(BaseUnitType.BaseUnitSPLCD39g))
					ShowProject();
			});
			AddFileItems(file);
			AddItem(file.DropDownItems, "&Options...", mnuOptions_Click).Tag = this;
			AddItem(file.DropDownItems, "E&xit", delegate { Close(); });
			m_toolbar.Visible = false;
		}

		/// <summary>The Editor for an SP LCD project; none for another unit's.</summary>
		protected override BaseUnitCtrl CreateUnitCtrl(CBaseTxnEngine engine)
		{
			if (engine is CDETxnEngineSP4 && !(engine is CDETxnEngineXTR39))
				return new Editor.Editor();
			MessageBox.Show(this, "The editor opens SP LCD projects only.", m_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return null;
		}
	}
}
