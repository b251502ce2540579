/*
 * Builds the main window in code: menus, toolbar, a unit panel, a tab strip for docked forms and a
 * status strip. InitializeApp creates the global engine and must run before any menu is used,
 * since the handlers read m_engine. Each new, opened or recovered project goes through
 * ShowProject, which disposes the previous unit control, creates the one its transaction engine
 * fits, docks its forms and hooks its events. UpdateMenus then enables the items that need a
 * project. The properties window is built once and afterwards only hidden.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using AldaRex;
using BaseUnit;
using DragonGUI.BCI;
using GarneTro;
using GUICommon;
using QuasaVo;
using TalnoNix;
using telvato;
using telvato.ManagedEnums;
using telvato.marshal;
using Update;
using XTMac1;
using XTRs232Ir;
using XTSmartpad3;
using XTUrc2;
using XTXTR39;
using ZenroRa;

namespace DragonGUI
{
	/// <summary>
	/// The main window. It creates the global engine, hosts the open project's unit control beside its dockable
	/// forms (macro list, graphics palette, project overview) and runs from its menus and toolbar what the
	/// controls and tools leave to their host.
	/// </summary>
	public class FrmMain : Form
	{
		/// <summary>
		/// Prefix of the caption; ShowProject and the unit's TextChanged append " - " and the
		/// unit's text.
		/// </summary>
		protected string m_title = "Universal Dragon";
		protected CDEGlobalEngine m_engine;
		/// <summary>
		/// Null until a project is shown and again after CloseUnit; UpdateMenus keeps the items
		/// that use it disabled while it is null.
		/// </summary>
		protected BaseUnitCtrl m_unit;
		protected readonly MenuStrip m_menu = new MenuStrip();
		protected readonly ToolStrip m_toolbar = new ToolStrip();
		private readonly StatusStrip m_status = new StatusStrip();
		private readonly Panel m_pnlUnit = new Panel();
		private readonly TabControl m_tabDock = new TabControl();
		private ToolStripMenuItem m_mnuFavorites, m_mnuTransferOptions, m_mnuTransferPassword, m_mnuAutoBuild;
		private ToolStripButton m_btnPlay, m_btnLockCanvas, m_btnMacroSymbols;
		private ToolStripComboBox m_cmbTier;
		/// <summary>
		/// Created on the first ShowProperties and afterwards hidden rather than closed by the
		/// user, so the grid and its Apply button are reused.
		/// </summary>
		private Form m_frmProperties;
		private GTLViewPropertyGrid m_propGrid;
		private Button m_btnApply;

		/// <summary>
		/// The unit types a new project can be made for, each unit under one of its spellings (BaseUnitType); each opens
		/// in the control its engine fits.
		/// </summary>
		private static readonly string[] NewUnitTypes = {
			"evMRC44", "evMRC88", "evMRC88m", "BaseUnitSPLCD39g", "BaseUnitSPLCD57g", "BaseUnitSPLCD64g", "BaseUnitSPLCD64v", "XTR39",
			"XTRCP", "XTRCS", "HMCP100", "XTRCPSmall", "XTRCPMed", "XTRCPLarge", "XTRCPXLarge", "HMCP400", "HMCP500", "Magnum8", "Waterpad",
			"LM110", "PM110", "EM110_PM110", "LM1", "PM1", "PM1ex", "EM1_PM1", "Designer_LM110", "Designer_PM110", "Designer_EM110_PM110",
			"REMOTE_RC68", "URC2", "IRS232", "RS232IR", "MAC1" };

		/// <summary>The units a project can be recovered from (ProjectRecovery).</summary>
		private static readonly BaseUnitType[] RecoveryUnitTypes = {
			BaseUnitType.SSP, BaseUnitType.HTD2_Forward_Compatible, BaseUnitType.X11_Forward_Compatible, BaseUnitType.X9 };

		public FrmMain()
		{
			Text = m_title;
			ClientSize = new Size(1100, 760);
			m_pnlUnit.Dock = DockStyle.Fill;
			m_pnlUnit.AutoScroll = true;
			m_tabDock.Dock = DockStyle.Right;
			m_tabDock.Width = 320;
			m_tabDock.Visible = false;
			// WinForms docks the last control in this array first, so the status strip, menu and
			// toolbar take their edges before the right tab strip, and the Fill panel gets what is
			// left.
			Controls.AddRange(new Control[] { m_pnlUnit, m_tabDock, m_toolbar, m_menu, m_status });
			MainMenuStrip = m_menu;
			CreateMenus();
			// With no unit yet, every tagged item and every toolbar button starts disabled; the
			// tier index set there raises the tier handler, which skips while m_unit is null.
			UpdateMenus();
		}

		/// <summary>
		/// Opens a project at once when a path is given as the first argument; further arguments
		/// are ignored.
		/// </summary>
		public virtual void InitializeApp(string[] args)
		{
			m_engine = new CDEGlobalEngine();
			Favorites favorites = new Favorites();
			favorites.ClientEngine = m_engine;
			favorites.FavoriteMenuItem = m_mnuFavorites;
			favorites.Initialize();
			CheckForUpdates(true);
			if (args != null && args.Length > 0)
				OpenProject(args[0]);
		}

		#region Menus and toolbar

		/// <summary>
		/// Returns the item so callers can set Tag or add subitems; a null click adds no handler,
		/// leaving an item that only opens its dropdown.
		/// </summary>
		protected static ToolStripMenuItem AddItem(ToolStripItemCollection items, string text, EventHandler click)
		{
			ToolStripMenuItem item = new ToolStripMenuItem(text, null, click);
			items.Add(item);
			return item;
		}

		/// <summary>
		/// CheckOnClick flips Checked before the click handler runs, so the handlers read the new
		/// state.
		/// </summary>
		private ToolStripButton AddCheckButton(string text, EventHandler click)
		{
			ToolStripButton button = new ToolStripButton(text, null, click);
			button.CheckOnClick = true;
			m_toolbar.Items.Add(button);
			return button;
		}

		protected virtual void CreateMenus()
		{
			ToolStripMenuItem file = AddItem(m_menu.Items, "&File", null);
			ToolStripMenuItem mnuNew = AddItem(file.DropDownItems, "&New", null);
			foreach (string name in NewUnitTypes)
			{
				// Each name must be a BaseUnitType member, or Enum.Parse throws while the menus
				// are built.
				BaseUnitType eBaseUnit = (BaseUnitType)Enum.Parse(typeof(BaseUnitType), name);
				AddItem(mnuNew.DropDownItems, name, delegate { NewProject(eBaseUnit); });
			}
			AddFileItems(file);
			ToolStripMenuItem recover = AddItem(file.DropDownItems, "&Recover Project", null);
			foreach (BaseUnitType type in RecoveryUnitTypes)
			{
				BaseUnitType eBaseUnit = type;
				AddItem(recover.DropDownItems, eBaseUnit.ToString(), delegate { RecoverProject(eBaseUnit); });
			}
			AddItem(file.DropDownItems, "E&xit", delegate { Close(); });

			ToolStripMenuItem unit = AddItem(m_menu.Items, "&Unit", null);
			// Tag = this marks the items that UpdateMenus enables only while a project is open.
			AddItem(unit.DropDownItems, "&Options...", mnuOptions_Click).Tag = this;
			AddItem(unit.DropDownItems, "&Transfer Project", delegate
			{
				// The engine decides whether the project may be transferred; Transfer hands the
				// unit's TransferProject to the progress form as its callback.
				if (m_engine.TxnEngine.CanProjectTransfer())
					Transfer(m_unit.TransferProject);
				else
					MessageBox.Show(this, "The project cannot be transferred in its present state.", m_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}).Tag = this;
			// Casts to CDETxnEngineSP4 for TransferOptions; the item's Enabled state comes from
			// SupportTransferOptions in UpdateMenus.
			m_mnuTransferOptions = AddItem(unit.DropDownItems, "Transfer O&ptions", delegate { Transfer(((CDETxnEngineSP4)m_engine.TxnEngine).TransferOptions); });
			m_mnuTransferPassword = AddItem(unit.DropDownItems, "Transfer Pass&word", delegate { Transfer(((CDETxnEngineSP4)m_engine.TxnEngine).TransferPasswordOptions); });
			// UpdateMenus enables this only for an SP4 engine; the dialog is modal and disposed
			// when it closes.
			m_mnuAutoBuild = AddItem(unit.DropDownItems, "&Auto Build...", delegate
			{
				using (FrmAutoBuild frm = new FrmAutoBuild())
				{
					frm.ClientEngine = m_engine;
					frm.BaseUnitControl = m_unit;
					frm.ShowDialog(this);
				}
			});

			ToolStripMenuItem tools = AddItem(m_menu.Items, "&Tools", null);
			AddItem(tools.DropDownItems, "&Palette Editor", delegate
			{
				// Modeless and not disposed here; the commands it sends reach the open unit
				// through AddCommands.
				FrmBCI frm = new FrmBCI();
				frm.ClientEngine = m_engine;
				frm.AddCommandToBaseUnit += AddCommands;
				frm.Show(this);
			});
			AddItem(tools.DropDownItems, "&RC68 Tool", delegate { ShowRc68Tool(); });
			ToolStripMenuItem firmware = AddItem(tools.DropDownItems, "&Firmware Update", null);
			// Lists every BaseUnitType from evMRC44 to evRF2IR2WAY in numeric order, each under
			// its enum name.
			for (BaseUnitType type = BaseUnitType.evMRC44; type <= BaseUnitType.evRF2IR2WAY; type++)
			{
				// A for loop shares type across iterations; this per-iteration copy keeps each
				// delegate's own unit type, where capturing type would give every item the value
				// left after the loop.
				BaseUnitType eBaseUnit = type;
				ToolStripMenuItem item = AddItem(firmware.DropDownItems, eBaseUnit.ToString(), null);
				// Types up to evMRC88mBridge offer warm and cold uploads as subitems; later types
				// upload warm straight from their own item.
				if (eBaseUnit <= BaseUnitType.evMRC88mBridge)
				{
					AddItem(item.DropDownItems, "Warm Upload", delegate { UploadFirmware(eBaseUnit, Firmware.FirmwareType.evWarm); });
					AddItem(item.DropDownItems, "Cold Upload", delegate { UploadFirmware(eBaseUnit, Firmware.FirmwareType.evCold); });
				}
				else
					item.Click += delegate { UploadFirmware(eBaseUnit, Firmware.FirmwareType.evWarm); };
			}
			AddItem(tools.DropDownItems, "Pr&eferences...", delegate { ShowPreferences(); });

			m_mnuFavorites = AddItem(m_menu.Items, "F&avorites", null);
			ToolStripMenuItem help = AddItem(m_menu.Items, "&Help", null);
			AddItem(help.DropDownItems, "Check for &Updates", delegate { CheckForUpdates(false); });

			// Checked switches the unit to PLAY, unchecked back to EDIT.
			m_btnPlay = AddCheckButton("Test Macros", delegate { m_unit.BaseUnitMode = m_btnPlay.Checked ? BaseUnitModeType.PLAY : BaseUnitModeType.EDIT; });
			m_toolbar.Items.Add(new ToolStripLabel("Tier"));
			m_cmbTier = new ToolStripComboBox();
			m_cmbTier.DropDownStyle = ComboBoxStyle.DropDownList;
			// The items are uint so the handler can unbox SelectedItem straight to uint; a boxed
			// int would make that cast throw.
			m_cmbTier.Items.AddRange(new object[] { 1u, 2u });
			// Skips while no unit is shown, as when UpdateMenus resets the index at startup.
			m_cmbTier.SelectedIndexChanged += delegate { if (m_unit != null) m_unit.Tier = (uint)m_cmbTier.SelectedItem; };
			m_toolbar.Items.Add(m_cmbTier);
			m_btnLockCanvas = AddCheckButton("Lock Canvas", delegate { m_unit.LockCanvas = m_btnLockCanvas.Checked; });
			m_btnMacroSymbols = AddCheckButton("Macro Symbols", delegate { m_unit.DrawMacroSymbol = m_btnMacroSymbols.Checked; });
		}

		/// <summary>Open, Save and Save As, in the File menu of both programs.</summary>
		protected void AddFileItems(ToolStripMenuItem file)
		{
			AddItem(file.DropDownItems, "&Open...", delegate
			{
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					dlg.Filter = ProjectFilter;
					if (dlg.ShowDialog(this) == DialogResult.OK)
						OpenProject(dlg.FileName);
				}
			});
			AddItem(file.DropDownItems, "&Save", delegate { SaveProject(false); }).Tag = this;
			AddItem(file.DropDownItems, "Save &As...", delegate { SaveProject(true); }).Tag = this;
		}

		private string ProjectFilter
		{
			// Only "*" goes before DefaultExtension, so the pattern is "*" followed by exactly
			// that text.
			get { return "Projects (*" + m_engine.DefaultExtension + ")|*" + m_engine.DefaultExtension + "|All files (*.*)|*.*"; }
		}

		/// <summary>Items tagged with the form need an open project; the SP4 items need an SP4 engine.</summary>
		private void UpdateMenus()
		{
			// With no unit the engine counts as absent even though m_engine exists, so everything
			// that needs a project turns off.
			CBaseTxnEngine engine = m_unit != null ? m_engine.TxnEngine : null;
			foreach (ToolStripMenuItem top in m_menu.Items)
				foreach (ToolStripItem item in top.DropDownItems)
					if (item.Tag == this)
						item.Enabled = engine != null;
			// Every toolbar item, the Tier label included, follows the project rule without a tag.
			foreach (ToolStripItem item in m_toolbar.Items)
				item.Enabled = engine != null;
			// m_mnuAutoBuild is null when an override of CreateMenus does not build the base
			// menus; then these items are skipped.
			if (m_mnuAutoBuild != null)
			{
				m_mnuTransferOptions.Enabled = engine != null && engine.SupportTransferOptions;
				m_mnuTransferPassword.Enabled = engine != null && engine.SupportTransferPassword;
				m_mnuAutoBuild.Enabled = engine is CDETxnEngineSP4;
				// Setting Checked does not raise the button's Click handler, so the new unit's
				// mode is left as it is.
				m_btnPlay.Checked = false;
				// Index 0 is tier 1; the change handler passes it to the unit when one is shown.
				m_cmbTier.SelectedIndex = 0;
				m_btnLockCanvas.Checked = m_unit != null && m_unit.LockCanvas;
				m_btnMacroSymbols.Checked = m_unit != null && m_unit.DrawMacroSymbol;
			}
		}

		#endregion

		#region Projects

		private void NewProject(BaseUnitType eBaseUnit)
		{
			// A new project that fails leaves the current one shown and shows no message.
			if (m_engine.NewProject(eBaseUnit))
				ShowProject();
		}

		protected virtual bool OpenProject(string filename)
		{
			// On failure ShowProject is not called, so the unit control shown before stays.
			bool bOpened = m_engine.OpenProject(filename);
			if (bOpened)
				ShowProject();
			else
				MessageBox.Show(this, "Could not open the project " + filename + ".", m_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
			// The result lets RecoverProject act only on a project that opened.
			return bOpened;
		}

		/// <summary>Saves under the project's name, or under one the user picks when there is none or for Save As.</summary>
		private void SaveProject(bool bSaveAs)
		{
			string filename = m_engine.TxnEngine.ProjectName;
			if (bSaveAs || String.IsNullOrEmpty(filename))
			{
				using (SaveFileDialog dlg = new SaveFileDialog())
				{
					dlg.Filter = ProjectFilter;
					dlg.DefaultExt = m_engine.DefaultExtension;
					// Cancelling the dialog returns without saving and without a message.
					if (dlg.ShowDialog(this) != DialogResult.OK)
						return;
					filename = dlg.FileName;
				}
			}
			if (!m_engine.SaveProject(filename))
				MessageBox.Show(this, "Could not save the project.", m_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		private void RecoverProject(BaseUnitType eBaseUnit)
		{
			// A new ProjectRecovery for each menu click; its handler opens the recovered file
			// through OpenProject.
			ProjectRecovery recovery = new ProjectRecovery();
			recovery.ProjectRecoveredEvent += delegate(object sender, bool bSuccess, string filename)
			{
				// The recovered project has no name yet: Save asks for one.
				if (bSuccess && OpenProject(filename))
					m_engine.TxnEngine.ProjectName = String.Empty;
			};
			recovery.RecoverProject(m_engine, eBaseUnit);
		}

		/// <summary>The control of the unit whose engine it is: MRC88m projects open in Mrc88.</summary>
		protected virtual BaseUnitCtrl CreateUnitCtrl(CBaseTxnEngine engine)
		{
			// The first matching test wins, so an engine that passes several tests gets the
			// earliest control; any engine that passes none gets Urc2.
			if (engine is CDETxnEngineXTR39)
				return new XTR39();
			if (engine is CDETxnEngineSP4)
				return new SP4();
			if (engine is CDETxnEngineSP3)
				return new SP3();
			if (engine is CDETxnEngineMrc88)
				return new Mrc88();
			if (engine is CDETxnEngineMrc)
				return new Mrc44();
			if (engine is CDETxnEngineRc68Remote)
				return new Rc68();
			if (engine is CDETxnEngineRs232Ir)
				return new Rs232Ir();
			if (engine is CDETxnEngineIrRs232)
				return new IrRs232();
			if (engine is CDETxnEngineMac1)
				return new Mac1();
			return new Urc2();
		}

		/// <summary>Replaces the control of the project before with one for the open project, and docks its forms.</summary>
		protected void ShowProject()
		{
			// The old control and its pages go first, so the tab strip ends up holding only the
			// new unit's forms.
			CloseUnit();
			// Hidden so the grid does not go on showing the old project's items until
			// ShowProperties is used again.
			if (m_frmProperties != null)
				m_frmProperties.Hide();
			m_unit = CreateUnitCtrl(m_engine.TxnEngine);
			if (m_unit != null)
			{
				m_unit.ClientEngine = m_engine;
				m_unit.StatusStrip = m_status;
				m_unit.Initialize();
				m_unit.Dock = m_unit.PreferredDockStyle;
				m_unit.SetClientSize();
				m_pnlUnit.Controls.Add(m_unit);
				// A Form can join a TabPage only once TopLevel is false, or adding it throws; Show
				// then makes it visible inside the page, and null entries are skipped.
				foreach (Form form in m_unit.DockableForms)
				{
					if (form != null)
					{
						TabPage page = new TabPage(form.Text);
						form.TopLevel = false;
						form.FormBorderStyle = FormBorderStyle.None;
						form.Dock = DockStyle.Fill;
						page.Controls.Add(form);
						m_tabDock.TabPages.Add(page);
						form.Show();
					}
				}
				// Keeps the caption in step with the unit, e.g. "Universal Dragon - " followed by
				// the unit's text.
				m_unit.TextChanged += delegate { Text = m_title + " - " + m_unit.Text; };
				m_unit.ShowPropertiesEvent += ShowProperties;
				m_unit.UpdateGTLPropertiesEvent += UpdateGTLProperties;
				m_unit.UpdatePageProperiesEvent += UpdatePageProperties;
				// ShowWarning accepts calls from other threads by posting them to the UI thread.
				m_engine.TxnEngine.OnDisplayWarning += ShowWarning;
				Text = m_title + " - " + m_unit.Text;
			}
			// The tab strip shows only when the unit supplied at least one form.
			m_tabDock.Visible = m_tabDock.TabPages.Count > 0;
			UpdateMenus();
		}

		/// <summary>Disposes the control, which disposes its dockable forms, before the pages that hold them.</summary>
		private void CloseUnit()
		{
			if (m_unit != null)
			{
				// Disposing a page removes it from the collection, so index 0 is always the next
				// page and the loop ends when none is left.
				m_unit.Dispose();
				while (m_tabDock.TabPages.Count > 0)
					m_tabDock.TabPages[0].Dispose();
				// The unit's status items go with it; the strip itself stays for the next unit.
				m_status.Items.Clear();
				m_unit = null;
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Closing the window disposes the open unit and its pages the same way switching
			// projects does.
			if (disposing)
				CloseUnit();
			base.Dispose(disposing);
		}

		private void ShowWarning(string warning)
		{
			// BeginInvoke posts the same call to the UI thread and returns without waiting for the
			// box to close.
			if (InvokeRequired)
				BeginInvoke(new ShowMessageHandler(ShowWarning), warning);
			else
				MessageBox.Show(this, warning, m_title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		#endregion

		#region Properties window

		private void ShowProperties()
		{
			// The grid, Apply button and window are built on first use and reused afterwards.
			if (m_frmProperties == null)
			{
				m_propGrid = new GTLViewPropertyGrid();
				m_propGrid.ClientEngine = m_engine;
				m_propGrid.InitializePropertyBags(false);
				m_propGrid.Dock = DockStyle.Fill;
				m_btnApply = new Button();
				m_btnApply.Text = "Apply";
				m_btnApply.Dock = DockStyle.Bottom;
				// Apply turns off after applying and back on with the grid's next change.
				m_btnApply.Click += delegate { m_propGrid.Apply(); m_btnApply.Enabled = false; };
				m_propGrid.PropertiesChangedEvent += delegate { m_btnApply.Enabled = true; };
				m_frmProperties = new Form();
				m_frmProperties.Text = "Properties";
				m_frmProperties.Owner = this;
				m_frmProperties.ShowInTaskbar = false;
				// Sized from the grid's own size plus the button's height.
				m_frmProperties.ClientSize = new Size(m_propGrid.Width, m_propGrid.Height + m_btnApply.Height);
				m_frmProperties.Controls.AddRange(new Control[] { m_propGrid, m_btnApply });
				m_frmProperties.FormClosing += delegate(object sender, FormClosingEventArgs e)
				{
					// Only a close by the user is cancelled; on other close reasons the window
					// closes, and it is hidden in both cases.
					e.Cancel = e.CloseReason == CloseReason.UserClosing;
					m_frmProperties.Hide();
				};
			}
			m_frmProperties.Show();
			// Fills the grid right after showing, because the update methods do nothing while the
			// window is hidden.
			UpdateGTLProperties();
		}

		/// <summary>Shows the selected GTL, or the page when none is, in the open properties window.</summary>
		private void UpdateGTLProperties()
		{
			GUIGTL gtl = m_unit.SelectedItem as GUIGTL;
			if (gtl == null)
				UpdatePageProperties();
			else if (m_frmProperties != null && m_frmProperties.Visible)
			{
				GUIGTL copy = new GUIGTL();
				copy.Copy(gtl);
				m_propGrid.DisplayPropertyGTL(gtl, copy);
				// A new selection starts with Apply off until the grid reports a change.
				m_btnApply.Enabled = false;
			}
		}

		private void UpdatePageProperties()
		{
			if (m_frmProperties != null && m_frmProperties.Visible)
			{
				m_propGrid.DisplayPropertyPage(m_unit.CurrentPage);
				m_btnApply.Enabled = false;
			}
		}

		#endregion

		#region Unit and tools

		protected void mnuOptions_Click(object sender, EventArgs e)
		{
			// Mac1 engines get a new OptionsMac1 control; other engines use the unit's own, and a
			// null control shows nothing.
			BaseOptions ctrl = m_engine.TxnEngine is CDETxnEngineMac1 ? new OptionsMac1(m_engine) : m_unit.OptionsCtrl;
			if (ctrl != null)
			{
				using (FrmOptions frm = new FrmOptions(ctrl))
					frm.ShowDialog(this);
			}
		}

		private void Transfer(FrmCommProgress.TransferDelegate callback)
		{
			// The modal dialog gets the engine's transfer object, the project name and the
			// callback to run, and is disposed when it closes.
			using (FrmCommProgress frm = new FrmCommProgress(m_engine.TxnEngine.Xfer, m_engine.TxnEngine.ProjectName, callback))
				frm.ShowDialog(this);
		}

		/// <summary>Commands from the palette editor and the RC68 tool go to the open project's selected item.</summary>
		private void AddCommands(object sender, AddCommandsEventArgs e)
		{
			// Commands that arrive while no project is open are dropped.
			if (m_unit != null)
				m_unit.AddCommands(sender, e);
		}

		private void ShowRc68Tool()
		{
			// The tool window is modeless, owned by the main window through Show(this), and not
			// disposed here.
			Rc68Tool tool = new Rc68Tool();
			tool.ClientEngine = m_engine;
			tool.Initialize();
			tool.SetClientSize();
			tool.AddCommandsEvent += AddCommands;
			Form frm = new Form();
			frm.Text = "RC68 Tool";
			frm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			frm.ShowInTaskbar = false;
			frm.ClientSize = tool.Size;
			frm.Controls.Add(tool);
			frm.Show(this);
		}

		private void UploadFirmware(BaseUnitType eBaseUnit, Firmware.FirmwareType eFirmware)
		{
			Firmware firmware = new Firmware();
			firmware.ClientEngine = m_engine;
			firmware.UploadFirmware(eBaseUnit, eFirmware);
		}

		private void ShowPreferences()
		{
			using (Form frm = new Form())
			{
				XTGlobalPreferences prefs = new XTGlobalPreferences();
				prefs.ClientEngine = m_engine;
				Button apply = new Button();
				apply.Text = "Apply";
				apply.Enabled = false;
				// Right-aligned 8 pixels in, under the preferences control; e.g. a 400-wide
				// control and the default 75-wide button put it at x = 317.
				apply.Location = new Point(prefs.Width - apply.Width - 8, prefs.Height + 8);
				prefs.SettingsChanged += delegate { apply.Enabled = true; };
				apply.Click += delegate
				{
					// A failed save shows a message and keeps the dialog open; the button turns
					// off either way.
					if (!prefs.Apply())
						MessageBox.Show(frm, "Could not save the preferences.", m_title, MessageBoxButtons.OK, MessageBoxIcon.Error);
					apply.Enabled = false;
				};
				frm.Text = "Preferences";
				frm.FormBorderStyle = FormBorderStyle.FixedDialog;
				frm.MaximizeBox = frm.MinimizeBox = frm.ShowInTaskbar = false;
				frm.ClientSize = new Size(prefs.Width, apply.Bottom + 8);
				frm.Controls.AddRange(new Control[] { prefs, apply });
				frm.ShowDialog(this);
			}
		}

		/// <summary>Looks for a newer version in the update file the UpdateFile setting names, if it names one.</summary>
		private void CheckForUpdates(bool bStartup)
		{
			Version version = typeof(FrmMain).Assembly.GetName().Version;
			UpdateAgent agent = new UpdateAgent();
			// A missing or empty UpdateFile setting becomes null for the agent.
			string file = ConfigurationManager.AppSettings["UpdateFile"];
			agent.UpdateFile = String.IsNullOrEmpty(file) ? null : file;
			// Major, minor, build and revision of this assembly's version are copied into the
			// agent's ModuleVersion.
			agent.Version = new ModuleVersion();
			agent.Version.Major = version.Major;
			agent.Version.Minor = version.Minor;
			agent.Version.Build = version.Build;
			agent.Version.Revision = version.Revision;
			// True for the check at startup, false when the user picks Check for Updates.
			agent.Startup = bStartup;
			agent.ShowNotifications();
		}

		#endregion
	}
}
