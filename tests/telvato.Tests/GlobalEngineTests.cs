using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Threading;
using telvato;
using telvato.ManagedEnums;
using telvato.marshal;
using Xunit;

/// <summary>
/// The global engine keeps its settings and auto-recovery file under $XDG_CONFIG_HOME, here a temp folder, and sets
/// DevicePort.DefaultName: tests that set it too belong to the collection "DevicePort".
/// </summary>
[Collection("DevicePort")]
public class GlobalEngineTests
{
	static readonly string s_config = Path.Combine(Path.GetTempPath(), "telvato.Tests." + Guid.NewGuid().ToString("N"));

	static GlobalEngineTests()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", s_config);
	}

	static GUICommand Cmd(string name)
	{
		GUICommand cmd = new GUICommand();
		cmd.Name = name;
		cmd.Type = CommandDataType.IR;
		return cmd;
	}

	/// <summary>The unit, zones, options, preview and the GTLs of the current page with their macros.</summary>
	static string Describe(CBaseTxnEngine engine)
	{
		string text = engine.GetType().Name + engine.ZoneCount + engine.GUIOptions.GetType().Name + engine.Preview?.Size + engine.CurrentPage.Name;
		ArrayList macro = null;
		engine.OnDisplayMacro += delegate(ArrayList commands) { macro = commands; };
		foreach (GUIGTL gtl in engine.CurrentPage.GTLViews)
		{
			engine.RefreshMacroDisplay(gtl, 0);
			text += "|" + gtl.GetCoordinates(false) + string.Join(",", macro.ToArray());
		}
		return text;
	}

	[Fact]
	public void ProjectsOfTwoUnitsAreSavedAndOpenedAgainEqual()
	{
		CDEGlobalEngine engine = new CDEGlobalEngine();
		foreach (BaseUnitType unit in new[] { BaseUnitType.BaseUnitSPLCD39g, BaseUnitType.evMRC88 })
		{
			Assert.True(engine.NewProject(unit));
			if (unit == BaseUnitType.evMRC88)
				((CDETxnEngineMrc)engine.TxnEngine).SetExpandedSystem(true);
			else
			{
				GUIGTL gtl = new GUIGTL();
				gtl.SetCoordinates(new Rectangle(5, 6, 7, 8));
				engine.TxnEngine.CurrentPage.GTLViews.Add(gtl);
				Assert.True(engine.TxnEngine.AddCommand(gtl, 0, Cmd("Power")));
				engine.TxnEngine.Preview = new Bitmap(4, 3);
			}
			string saved = Describe(engine.TxnEngine), file = Path.GetTempFileName();
			Assert.True(engine.SaveProject(file));
			Assert.True(engine.NewProject(BaseUnitType.evMRC44));
			Assert.True(engine.OpenProject(file));
			Assert.Equal(file, engine.TxnEngine.ProjectName);
			Assert.Equal(saved, Describe(engine.TxnEngine));
			File.Delete(file);
		}
		Assert.Equal(16u, engine.TxnEngine.ZoneCount);
	}

	[Fact]
	public void EachUnitGetsTheEngineItsControlCastsTo()
	{
		CDEGlobalEngine engine = new CDEGlobalEngine();
		bool opened = false;
		BaseUnitType openedUnit = BaseUnitType.BU_Unknown;
		engine.ProjectOpenedEvent += delegate(bool bSuccess, BaseUnitType eBaseUnit) { opened = bSuccess; openedUnit = eBaseUnit; };
		var units = new (BaseUnitType, Type)[] {
			(BaseUnitType.evMRC44, typeof(CDETxnEngineMrc)), (BaseUnitType.evMRC88, typeof(CDETxnEngineMrc88)),
			(BaseUnitType.evMRC88m, typeof(CDETxnEngineMrc88m)), (BaseUnitType.BaseUnitSPLCD64v, typeof(CDETxnEngineSP4)),
			(BaseUnitType.PM110, typeof(CDETxnEngineSP3)), (BaseUnitType.XTR39, typeof(CDETxnEngineXTR39)),
			(BaseUnitType.REMOTE_RC68, typeof(CDETxnEngineRc68Remote)), (BaseUnitType.IRS232, typeof(CDETxnEngineIrRs232)),
			(BaseUnitType.RS232IR, typeof(CDETxnEngineRs232Ir)), (BaseUnitType.MAC1, typeof(CDETxnEngineMac1)),
			(BaseUnitType.URC2, typeof(CDETxnEngineUrc2)) };
		foreach (var (unit, type) in units)
		{
			Assert.True(engine.NewProject(unit));
			Assert.IsType(type, engine.TxnEngine);
			Assert.True(opened && openedUnit == unit);
		}
		Assert.False(engine.NewProject(BaseUnitType.X9));
		Assert.False(opened);
		Assert.IsType<CDETxnEngineUrc2>(engine.TxnEngine);
		Assert.IsType<CDETxnEngineRc68Remote>(engine.CreateRc68RemoteEngine());
		Assert.IsType<CDEPrjXferMrc44>(engine.TransferObject(BaseUnitType.evMRC44));
	}

	[Fact]
	public void SP3ModulesBringTheirKeysAndDropThoseOfTheModuleBefore()
	{
		CDEGlobalEngine engine = new CDEGlobalEngine();
		engine.NewProject(BaseUnitType.EM110_PM110);
		CDETxnEngineSP3 sp3 = (CDETxnEngineSP3)engine.TxnEngine;
		Assert.Equal(2u, sp3.SupportedModuleCount);
		sp3.AddModule(1, ModuleType.KM4);
		sp3.AddModule(2, ModuleType.KM8);
		sp3.AddModule(2, ModuleType.KM2);
		sp3.AddModule(3, ModuleType.KM2);
		sp3.AddModule(1, ModuleType.MMD2);
		Assert.Equal(6, sp3.CurrentPage.GTLViews.Count);
		Assert.Equal(ModuleType.KM2, sp3.GetModuleType(2));
		Assert.Equal(ModuleType.NONE, sp3.GetModuleType(3));
	}

	[Fact]
	public void AutoRecoveryWritesTheOpenProject()
	{
		CDEGlobalEngine engine = new CDEGlobalEngine();
		engine.NewProject(BaseUnitType.evMRC44);
		File.Delete(engine.AutoRecoveryFile);
		engine.AutoRecoveryEnabled = true;
		engine.AutoRecoveryInterval = 0;
		for (int i = 0; i < 50 && !File.Exists(engine.AutoRecoveryFile); i++)
			Thread.Sleep(100);
		engine.NewProject(BaseUnitType.XTR39);
		Assert.True(engine.OpenProject(engine.AutoRecoveryFile));
		Assert.IsType<CDETxnEngineMrc>(engine.TxnEngine);
	}

	[Fact]
	public void SettingsAreWrittenAndReadBack()
	{
		CDEGlobalEngine engine = new CDEGlobalEngine();
		engine.SerialPort = 7;
		engine.WarnOnButtonOverlap = false;
		engine.AutoRecoveryEnabled = false;
		engine.AutoRecoveryInterval = 45;
		engine.GUIAppDirectories.SetDirectoryName(AppDirectoryType.appDirMrc, Path.Combine(s_config, "icon.bmp"));
		Assert.True(engine.CreateShortcut("Home page", "http://localhost/"));

		CDEGlobalEngine read = new CDEGlobalEngine();
		Assert.Equal(7u, read.SerialPort);
		Assert.False(read.WarnOnButtonOverlap || read.AutoRecoveryEnabled);
		Assert.Equal(45u, read.AutoRecoveryInterval);
		Assert.Equal(s_config, read.GUIAppDirectories.GetDirectoryName(AppDirectoryType.appDirMrc));
		Assert.Equal("http://localhost/", read.Favorites["Home page"]);
		Assert.Equal("/dev/ttyS7", DevicePort.DefaultName);
	}
}
