/*
 * Tests of single unit controls, each opened on a fresh engine project without the main window.
 * Unit builds the control, Show opens its options page in a window of its own, Ok presses that
 * page's OK button, and Dismiss closes whatever modal box an action raises and reports its title.
 * Most tests follow the same round trip: put values into the engine's GUIOptions, show the page,
 * check that its controls read them, change the controls, press OK and check that the options
 * object now holds the new values. A null title from Dismiss means the action opened no box.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using CalveRio;
using DragonGUI.BCI;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using AldaRex;
using BaseUnit;
using GarneTro;
using QuasaVo;
using SelvaRa;
using TalnoNix;
using telvato;
using telvato.BaseOptions;
using telvato.ManagedEnums;
using telvato.marshal;
using WelraVo;
using XTMac1;
using XTRs232Ir;
using XTSmartpad3;
using XTUrc2;
using XTXTR39;
using Xunit;
using ZenroRa;

/// <summary>The unit controls and the controls their jobs are built of, each driven through the job's own code.</summary>
public class ControlTests
{
	/// <summary>
	/// A static constructor runs once, before the first test of the class, so the variable is
	/// already set when any engine or control reads its configuration folder.
	/// </summary>
	static ControlTests()
	{
		// Points XDG_CONFIG_HOME at a folder under the temp path, so that code locating its
		// configuration folder through that variable reads and writes there rather than in the
		// user's own folder.
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "DragonGUI.Tests"));
	}

	/// <summary>A new project of the unit type, opened in the control as FrmMain opens it.</summary>
	static T Unit<T>(BaseUnitType type) where T : BaseUnitCtrl, new()
	{
		CDEGlobalEngine engine = new CDEGlobalEngine();
		// Assert.True makes a failed project creation stop the test here, before a control is
		// wired to an engine that has no project.
		Assert.True(engine.NewProject(type));
		T unit = new T();
		unit.ClientEngine = engine;
		unit.StatusStrip = new StatusStrip();
		// Initialize is called last, once ClientEngine and StatusStrip have been assigned, so it
		// runs with both in place.
		unit.Initialize();
		return unit;
	}

	/// <summary>Shows the options page in a window of its own, as FrmOptions does, so that its Load runs; fails on an error there.</summary>
	static Form Show(BaseOptions options)
	{
		Exception error = null;
		// The ?? keeps only the first error, so a later error from the same Show cannot hide the
		// one that caused it.
		System.Threading.ThreadExceptionEventHandler onError = (s, e) => error = error ?? e.Exception;
		Form frm = new Form();
		frm.Controls.Add(options);
		// The handler is attached only around Show, the call during which the page's Load runs,
		// and it is removed straight afterwards.
		Application.ThreadException += onError;
		frm.Show();
		Application.ThreadException -= onError;
		if (error != null)
			throw new TargetInvocationException(error);
		return frm;
	}

	/// <summary>Runs the action, closing the modal window it opens; returns that window's title.</summary>
	static string Dismiss(Action action)
	{
		string title = null;
		// This is the Windows Forms timer, whose Tick runs on the UI thread; it fires while the
		// modal box's own message loop runs inside action(), which is what lets it close the box.
		using (Timer timer = new Timer())
		{
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// Takes the last open modal form every 50 ms and closes it. If several boxes open
				// in turn, each one is closed and title ends up holding the last one's text.
				Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
				if (modal != null)
				{
					title = modal.Text;
					modal.Close();
				}
			};
			timer.Start();
			// Blocks until the action returns, which for an action that shows a box is after the
			// timer has closed it; disposing the timer at the end of the using block stops it.
			action();
		}
		return title;
	}

	/// <summary>The macro list of the unit's docked macro form, showing the macro of the GTL, selected on the page shown anew.</summary>
	static ListView ShowMacro(BaseUnitCtrl unit, GUIGTL gtl)
	{
		unit.DisplayInitialPage();
		// The page is shown anew first, so the GTL can be selected on it and the macro form
		// follows that selection.
		unit.SelectGTL(null, gtl, null, false, false);
		FrmMacro frm = unit.DockableForms.OfType<FrmMacro>().Single();
		// The docked form is shown so that its controls exist and the macro list has been filled.
		frm.Show();
		return FrmMainTests.All(frm).OfType<ListView>().Single();
	}

	static void Ok(Control options)
	{
		// First, not Single, is used because more than one OK button may be found among the
		// control's descendants.
		FrmMainTests.All(options).OfType<Button>().First(b => b.Text == "OK").PerformClick();
	}

	[Fact]
	public void SP4RouterSettingsAreReadFromTheOptionsAndWrittenBackOnOk()
	{
		// The first show and OK run on the defaults alone and are expected to open no box.
		using (SP4 unit = Unit<SP4>(BaseUnitType.BaseUnitSPLCD39g))
		{
			GUIOptionsSP4 options = (GUIOptionsSP4)unit.ClientEngine.TxnEngine.GUIOptions;
			BaseOptions page = unit.OptionsCtrl;
			using (Show(page))
				Assert.Null(Dismiss(() => Ok(page)));
			options.RouterEnabled = true;
			options.RouterDefaultPortEnabled = true;
			options.RouterDefaultPort = 3;
			// The settings are fetched, changed and passed back through SetRouterRs232Settings, so
			// the new baud rate is stored for port 2 without relying on whether
			// GetRouterRs232Settings returns the stored object.
			GUIRs232Settings port2 = options.GetRouterRs232Settings(2);
			port2.BaudRate = RS232BaudRateType.BaudRate38400;
			options.SetRouterRs232Settings(2, port2);
			// OptionsCtrl is read again, so the page shown next reads the values just set.
			page = unit.OptionsCtrl;
			using (Show(page))
			{
				XTRs232RouterSettings router = FrmMainTests.All(page).OfType<XTRs232RouterSettings>().Single();
				Assert.True(router.RouterEnabled);
				Assert.Equal(3u, router.DefaultPort);
				ComboBox ports = FrmMainTests.All(router).OfType<ComboBox>().Single(c => c.Name == "cmbPort");
				// The port list holds nine entries; index 3 is the one that shows port 2's
				// settings, as the 38400 baud assertion right after selecting it confirms.
				Assert.Equal(9, ports.Items.Count);
				ports.SelectedIndex = 3;
				Assert.Equal(RS232BaudRateType.BaudRate38400, router.eBaudRate);
				router.eBaudRate = RS232BaudRateType.BaudRate19200;
				router.DefaultPort = 5;
				FrmMainTests.All(page).OfType<TextBox>().Single(t => t.Name == "txtPassword").Text = "1234567890";
				Assert.Null(Dismiss(() => Ok(page)));
			}
			// These checks run after the page is closed, against the options object itself, so
			// they show what OK wrote back and not what the controls display.
			Assert.Equal("1234567890", options.PasswordOptions.Password);
			Assert.Equal(5u, options.RouterDefaultPort);
			Assert.Equal(RS232BaudRateType.BaudRate19200, options.GetRouterRs232Settings(2).BaudRate);
		}
	}

	[Fact]
	public void Mrc88mOptionsOfferTheMrc88sAndKeepTheXIS100OnItsPortAndTheIPortsSourceOnOk()
	{
		using (Mrc88 unit = Unit<Mrc88>(BaseUnitType.evMRC88m))
		{
			GUIOptionsMrc88m options = (GUIOptionsMrc88m)unit.ClientEngine.TxnEngine.GUIOptions;
			BaseOptions page = unit.OptionsCtrl;
			using (Show(page))
			{
				Assert.NotEmpty(FrmMainTests.All(page).OfType<ComboBox>().Single(c => c.Name == "cmbBackLight").Items);
				CheckBox hd88 = FrmMainTests.All(page).OfType<CheckBox>().Single(c => c.Name == "chkHD88Enabled");
				hd88.Checked = true;
				// The HD88 box is checked and then cleared again, so its change handler runs in
				// both directions while the options end up as before.
				hd88.Checked = false;
				FrmMainTests.All(page).OfType<XTXIS100OptionsMrc88m>().Single().Controls.Find("chkEnabled", true).OfType<CheckBox>().Single().Checked = true;
				XTIPortOptionsMrc88 iPort = FrmMainTests.All(page).OfType<XTIPortOptionsMrc88>().Single();
				iPort.Controls.Find("chkEnabled", true).OfType<CheckBox>().Single().Checked = true;
				iPort.Controls.Find("chkSourceConnected", true).OfType<CheckBox>().Single().Checked = true;
				Ok(page);
			}
			// GetDriverPort takes these values by ref, so they must be initialised locals; the
			// test uses only its return value, true when a port is found for the XIS100 driver.
			bool bSystemPort = false, bRouterPort = false;
			int systemPort = 0, routerPort = 0;
			Assert.True(options.XIS100Settings.Enabled);
			// iPort 1's source becomes 1 once the source-connected box is checked and OK is
			// pressed.
			Assert.Equal(1, options.GetIPortSettings(1).Source);
			Assert.True(options.Rs232Options.GetDriverPort(ref bSystemPort, ref systemPort, ref bRouterPort, ref routerPort, DriverType.DRV_XIS100, 0));
		}
	}

	/// <summary>Paging options read after an External source keep their own switch type.</summary>
	[Fact]
	public void Mrc88PagingOptionsReadAfterAnExternalSourceKeepTheirSwitchType()
	{
		using (Form frm = new Form())
		{
			XTPagingOptionsMrc88 paging = new XTPagingOptionsMrc88();
			frm.Controls.Add(paging);
			// The form is shown so the paging control's child controls are created before options
			// are read into it.
			frm.Show();
			// An External source is read first; the second read with Source2 must then restore
			// AudioVideo, so a switch type left over from the External read would fail the check
			// on the saved copy.
			paging.ReadOptions(new GUIPagingOptions { Enabled = true, AudioSourceType = PagingAudioSourceType.External, SwitchType = PagingSwitchType.None });
			paging.ReadOptions(new GUIPagingOptions { Enabled = true, AudioSourceType = PagingAudioSourceType.Source2, SwitchType = PagingSwitchType.AudioVideo });
			GUIPagingOptions saved = new GUIPagingOptions();
			paging.SaveOptions(saved);
			Assert.Equal(PagingSwitchType.AudioVideo, saved.SwitchType);
		}
	}

	[Fact]
	public void TheMrc88Rs232TabListsItsCommandsByName()
	{
		using (Mrc88 unit = Unit<Mrc88>(BaseUnitType.evMRC88))
		{
			TreeView list = FrmMainTests.All(unit).OfType<XTRs232Commands>().Single().Controls.OfType<TreeView>().Single();
			// Expects sixteen nodes, "RS232 Command 1" to "RS232 Command 16", in that order.
			Assert.Equal(Enumerable.Range(1, 16).Select(n => "RS232 Command " + n), list.Nodes.Cast<TreeNode>().Select(node => node.Text));
		}
	}

	[Fact]
	public void SP3BankTrackingIsRefusedWhileTwoSourcesShareABankAndSavedOnceTheyDoNot()
	{
		using (SP3 unit = Unit<SP3>(BaseUnitType.LM110))
		{
			BaseOptions page = unit.OptionsCtrl;
			using (Show(page))
			{
				ComboBox[] banks = FrmMainTests.All(page).OfType<XTBankTrack>().Single().Controls.OfType<ComboBox>().ToArray();
				// Both source combos get index 2, which puts two sources on the same bank; OK must
				// then show the "Bank Tracking" box and save nothing, so source 1 still has no
				// bank.
				banks[0].SelectedIndex = 2;
				banks[1].SelectedIndex = 2;
				Assert.Equal("Bank Tracking", Dismiss(() => Ok(page)));
				GUIOptionsBankTracking options = ((CDETxnEngineSP3)unit.ClientEngine.TxnEngine).GetGUIOptions(0).BankTrackingOptions;
				Assert.Null(options.GetBankBySource(1));
				// With index 3 on the second combo the banks differ and OK goes through without a
				// box. The result 2, 3, 0 for sources 1 to 3 fits an index that equals the bank
				// number, with the untouched third combo left at 0.
				banks[1].SelectedIndex = 3;
				Assert.Null(Dismiss(() => Ok(page)));
				Assert.Equal(new uint[] { 2, 3, 0 }, new uint[] { 1, 2, 3 }.Select(source => options.GetBankBySource(source).Bank));
			}
		}
	}

	[Fact]
	public void AZoneChosenOnTheMrc44ZoneBarIsSelectedInTheEngine()
	{
		using (Mrc44 unit = Unit<Mrc44>(BaseUnitType.evMRC44))
		{
			CDETxnEngineMrc engine = (CDETxnEngineMrc)unit.ClientEngine.TxnEngine;
			RadioButton[] zones = FrmMainTests.All(unit).OfType<XTMrcZones>().Single().Controls.OfType<RadioButton>().ToArray();
			// One radio button per zone; SelectedZone counts from 1, hence the -1 when indexing
			// the array.
			Assert.Equal((int)engine.ZoneCount, zones.Length);
			Assert.True(zones[engine.SelectedZone - 1].Checked);
			// Clicking the third button, index 2, selects zone 3.
			zones[2].PerformClick();
			Assert.Equal(3u, engine.SelectedZone);
		}
	}

	[Fact]
	public void TheDockedMacroListShowsTheSelectedButtonsMacroAddsDelaysAndRepeatsThroughItsPropertyGrid()
	{
		using (SP4 unit = Unit<SP4>(BaseUnitType.BaseUnitSPLCD39g))
		{
			CDETxnEngineSP4 engine = (CDETxnEngineSP4)unit.ClientEngine.TxnEngine;
			// Creates a text GTL on the current page and gives it one IR command in tier 1, so the
			// macro list should start with exactly one entry.
			GUIGTL gtl = engine.CreateTextGTL(new System.Drawing.Point(10, 10), false, false, engine.CurrentPage);
			GUICommand cmd = new GUICommand();
			cmd.Type = CommandDataType.IR;
			cmd.IR = Encoding.ASCII.GetBytes("pwr");
			Assert.True(engine.AddCommand(gtl, 1, cmd));
			unit.DisplayInitialPage();
			unit.SelectGTL(null, gtl, null, false, false);
			FrmMacro frm = unit.DockableForms.OfType<FrmMacro>().Single();
			frm.Show();
			ListView macro = FrmMainTests.All(frm).OfType<ListView>().Single();
			Assert.Single(macro.Items);
			ToolStrip bar = FrmMainTests.All(frm).OfType<ToolStrip>().Single(t => t.Items.OfType<ToolStripUpDown>().Any());
			// The up-down value 4 makes the delay button add a delay of 4000, so the value is
			// entered in whole units and stored multiplied by 1000.
			bar.Items.OfType<ToolStripUpDown>().Single().NumericUpDown.Value = 4;
			bar.Items["tsBtnDelay"].PerformClick();
			Assert.Equal(2, macro.Items.Count);
			Assert.Equal(4000m, ((GUICommandDelay)((GUIMacroCommand)macro.Items[1].Tag).Command).DelayValue);
			macro.Items[0].Selected = true;
			// With the first item selected, the property grid shows a PropertyBag, whose
			// properties are read and set through TypeDescriptor as the grid itself would.
			object bag = FrmMainTests.All(frm).OfType<PropertyGrid>().Single().SelectedObject;
			Assert.IsType<PropertyBag>(bag);
			PropertyDescriptorCollection props = TypeDescriptor.GetProperties(bag);
			Assert.Equal("IR", props["Type"].GetValue(bag));
			// Repeat is set from the string "3" and lands on the command as the number 3.
			props["Repeat"].SetValue(bag, "3");
			Assert.Equal(3, ((GUIMacroCommand)macro.Items[0].Tag).Command.Repeat);
		}
	}

	[Fact]
	public void AZoneOrAPortChosenForAnMrc88MacroCommandRoutesIt()
	{
		using (Mrc88 unit = Unit<Mrc88>(BaseUnitType.evMRC88))
		{
			CBaseTxnEngine engine = unit.ClientEngine.TxnEngine;
			// The GTL is built by hand, with coordinates and a graphic, and added to the current
			// page, so the MRC88 control has a button it can draw and select.
			GUIGTL gtl = new GUIGTL();
			gtl.SetCoordinates(new System.Drawing.Rectangle(5, 5, 30, 20));
			gtl.AddGraphic(new System.Drawing.Bitmap(30, 20));
			engine.CurrentPage.GTLViews.Add(gtl);
			// One ordinary command and one user RS232 command are added, so each routing menu has
			// an item it applies to.
			foreach (CommandDataType type in new[] { CommandDataType.CDT_COMMAND, CommandDataType.CDT_USER_RS232 })
			{
				GUICommand cmd = new GUICommand();
				cmd.Name = "Power";
				cmd.Type = type;
				Assert.True(engine.AddCommand(gtl, 1, cmd));
			}
			ListView macro = ShowMacro(unit, gtl);
			macro.Items[0].Selected = true;
			((ToolStripComboBox)FrmMainTests.Item(macro.ContextMenuStrip, "IR In Zone").DropDownItems[0]).SelectedIndex = 3;
			Assert.Equal("Power ->Zne 3", macro.Items[0].Text);
			// The first item is deselected before the second is selected, so the RS232 menu acts
			// only on the RS232 command.
			macro.Items[0].Selected = false;
			macro.Items[1].Selected = true;
			FrmMainTests.Item(macro.ContextMenuStrip, "RS232 Output", "Expanded Port").PerformClick();
			Assert.Equal(1u, ((GUIMacroCommand)macro.Items[1].Tag).Command.Router.SystemPort);
		}
	}

	[Fact]
	public void AnExportedPaletteImportsBack()
	{
		// A folder name made unique with a GUID keeps this run's palette apart from any earlier
		// run's files.
		string dir = Path.Combine(Path.GetTempPath(), "palette" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		CDEBCI bci = new CDEBCI(dir);
		Assert.True(bci.AddBrand("RCA") && bci.AddComponent("RCA", "VCR"));
		using (FrmExportPalette frm = new FrmExportPalette(bci))
		{
			frm.PalettePath = dir;
			frm.Show();
			// The export writes the palette files into dir, where the import below picks them up
			// again.
			FrmMainTests.All(frm).OfType<Button>().Single(b => b.Text == "Export").PerformClick();
		}
		bool imported = false;
		// ImportBCI reports through events; the finish event sets this handle, and the test waits
		// on it for up to 10 seconds.
		System.Threading.ManualResetEvent done = new System.Threading.ManualResetEvent(false);
		// Each progress event overwrites imported, so the assertion checks the success flag of the
		// last report.
		bci.ImportBCIProgressEvent += delegate(string file, uint percent, bool success) { imported = success; };
		bci.ImportBCIFinishEvent += delegate { done.Set(); };
		// Every exported file except the palette file itself is imported.
		bci.ImportBCI(new System.Collections.ArrayList(Directory.GetFiles(dir).Where(f => f != Path.Combine(dir, CDEBCI.PALETTE_FILE)).ToArray()));
		Assert.True(done.WaitOne(10000));
		Assert.True(imported);
	}

	[Fact]
	public void BankTrackingChosenInTheGridIsAppliedAndABankHeldByAnotherSourceIsAskedAbout()
	{
		using (SP4 unit = Unit<SP4>(BaseUnitType.BaseUnitSPLCD39g))
		using (GTLViewPropertyGrid grid = new GTLViewPropertyGrid())
		{
			CDETxnEngineSP4 engine = (CDETxnEngineSP4)unit.ClientEngine.TxnEngine;
			grid.ClientEngine = unit.ClientEngine;
			grid.InitializePropertyBags(false);
			// apply shows the GTL in the grid, checks that the bank is one of the choices offered
			// for "Bank Tracking", sets it and returns the title of any box that Apply then
			// raises, or null if none.
			Func<GUIGTL, string, string> apply = delegate(GUIGTL gtl, string bank)
			{
				grid.DisplayPropertyGTL(gtl, gtl);
				// First picks the grid currently holding a PropertyBag, since the control contains
				// more than one PropertyGrid.
				PropertyGrid view = FrmMainTests.All(grid).OfType<PropertyGrid>().First(g => g.SelectedObject is PropertyBag);
				PropertyDescriptor prop = TypeDescriptor.GetProperties(view.SelectedObject)["Bank Tracking"];
				Assert.Contains(bank, prop.Converter.GetStandardValues().Cast<string>());
				prop.SetValue(view.SelectedObject, bank);
				return Dismiss(grid.Apply);
			};
			// Two text GTLs created the same way, one under the other, so that both can track a
			// bank.
			GUIGTL first = engine.CreateTextGTL(new System.Drawing.Point(10, 10), true, false, engine.CurrentPage);
			GUIGTL second = engine.CreateTextGTL(new System.Drawing.Point(10, 60), true, false, engine.CurrentPage);
			Assert.Null(apply(first, "Bank 2"));
			// Asking the second GTL for the bank the first already holds raises the "Bank
			// Tracking" box; Dismiss closes it, and afterwards the first keeps bank 2 while the
			// second has no bank.
			Assert.Equal("Bank Tracking", apply(second, "Bank 2"));
			Assert.Equal(2u, engine.GetGTLBank(first).BankNumber);
			Assert.Null(engine.GetGTLBank(second));
		}
	}

	[Fact]
	public void Mrc44ZoneLinksLockoutsAndContrastsAreReadFromTheOptionsAndSavedOnOk()
	{
		using (Mrc44 unit = Unit<Mrc44>(BaseUnitType.evMRC44))
		{
			GUIOptionsMrc44 options = (GUIOptionsMrc44)unit.ClientEngine.TxnEngine.GUIOptions;
			// Zone 2 is linked to zone 1, so the second link combo (index 1, for zone 2) must show
			// index 1.
			options.ZoneLinkingOptions[2u] = 1u;
			// Zone 1 gets 5, which the cells below show as 1 + 4: the first and third cells
			// checked, the second and fourth clear.
			options.MonitorLockoutOptions[1u] = 5u;
			((GUIZoneMrc44Options)options.GetZoneOptions(2)).PrimaryKeypadContrast = 40;
			BaseOptions page = unit.OptionsCtrl;
			using (Show(page))
			{
				ComboBox[] links = FrmMainTests.All(page).OfType<XTZoneLink>().Single().Controls.OfType<ComboBox>().ToArray();
				Assert.Equal(1, links[1].SelectedIndex);
				links[2].SelectedIndex = 1;
				// Only the cells with empty text are taken, leaving out the labelled check boxes.
				CheckBox[] cells = FrmMainTests.All(page).OfType<XTMonitorLockout>().Single().Controls.OfType<CheckBox>().Where(c => c.Text == "").ToArray();
				Assert.Equal(new[] { true, false, true, false }, cells.Take(4).Select(c => c.Checked));
				// cells[5] becomes 2 for zone 2 after OK; together with the first row this fits
				// four cells per zone, one cell for each bit, lowest bit first.
				cells[5].Checked = true;
				Ok(page);
			}
			// Zone 1 is unlinked (0), zone 2 keeps its link to 1 and zone 3 picks up the link to 1
			// set through the third combo.
			Assert.Equal(new object[] { 0u, 1u, 1u }, new[] { 1u, 2u, 3u }.Select(zone => options.ZoneLinkingOptions[zone]));
			Assert.Equal(new object[] { 5u, 2u }, new[] { 1u, 2u }.Select(zone => options.MonitorLockoutOptions[zone]));
			Assert.Equal(40u, ((GUIZoneMrc44Options)options.GetZoneOptions(2)).PrimaryKeypadContrast);
		}
	}
}
