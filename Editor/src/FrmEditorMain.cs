using System;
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

		/// <summary>Refuses another unit's project before the open one is given up.</summary>
		protected override bool OpenProject(string filename)
		{
			Type engine = m_engine.GetProjectEngineType(filename);
			if (engine == null || typeof(CDETxnEngineSP4).IsAssignableFrom(engine) && !typeof(CDETxnEngineXTR39).IsAssignableFrom(engine))
				return base.OpenProject(filename);
			MessageBox.Show(this, "The editor opens SP LCD projects only.", m_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}

		/// <summary>The Editor, for the SP LCD projects alone that OpenProject and New let through.</summary>
		protected override BaseUnitCtrl CreateUnitCtrl(CBaseTxnEngine engine)
		{
			return new Editor.Editor();
		}
	}
}
