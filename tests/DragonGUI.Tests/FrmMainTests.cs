/*
 * Runs the GUI programs' main windows inside xunit tests and drives them through menus, toolbar
 * buttons and dialogs, then checks the open project, the window title, the status bar and what a
 * StandIn device received. Start creates a window, passes it command-line arguments and shows it.
 * Item walks menu paths, and All flattens control trees for searching. Answer runs an action while
 * a 50 ms timer hands each modal dialog the action opens to a callback that fills it in and closes
 * it. Tests that talk to a unit start a StandIn and point the static DevicePort.DefaultName at its
 * loopback port. Because of this process-wide state, parallel test execution is turned off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using AldaRex;
using BaseUnit;
using Device;
using DragonGUI;
using GarneTro;
using QuasaVo;
using SelvaRa;
using TalnoNix;
using telvato;
using telvato.ManagedEnums;
using telvato.marshal;
using XTRs232Ir;
using XTSmartpad3;
using XTUrc2;
using XTXTR39;
using Xunit;
using ZenroRa;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The programs' windows, driven through their menus and toolbar as a user would.</summary>
public class FrmMainTests
{
	/// <summary>
	/// The static constructor runs before the first test touches the class, so every window created
	/// by these tests reads and writes settings in the temp folder.
	/// </summary>
	static FrmMainTests()
	{
		// The settings file goes to a folder of the tests' own.
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "DragonGUI.Tests"));
	}

	static T Start<T>(params string[] args) where T : FrmMain, new()
	{
		// InitializeApp receives the arguments before Show, the same order as a program start; the
		// first argument is used as the project file to open.
		T frm = new T();
		frm.InitializeApp(args);
		frm.Show();
		return frm;
	}

	internal static ToolStripMenuItem Item(ToolStrip strip, params string[] path)
	{
		ToolStripItemCollection items = strip.Items;
		ToolStripMenuItem item = null;
		foreach (string text in path)
		{
			// Ampersands are removed before comparing, so "File" matches a menu text of "&File".
			// First throws if no item on a level matches, which fails the test at the missing
			// step.
			item = items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == text);
			items = item.DropDownItems;
		}
		// Returns the item at the end of the path; an empty path returns null.
		return item;
	}

	internal static IEnumerable<Control> All(Control root)
	{
		// Depth-first and root first, so First finds the outermost match in an earlier branch
		// before anything nested deeper.
		return new[] { root }.Concat(root.Controls.Cast<Control>().SelectMany(All));
	}

	static BaseUnitCtrl Unit(Form frm)
	{
		return All(frm).OfType<BaseUnitCtrl>().First();
	}

	static void Click(Control root, string text)
	{
		// Matches the exact text with no ampersand removal, unlike Item and Choose.
		All(root).OfType<Button>().First(b => b.Text == text).PerformClick();
	}

	/// <summary>Runs the action and lets answer work the modal windows it opens until answer returns true.</summary>
	internal static void Answer(Func<Form, bool> answer, Action action)
	{
		// A Windows Forms timer ticks on the UI thread's message loop. A modal dialog opened by
		// the action runs its own loop, so the ticks still fire while the action is blocked inside
		// ShowDialog.
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			// The last modal form in OpenForms is the topmost one, so a progress window opened
			// over another dialog is answered before that dialog.
			Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
			// Returning false keeps the timer running and the callback is called again on the next
			// tick, which lets one callback handle a sequence of dialogs or wait for a button to
			// be enabled.
			if (modal != null && answer(modal))
				timer.Stop();
		};
		timer.Start();
		action();
		// Stopped here as well, so a callback that never returned true cannot act on later
		// dialogs.
		timer.Stop();
	}

	/// <summary>Types the file into the file dialog's name, its one editable box, and clicks the button.</summary>
	internal static void Choose(Form dialog, string file, string button)
	{
		// The file name is set as text and nothing is browsed, so the path must be complete.
		All(dialog).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = file;
		All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
	}

	/// <summary>Clicks the window's OK button once it is enabled; returns whether it was.</summary>
	static bool Ok(Form dialog)
	{
		// Matches "OK" exactly, without removing ampersands.
		Button btnOk = All(dialog).OfType<Button>().First(b => b.Text == "OK");
		if (btnOk.Enabled)
			btnOk.PerformClick();
		// Reads Enabled after the click: true stops Answer, while a disabled button makes Answer
		// try again on the next tick.
		return btnOk.Enabled;
	}

	static StandIn StartDevice()
	{
		// The port is read from device.Port after Start, and every unit connection made by the
		// program goes to that loopback address through DevicePort.DefaultName.
		StandIn device = new StandIn(0, null);
		device.Start();
		DevicePort.DefaultName = "127.0.0.1:" + device.Port;
		return device;
	}

	/// <summary>A new SP LCD project with a text button on its page, the button selected.</summary>
	static GUIGTL NewButton(FrmMain frm)
	{
		// A new project replaces any open one, so the button's engine is read only after the menu
		// click.
		Item(frm.MainMenuStrip, "File", "New", "BaseUnitSPLCD39g").PerformClick();
		BaseUnitCtrl unit = Unit(frm);
		// The cast holds only for the SP LCD unit chosen on the line above.
		CDETxnEngineSP4 engine = (CDETxnEngineSP4)unit.ClientEngine.TxnEngine;
		GUIGTL gtl = engine.CreateTextGTL(new Point(10, 10), false, false, engine.CurrentPage);
		// The page is displayed again after the button is created, then the button is selected so
		// that context menus and tools act on it.
		unit.DisplayInitialPage();
		unit.SelectGTL(null, gtl, null, false, false);
		return gtl;
	}

	/// <summary>A new project of the unit saved under the name in the temp folder; returns the file.</summary>
	static string SavedProject(BaseUnitType type, string name)
	{
		// Builds and saves the project without any window, so the test can pass the file on a
		// command line or choose it in a dialog.
		string file = Path.Combine(Path.GetTempPath(), name);
		CDEGlobalEngine engine = new CDEGlobalEngine();
		Assert.True(engine.NewProject(type));
		Assert.True(engine.SaveProject(file));
		return file;
	}

	[Fact]
	public void BothProgramsOpenTheProjectFileNamedAtTheStartAndSaveWritesItBack()
	{
		string file = Path.Combine(Path.GetTempPath(), "start.ddp");
		CDEGlobalEngine engine = new CDEGlobalEngine();
		Assert.True(engine.NewProject(BaseUnitType.BaseUnitSPLCD39g));
		engine.TxnEngine.CurrentPage.Name = "Lounge";
		engine.TxnEngine.UniversalPage.SetBackground(new Bitmap(320, 240), Size.Empty);
		Assert.True(engine.SaveProject(file));
		string title = null;
		// The missing file makes the program show a box, which the callback records and closes.
		// The window opens without any unit control.
		Answer(delegate(Form box) { title = box.Text; box.Close(); return true; }, delegate
		{
			using (FrmMain frm = Start<FrmMain>(file + ".missing"))
				Assert.Empty(All(frm).OfType<BaseUnitCtrl>());
		});
		Assert.Equal("Universal Dragon", title);
		using (FrmMain frm = Start<FrmMain>(file))
		{
			Assert.IsType<SP4>(Unit(frm));
			Assert.NotNull(Unit(frm).Canvas.DropBackgroundImage);
			Assert.Equal("Universal Dragon - start.ddp - SPLCD 39g", frm.Text);
			// The file is deleted before Save, so its existence afterwards proves Save wrote it
			// and did not leave an older copy in place.
			File.Delete(file);
			Item(frm.MainMenuStrip, "File", "Save").PerformClick();
			Assert.True(File.Exists(file));
		}
		using (FrmEditorMain frm = Start<FrmEditorMain>(file))
		{
			// The editor opens the same file as the main program, with the page name set in the
			// engine surviving the round trip.
			CBaseTxnEngine opened = Assert.IsType<DragonGUI.Editor.Editor>(Unit(frm)).ClientEngine.TxnEngine;
			Assert.Equal(file, opened.ProjectName);
			Assert.Equal("Lounge", opened.CurrentPage.Name);
		}
	}

	[Fact]
	public void TheEditorRefusesAnotherUnitsProjectAndKeepsTheOneOpen()
	{
		string file = SavedProject(BaseUnitType.evMRC44, "mrc.ddp");
		using (FrmEditorMain frm = Start<FrmEditorMain>())
		{
			Item(frm.MainMenuStrip, "File", "New").PerformClick();
			CBaseTxnEngine open = Unit(frm).ClientEngine.TxnEngine;
			string refusal = null;
			Answer(delegate(Form dialog)
			{
				// Only the file dialog has an Open button; any other modal is taken to be the
				// editor's refusal box, whose title is recorded before it is closed.
				Button btnOpen = All(dialog).OfType<Button>().FirstOrDefault(b => b.Text.Replace("&", "") == "Open");
				if (btnOpen == null)
				{
					refusal = dialog.Text;
					Click(dialog, "OK");
					return true;
				}
				Choose(dialog, file, "Open");
				return false;
			}, Item(frm.MainMenuStrip, "File", "Open...").PerformClick);
			Assert.Equal("Dragon Editor", refusal);
			// The engine is the same object as before, so the refused file did not replace the
			// open project.
			Assert.Same(open, Unit(frm).ClientEngine.TxnEngine);
			Assert.NotNull(open.CurrentPage);
		}
	}

	[Fact]
	public void ANewProjectOfEachUnitTypeOpensInItsControlWithItsTitleItsFormsDockedAndItsGraphicStyles()
	{
		using (FrmMain frm = Start<FrmMain>())
		{
			foreach (ToolStripItem item in Item(frm.MainMenuStrip, "File", "New").DropDownItems)
			{
				item.PerformClick();
				string name = item.Text;
				// Names starting with "evMRC88" and names containing "SPLCD" cover every variant
				// of those units. Any name not listed falls through to SP3.
				Type control = name == "evMRC44" ? typeof(Mrc44) : name.StartsWith("evMRC88") ? typeof(Mrc88)
					: name.Contains("SPLCD") ? typeof(SP4) : name == "XTR39" ? typeof(XTR39)
					: name == "REMOTE_RC68" ? typeof(Rc68) : name == "IRS232" ? typeof(IrRs232) : name == "RS232IR" ? typeof(Rs232Ir)
					: name == "URC2" ? typeof(Urc2) : name == "MAC1" ? typeof(XTMac1.Mac1) : typeof(SP3);
				BaseUnitCtrl unit = Unit(frm);
				Assert.Equal(control, unit.GetType());
				// Enum.Parse requires each New menu text to be exactly a BaseUnitType name.
				Assert.Equal(Enum.Parse(typeof(BaseUnitType), name), unit.ClientEngine.TxnEngine.BaseUnit);
				Assert.All(unit.DockableForms.Cast<Form>(), f => Assert.IsType<TabPage>(f.Parent));
				Assert.True(frm.Text.StartsWith("Universal Dragon - ") && frm.Text.Length > "Universal Dragon - ".Length, name + ": " + frm.Text);
				if (unit is SP4 || unit is SP3 || unit is XTR39)
					Assert.NotEmpty(All(All(frm).OfType<FenvoDor.FrmGraphics>().Single()).OfType<ComboBox>().Single(c => c.Name == "cmbStyles").Items);
				bool? built = null;
				Answer(delegate(Form dialog)
				{
					built = All(dialog).OfType<BaseOptions>().Single().Created;
					dialog.Close();
					return true;
				}, Item(frm.MainMenuStrip, "Unit", "Options...").PerformClick);
				// built stays null when Options opens no modal dialog, which is the expected case
				// for the RC68 and RS232IR units.
				Assert.Equal(control == typeof(Rc68) || control == typeof(Rs232Ir) ? (bool?)null : true, built);
				if (name == "evMRC88")
				{
					// Select is deferred, so each evaluation of status reads the current texts of
					// the status bar.
					IEnumerable<string> status = All(frm).OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text ?? "");
					// Pumps messages for up to 10 seconds so the icon count, which is computed on
					// its own thread, can post its result.
					for (DateTime until = DateTime.Now.AddSeconds(10); !status.Any(t => t.StartsWith("Icons: ")) && DateTime.Now < until; )
						Application.DoEvents();
					Assert.Equal("Icons: 8 of 64", status.Single(t => t.StartsWith("Icons: ")));
				}
			}
		}
	}

	[Fact]
	public void AMemoryCountThatEndsAfterItsWindowIsClosedIsDropped()
	{
		CBaseTxnEngine engine;
		using (FrmMain frm = Start<FrmMain>())
		{
			Item(frm.MainMenuStrip, "File", "New", "evMRC88").PerformClick();
			engine = Unit(frm).ClientEngine.TxnEngine;
		}
		// Posted to the closed window, the count would throw on its own thread and end the test run.
		engine.CalculateMemory();
		// The pause lets the count's thread finish while the test is still running, so any
		// exception it raised would appear during this test.
		System.Threading.Thread.Sleep(500);
	}

	[Fact]
	public void AMemoryCountThatEndsBeforeTheWindowIsShownIsLeftToTheWindowWhichCountsAgain()
	{
		using (FrmMain frm = new FrmMain())
		{
			frm.InitializeApp(new[] { SavedProject(BaseUnitType.BaseUnitSPLCD39g, "early.ddp") });
			IEnumerable<string> status = All(frm).OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text ?? "");
			// Set from the count's own thread, the window would be laid out on two threads at once.
			System.Threading.Thread.Sleep(500);
			// Checked before Show, after the pause, so a count that finished early has not written
			// to the status bar.
			Assert.DoesNotContain(status, t => t.StartsWith("Graphics: "));
			frm.Show();
			// After Show, the window counts again and the label appears within 10 seconds of
			// message pumping.
			for (DateTime until = DateTime.Now.AddSeconds(10); !status.Any(t => t.StartsWith("Graphics: ")) && DateTime.Now < until; )
				Application.DoEvents();
			Assert.Contains(status, t => t.StartsWith("Graphics: "));
		}
	}

	[Fact]
	public void PropertiesOfTheSelectedButtonAreAppliedFromTheWindow()
	{
		using (FrmMain frm = Start<FrmMain>())
		{
			GUIGTL gtl = NewButton(frm);
			Item(Unit(frm).GTLContextMenu, "Properties").PerformClick();
			Form props = frm.OwnedForms.Single(f => f.Text == "Properties");
			PropertyGrid grid = All(props).OfType<PropertyGrid>().First();
			// Sets the value through TypeDescriptor, as the grid itself does. The change lands on
			// the grid's object and the button's name stays unchanged until Apply.
			TypeDescriptor.GetProperties(grid.SelectedObject)["Name"].SetValue(grid.SelectedObject, "Renamed");
			Assert.NotEqual("Renamed", gtl.Name);
			Click(props, "Apply");
			Assert.Equal("Renamed", gtl.Name);
		}
	}

	[Fact]
	public void OptionsChangedInTheDialogReachTheProject()
	{
		using (FrmMain frm = Start<FrmMain>())
		{
			Item(frm.MainMenuStrip, "File", "New", "MAC1").PerformClick();
			Answer(delegate(Form dialog)
			{
				// A group code of 5, set through the dialog's group-code control, must arrive in
				// zone 1 of the project options once OK is clicked.
				All(dialog).OfType<XTGroupCode>().First().GroupCode = 5;
				Click(dialog, "OK");
				return true;
			}, Item(frm.MainMenuStrip, "Unit", "Options...").PerformClick);
			Assert.Equal(5u, Unit(frm).ClientEngine.TxnEngine.GUIOptions.GetZoneOptions(1).Rc68DisplayGroupCode);
		}
	}

	/// <summary>The RC68 tool of the window, opened from the Tools menu.</summary>
	static Rc68Tool Rc68Tool(FrmMain frm)
	{
		Item(frm.MainMenuStrip, "Tools", "RC68 Tool").PerformClick();
		// The tool is looked up inside the window's owned forms, and Single fails if it was opened
		// twice.
		return frm.OwnedForms.SelectMany(All).OfType<Rc68Tool>().Single();
	}

	/// <summary>A left click on the key's graphic on the unit's canvas.</summary>
	static void Click(BaseUnitCtrl unit, GUIGTL key)
	{
		// The key's graphic is the one whose Tag equals the key. The click lands one pixel inside
		// its corner.
		MinoVel.Graphic g = unit.Canvas.GraphicCollection.Cast<MinoVel.Graphic>().First(x => key.Equals(x.Tag));
		unit.Canvas.SelectGraphic(g, new MouseEventArgs(MouseButtons.Left, 1, g.X + 1, g.Y + 1, 0));
	}

	[Fact]
	public void Rc68ToolKeysAddTheirCommandToTheSelectedButton()
	{
		using (FrmMain frm = Start<FrmMain>())
		{
			GUIGTL gtl = NewButton(frm);
			Rc68Tool tool = Rc68Tool(frm);
			GUIGTL key = tool.CurrentPage.GTLViews[4];
			// The RC68 tool is itself a BaseUnitCtrl, so its keys are clicked the same way as a
			// unit's graphics.
			Click(tool, key);
			ListView macro = All(Unit(frm).DockableForms.OfType<FrmMacro>().Single()).OfType<ListView>().Single();
			// The macro list must hold exactly one row, whose Tag is a GUIMacroCommand wrapping
			// the RC68 command that the click added to the selected button.
			GUICommandRc68 cmd = (GUICommandRc68)((GUIMacroCommand)macro.Items.Cast<ListViewItem>().Single().Tag).Command;
			Assert.Equal(key.Key, cmd.RC68CommandCode);
			Assert.Equal(key.Name, cmd.Name);
		}
	}

	[Fact]
	public void AnOverlayThatDoesNotExistIsRefusedAndTheKeypadKeepsItsKeys()
	{
		using (FrmMain frm = Start<FrmMain>())
		{
			Rc68Tool tool = Rc68Tool(frm);
			Assert.Equal("A", tool.Overlay);
			List<GUIGTL> keys = tool.CurrentPage.GTLViews;
			// "G" is refused: the overlay stays "A", the key list keeps its identity and the
			// canvas still shows one graphic for each key.
			tool.Overlay = "G";
			Assert.Equal("A", tool.Overlay);
			Assert.Same(keys, tool.CurrentPage.GTLViews);
			Assert.Equal(keys.Count, tool.Canvas.GraphicCollection.Count);
		}
	}

	[Fact]
	public void PlayModeTestsTheMacroOfTheClickedButtonOnlyWhileOn()
	{
		StandIn device = StartDevice();
		using (FrmMain frm = Start<FrmMain>())
		{
			// Set again after Start, so the address is the one in place once the window's start-up
			// has finished.
			DevicePort.DefaultName = "127.0.0.1:" + device.Port;
			GUIGTL gtl = NewButton(frm);
			BaseUnitCtrl unit = Unit(frm);
			foreach (string code in new[] { "pwr", "play" })
			{
				GUICommand cmd = new GUICommand();
				cmd.Type = CommandDataType.IR;
				cmd.IR = Encoding.ASCII.GetBytes(code);
				// Adds two IR commands, in order, to macro 1 of the button.
				Assert.True(unit.ClientEngine.TxnEngine.AddCommand(gtl, 1, cmd));
			}
			unit.SelectGTL(null, gtl, null, false, false);
			// Selecting the button with Test Macros off sends nothing.
			Assert.Empty(device.Tests);
			frm.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripButton>()).First(b => b.Text == "Test Macros").PerformClick();
			unit.SelectGTL(null, gtl, null, false, false);
			// With Test Macros on, every command is sent in macro order, each recorded by the
			// device as "IR", a newline and its bytes.
			Assert.Equal(new[] { "IR\npwr", "IR\nplay" }, device.Tests.ConvertAll(Encoding.ASCII.GetString));
		}
		device.Stop();
	}

	[Fact]
	public void TestMacrosSendsTheGroupAndCommandCodesOfAnRc68Command()
	{
		StandIn device = StartDevice();
		using (FrmMain frm = Start<FrmMain>())
		{
			DevicePort.DefaultName = "127.0.0.1:" + device.Port;
			Item(frm.MainMenuStrip, "File", "New", "evMRC44").PerformClick();
			BaseUnitCtrl unit = Unit(frm);
			GUIGTL key = unit.CurrentPage.GTLViews[0];
			Click(unit, key);
			Rc68Tool tool = Rc68Tool(frm);
			GUIGTL rc68 = tool.CurrentPage.GTLViews[0];
			Click(tool, rc68);
			frm.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripButton>()).First(b => b.Text == "Test Macros").PerformClick();
			Click(unit, key);
			// The device receives one test: "IR", a newline, the group code (here 1) and the
			// clicked RC68 key's command code.
			Assert.Equal(new byte[] { (byte)'I', (byte)'R', (byte)'\n', 1, (byte)rc68.Key }, device.Tests.Single());
		}
		device.Stop();
	}

	[Fact]
	public void ProjectOptionsAndPasswordReachTheUnitAndTheProjectRecoveredFromItOpens()
	{
		StandIn device = StartDevice();
		using (FrmMain frm = Start<FrmMain>())
		{
			DevicePort.DefaultName = "127.0.0.1:" + device.Port;
			NewButton(frm);
			CBaseTxnEngine engine = Unit(frm).ClientEngine.TxnEngine;
			foreach (string item in new[] { "Transfer Project", "Transfer Options", "Transfer Password" })
				Answer(Ok, Item(frm.MainMenuStrip, "Unit", item).PerformClick);
			// After the three transfers the device holds exactly these three stored items.
			Assert.Equal(new[] { "OPTIONS", "PASSWORD", "PROJECT" }, device.Stored.Keys.OrderBy(k => k));
			Answer(Ok, Item(frm.MainMenuStrip, "File", "Recover Project", "X9").PerformClick);
			// Recovering replaces the engine. The project rebuilt from the device is an SP4 with
			// no file name in the title.
			Assert.NotSame(engine, Unit(frm).ClientEngine.TxnEngine);
			Assert.IsType<SP4>(Unit(frm));
			Assert.Equal("Universal Dragon - SPLCD 39g", frm.Text);
		}
		device.Stop();
	}

	[Fact]
	public void TheFirmwareFileChosenForTheUnitIsKeptByIt()
	{
		StandIn device = StartDevice();
		string file = Path.Combine(Path.GetTempPath(), "mrc44.fdl");
		File.WriteAllBytes(file, new byte[] { 0x46, 0x44, 0x00, 0xFF, 0x0A });
		using (FrmMain frm = Start<FrmMain>())
		{
			DevicePort.DefaultName = "127.0.0.1:" + device.Port;
			Answer(delegate(Form dialog)
			{
				// Progress windows get OK; any other modal is taken to be the file dialog. The
				// callback always returns false and keeps answering until the menu action returns.
				if (dialog is GUICommon.FrmCommProgress)
					Ok(dialog);
				else
				{
					Choose(dialog, file, "Open");
				}
				return false;
			}, Item(frm.MainMenuStrip, "Tools", "Firmware Update", "evMRC44", "Warm Upload").PerformClick);
			// The device must hold the chosen file's bytes exactly as written above.
			Assert.Equal(File.ReadAllBytes(file), device.Stored["FIRMWARE"]);
		}
		device.Stop();
	}

	[Fact]
	public void TheRf2IrConfigurationEditedInTheXtr39OptionsIsKeptByTheUnit()
	{
		StandIn device = StartDevice();
		using (FrmMain frm = Start<FrmMain>())
		{
			DevicePort.DefaultName = "127.0.0.1:" + device.Port;
			Item(frm.MainMenuStrip, "File", "New", "XTR39").PerformClick();
			int sentOn = 0;
			// Records the thread that finished sending; the final assert requires it to differ
			// from the test's UI thread.
			Unit(frm).ClientEngine.TxnEngine.Xfer.OnSendDataFinished += delegate { sentOn = System.Threading.Thread.CurrentThread.ManagedThreadId; };
			bool sent = false;
			int waits = 0;
			Answer(delegate(Form dialog)
			{
				OptionsXTR39 options = All(dialog).OfType<OptionsXTR39>().FirstOrDefault();
				if (options == null)
				{
					// Any modal other than the options dialog belongs to the transfer and is
					// confirmed with OK.
					Ok(dialog);
					return false;
				}
				if (sent)
				{
					// The transfer's own windows are answered above; the options close once the unit holds the configuration.
					bool done = device.Stored.ContainsKey("RFIR") || ++waits > 200;
					if (done)
						Click(dialog, "OK");
					return done;
				}
				sent = true;
				All(options).OfType<XTNameId>().Single().CurrentIDName = "Lounge";
				Button transfer = All(options).OfType<Button>().First(b => b.Text == "Transfer Configuration");
				((TabControl)transfer.Parent.Parent).SelectedTab = (TabPage)transfer.Parent;
				// The click is queued with BeginInvoke, so it runs after this tick returns rather
				// than inside it. Later ticks then keep answering the transfer's windows.
				dialog.BeginInvoke((Action)transfer.PerformClick);
				return false;
			}, Item(frm.MainMenuStrip, "Unit", "Options...").PerformClick);
			// The stored configuration is a BinaryFormatter image of a GUIRFIr, read back to check
			// the name typed into the options.
			GUIRFIr rfir = (GUIRFIr)new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Deserialize(new MemoryStream(device.Stored["RFIR"]));
			Assert.Equal("Lounge", rfir.Name);
			Assert.NotEqual(System.Threading.Thread.CurrentThread.ManagedThreadId, sentOn);
		}
		device.Stop();
	}

	[Fact]
	public void PreferencesAppliedAndFavoritesAddedAreKept()
	{
		using (FrmMain frm = Start<FrmMain>())
		{
			Item(frm.MainMenuStrip, "File", "New", "URC2").PerformClick();
			CDEGlobalEngine engine = Unit(frm).ClientEngine;
			bool warn = engine.WarnOnButtonOverlap;
			Answer(delegate(Form dialog)
			{
				All(dialog).OfType<CheckBox>().First(c => c.Text == "Warn when buttons overlap").Checked = !warn;
				Click(dialog, "Apply");
				dialog.Close();
				return true;
			}, Item(frm.MainMenuStrip, "Tools", "Preferences...").PerformClick);
			// A new engine reads the preference from the settings, so this checks that Apply
			// persisted the change and did not only change the open engine.
			Assert.Equal(!warn, new CDEGlobalEngine().WarnOnButtonOverlap);

			Answer(delegate(Form dialog)
			{
				All(dialog).OfType<TextBox>().First(t => t.Name == "txtLabel").Text = "Lounge";
				All(dialog).OfType<TextBox>().First(t => t.Name == "txtURL").Text = "http://localhost/lounge";
				Click(dialog, "OK");
				return true;
			}, Item(frm.MainMenuStrip, "Favorites", "Add to Favorites...").PerformClick);
			// The favorite appears in the Favorites menu under its label, with its URL kept in the
			// item's Tag.
			Assert.Equal("http://localhost/lounge", Item(frm.MainMenuStrip, "Favorites", "Lounge").Tag);
		}
	}
}
