/*
 * Drives the global engine, which picks a transaction engine for the base unit of each new or
 * opened project. The tests cover a unit that is refused, changing SP3 modules, and auto-recovery,
 * which writes the open project to a file that can be opened again.
 */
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

	/// <summary>
	/// A static constructor runs before the first instance is made, so every engine in this class
	/// reads the temp config folder.
	/// </summary>
	static GlobalEngineTests()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", s_config);
	}

	[Fact]
	public void AUnitWithoutAnEngineIsRefusedAndTheOpenProjectStays()
	{
		CDEGlobalEngine engine = new CDEGlobalEngine();
		bool opened = false;
		engine.ProjectOpenedEvent += delegate(bool bSuccess, BaseUnitType eBaseUnit) { opened = bSuccess; };
		Assert.True(engine.NewProject(BaseUnitType.URC2));
		Assert.True(opened);
		// X9 is refused: the event reports false, and the URC2 engine and its project stay open.
		Assert.False(engine.NewProject(BaseUnitType.X9));
		Assert.False(opened);
		Assert.IsType<CDETxnEngineUrc2>(engine.TxnEngine);
	}

	[Fact]
	public void SP3ModulesBringTheirKeysAndDropThoseOfTheModuleBefore()
	{
		CDEGlobalEngine engine = new CDEGlobalEngine();
		engine.NewProject(BaseUnitType.EM110_PM110);
		CDETxnEngineSP3 sp3 = (CDETxnEngineSP3)engine.TxnEngine;
		// Slot 3 is beyond the two supported modules, so adding there is ignored. Each later
		// module in a slot replaces the earlier one, and the count of 6 is what MMD2 in slot 1 and
		// KM2 in slot 2 bring.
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
		// The file is deleted first, so the loop waits for a new write; with interval 0 it polls
		// up to 50 times at 100 ms, about five seconds.
		File.Delete(engine.AutoRecoveryFile);
		engine.AutoRecoveryEnabled = true;
		engine.AutoRecoveryInterval = 0;
		for (int i = 0; i < 50 && !File.Exists(engine.AutoRecoveryFile); i++)
			Thread.Sleep(100);
		// Switching to another unit and then opening the recovery file brings back the MRC engine
		// of the saved MRC44 project.
		engine.NewProject(BaseUnitType.XTR39);
		Assert.True(engine.OpenProject(engine.AutoRecoveryFile));
		Assert.IsType<CDETxnEngineMrc>(engine.TxnEngine);
	}
}
