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
	static FrmMainTests()
	{
		// The settings file goes to a folder of the tests' own.
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Path.GetTempPath(), "DragonGUI.Tests"));
	}

	static T Start<T>(params string[] args) where T : FrmMain, new()
	{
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
			item = items.OfType<ToolStripMenuItem>().First(i => i.Text.Replace("&", "") == text);
			items = item.DropDownItems;
		}
		return item;
	}

	internal static IEnumerable<Control> All(Control root)
	{
		return new[] { root }.Concat(root.Controls.Cast<Control>().SelectMany(All));
	}

	static BaseUnitCtrl Unit(Form frm)
	{
		return All(frm).OfType<BaseUnitCtrl>().First();
	}

	static void Click(Control root, string text)
	{
		All(root).OfType<Button>().First(b => b.Text == text).PerformClick();
	}

	/// <summary>Runs the action and lets answer work the modal windows it opens until answer returns true.</summary>
	internal static void Answer(Func<Form, bool> answer, Action action)
	{
		Timer timer = new Timer();
		timer.Interval = 50;
		timer.Tick += delegate
		{
			Form modal = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
			if (modal != null && answer(modal))
				timer.Stop();
		};
		timer.Start();
		action();
		timer.Stop();
	}

	static StandIn StartDevice()
	{
		StandIn device = new StandIn(0, null);
		device.Start();
		DevicePort.DefaultName = "127.0.0.1:" + device.Port;
		return device;
	}

	/// <summary>A new SP LCD project with a text button on its page, the button selected.</summary>
	static GUIGTL NewButton(FrmMain frm)
	{
		Item(frm.MainMenuStrip, "File", "New", "BaseUnitSPLCD39g").PerformClick();
		BaseUnitCtrl unit = Unit(frm);
		CDETxnEngineSP4 engine = (CDETxnEngineSP4)unit.ClientEngine.TxnEngine;
		GUIGTL gtl = engine.CreateTextGTL(new Point(10, 10), false, false, engine.CurrentPage);
		unit.DisplayInitialPage();
		unit.SelectGTL(null, gtl, null, false, false);
		return gtl;
	}

	[Fact]
	public void BothProgramsOpenTheProjectFileNamedAtTheStartAndSaveWritesItBack()
	{
		string file = Path.Combine(Path.GetTempPath(), "start.ddp");
		CDEGlobalEngine engine = new CDEGlobalEngine();
		Assert.True(engine.NewProject(BaseUnitType.BaseUnitSPLCD39g));
		engine.TxnEngine.UniversalPage.SetBackground(new Bitmap(320, 240), Size.Empty);
		Assert.True(engine.SaveProject(file));
		string title = null;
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
			File.Delete(file);
			Item(frm.MainMenuStrip, "File", "Save").PerformClick();
			Assert.True(File.Exists(file));
		}
		using (FrmEditorMain frm = Start<FrmEditorMain>(file))
			Assert.Equal(file, Assert.IsType<DragonGUI.Editor.Editor>(Unit(frm)).ClientEngine.TxnEngine.ProjectName);
	}

	[Fact]
	public void ANewProjectOfEachUnitTypeOpensInItsControlWithItsFormsDocked()
	{
		using (FrmMain frm = Start<FrmMain>())
		{
			foreach (ToolStripItem item in Item(frm.MainMenuStrip, "File", "New").DropDownItems)
			{
				item.PerformClick();
				string name = item.Text;
				Type control = name == "evMRC44" ? typeof(Mrc44) : name.StartsWith("evMRC88") ? typeof(Mrc88)
					: name.Contains("SPLCD") || name.StartsWith("Gen") ? typeof(SP4) : name.StartsWith("XTR39") ? typeof(XTR39)
					: name == "REMOTE_RC68" ? typeof(Rc68) : name == "IRS232" ? typeof(IrRs232) : name == "RS232IR" ? typeof(Rs232Ir)
					: name == "URC2" || name == "MAC1" ? typeof(Urc2) : typeof(SP3);
				BaseUnitCtrl unit = Unit(frm);
				Assert.Equal(control, unit.GetType());
				Assert.Equal(name, unit.ClientEngine.TxnEngine.BaseUnit.ToString());
				Assert.All(unit.DockableForms.Cast<Form>(), f => Assert.IsType<TabPage>(f.Parent));
				if (name == "evMRC88")
				{
					IEnumerable<string> status = All(frm).OfType<StatusStrip>().Single().Items.Cast<ToolStripItem>().Select(i => i.Text ?? "");
					for (DateTime until = DateTime.Now.AddSeconds(10); !status.Any(t => t.StartsWith("Icons: ")) && DateTime.Now < until; )
						Application.DoEvents();
					Assert.EndsWith(" of 64", status.Single(t => t.StartsWith("Icons: ")));
				}
			}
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
				All(dialog).OfType<BriviLix>().First().GroupCode = 5;
				Click(dialog, "OK");
				return true;
			}, Item(frm.MainMenuStrip, "Unit", "Options...").PerformClick);
			Assert.Equal(5u, Unit(frm).ClientEngine.TxnEngine.GUIOptions.GetZoneOptions(1).Rc68DisplayGroupCode);
		}
	}

	[Fact]
	public void Rc68ToolKeysAddTheirCommandToTheSelectedButton()
	{
		using (FrmMain frm = Start<FrmMain>())
		{
			GUIGTL gtl = NewButton(frm);
			Item(frm.MainMenuStrip, "Tools", "RC68 Tool").PerformClick();
			Rc68Tool tool = frm.OwnedForms.SelectMany(All).OfType<Rc68Tool>().Single();
			tool.SelectGTL(null, new GUIGTL(), null, false, false);
			Assert.True(gtl.GetHasCommands(1, true));
		}
	}

	[Fact]
	public void PlayModeTestsTheMacroOfTheClickedButtonOnlyWhileOn()
	{
		StandIn device = StartDevice();
		using (FrmMain frm = Start<FrmMain>())
		{
			DevicePort.DefaultName = "127.0.0.1:" + device.Port;
			GUIGTL gtl = NewButton(frm);
			BaseUnitCtrl unit = Unit(frm);
			GUICommand cmd = new GUICommand();
			cmd.Type = CommandDataType.IR;
			cmd.IR = Encoding.ASCII.GetBytes("pwr");
			Assert.True(unit.ClientEngine.TxnEngine.AddCommand(gtl, 1, cmd));
			unit.SelectGTL(null, gtl, null, false, false);
			Assert.Empty(device.Tests);
			frm.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripButton>()).First(b => b.Text == "Test Macros").PerformClick();
			unit.SelectGTL(null, gtl, null, false, false);
			Assert.Equal("IR\npwr", Encoding.ASCII.GetString(device.Tests.Single()));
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
			Func<Form, bool> ok = delegate(Form dialog)
			{
				Button btnOk = All(dialog).OfType<Button>().First(b => b.Text == "OK");
				if (btnOk.Enabled)
					btnOk.PerformClick();
				return btnOk.Enabled;
			};
			foreach (string item in new[] { "Transfer Project", "Transfer Options", "Transfer Password" })
				Answer(ok, Item(frm.MainMenuStrip, "Unit", item).PerformClick);
			Assert.Equal(new[] { "OPTIONS", "PASSWORD", "PROJECT" }, device.Stored.Keys.OrderBy(k => k));
			Answer(ok, Item(frm.MainMenuStrip, "File", "Recover Project", "X9").PerformClick);
			Assert.NotSame(engine, Unit(frm).ClientEngine.TxnEngine);
			Assert.IsType<SP4>(Unit(frm));
			Assert.Equal("Universal Dragon - SPLCD 39g", frm.Text);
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
			Assert.Equal(!warn, new CDEGlobalEngine().WarnOnButtonOverlap);

			Answer(delegate(Form dialog)
			{
				All(dialog).OfType<TextBox>().First(t => t.Name == "txtLabel").Text = "Lounge";
				All(dialog).OfType<TextBox>().First(t => t.Name == "txtURL").Text = "http://localhost/lounge";
				Click(dialog, "OK");
				return true;
			}, Item(frm.MainMenuStrip, "Favorites", "Add to Favorites...").PerformClick);
			Assert.Equal("http://localhost/lounge", Item(frm.MainMenuStrip, "Favorites", "Lounge").Tag);
		}
	}

	[Fact]
	public void RF2IRConfigurationIsSentOffTheWindowsThread()
	{
		StandIn device = StartDevice();
		using (FrmMain frm = Start<FrmMain>())
		{
			DevicePort.DefaultName = "127.0.0.1:" + device.Port;
			Item(frm.MainMenuStrip, "File", "New", "XTR39").PerformClick();
			CBaseTxnEngine engine = Unit(frm).ClientEngine.TxnEngine;
			int sentOn = 0;
			bool transferred = false;
			engine.Xfer.OnSendDataFinished += delegate { sentOn = System.Threading.Thread.CurrentThread.ManagedThreadId; };
			Answer(delegate(Form dialog)
			{
				Button transfer = All(dialog).OfType<Button>().FirstOrDefault(b => b.Text == "Transfer Configuration");
				Button button = transfer != null && !transferred ? transfer : All(dialog).OfType<Button>().First(b => b.Text == "OK");
				if (button == transfer)
					((TabControl)transfer.Parent.Parent).SelectedTab = (TabPage)transfer.Parent;
				transferred |= button == transfer;
				// Clicked after the tick, so that the windows it opens get ticks of their own.
				if (button.Enabled)
					dialog.BeginInvoke(new Action(button.PerformClick));
				return false;
			}, Item(frm.MainMenuStrip, "Unit", "Options...").PerformClick);
			Assert.True(device.Stored.ContainsKey("RFIR"));
			Assert.NotEqual(System.Threading.Thread.CurrentThread.ManagedThreadId, sentOn);
		}
		device.Stop();
	}
}
