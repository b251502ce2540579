/*
 * Tests the transaction engines, each built on a new XTServerHandle. The tests cover a new SP4
 * project's default page and editing a GTL's macro: add, repeat, move and delete. They also cover
 * the rules that refuse edits, the memory count raised after an edit, and MRC88 zones and senses.
 * NewSP4 creates the LCD39g engine and asserts that NewProject succeeds.
 */
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using telvato;
using telvato.BaseOptions;
using telvato.ManagedEnums;
using telvato.marshal;
using Xunit;

// The engines share their memory count's recount request, so no two tests count at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineTests
{
	static CDETxnEngineSP4 NewSP4()
	{
		CDETxnEngineSP4 engine = new CDETxnEngineSP4(BaseUnitType.BaseUnitSPLCD39g, new XTServerHandle());
		Assert.True(engine.NewProject());
		return engine;
	}

	static GUICommand Cmd(string name, CommandDataType type)
	{
		GUICommand cmd = new GUICommand();
		cmd.Name = name;
		cmd.Type = type;
		return cmd;
	}

	[Fact]
	public unsafe void NewProjectOpensTheUnitsDefaultProject()
	{
		CDETxnEngineSP4 engine = NewSP4();
		Assert.True(engine.GetProject() != null && engine.GetCreator() != null);
		Assert.IsType<GUIOptionsSP4>(engine.GUIOptions);
		// A new project opens on "Home" with a 320 by 240 droppable region; a second NewProject
		// leaves that page with no GTL views.
		Assert.Equal("Home", engine.CurrentPage.Name);
		Assert.Equal(new Rectangle(0, 0, 320, 240), engine.DroppableRegion);
		Assert.True(engine.NewProject());
		Assert.Empty(engine.CurrentPage.GTLViews);
	}

	[Fact]
	public void CommandsAreAddedRepeatedMovedAndDeleted()
	{
		CDETxnEngineSP4 engine = NewSP4();
		GUIGTL gtl = new GUIGTL();
		engine.CurrentPage.GTLViews.Add(gtl);
		ArrayList shown = null;
		// After each edit, OnDisplayMacro hands over the macro list; shown keeps the latest one.
		engine.OnDisplayMacro += delegate(ArrayList commands) { shown = commands; };

		Assert.True(engine.AddCommand(gtl, 0, Cmd("Power", CommandDataType.IR)));
		Assert.True(engine.AddCommand(gtl, 0, Cmd("Play", CommandDataType.IR)));
		GUIMacroCommand power = (GUIMacroCommand)shown[0], play = (GUIMacroCommand)shown[1];
		Assert.True(engine.RepeatCommand(power, 3));
		engine.UpdateMacroCmdDisplayName(power);
		// The display name ends with a space after the repeat text.
		Assert.Equal("Power (Repeat = 3) ", power.ToString());

		// Moving play to power places play before power, as the displayed order shows.
		engine.MoveCommand(gtl, 0, play, power);
		Assert.Equal(new object[] { play, power }, shown.ToArray());
		engine.DeleteCommand(gtl, 0, play);
		Assert.Equal(new object[] { power }, shown.ToArray());
		// The commands were added under index 0, so index 1 stays empty.
		Assert.True(gtl.GetHasCommands(0, true));
		Assert.False(gtl.GetHasCommands(1, true));
	}

	[Fact]
	public void RulesRefuseEdits()
	{
		CDETxnEngineSP4 engine = NewSP4();
		GUIGTL gtl = new GUIGTL();
		// Amplifier and Unknown commands are refused. A command that isn't in the GTL can't be
		// deleted, moved or repeated. Sixty-four IR commands are accepted and the sixty-fifth is
		// refused. The RC68 remote engine refuses IR commands outright.
		Assert.False(engine.AddCommand(gtl, 0, Cmd("Zone vol", CommandDataType.CMD_DATA_AMPLIFIER)));
		Assert.False(engine.AddCommand(gtl, 0, Cmd("?", CommandDataType.Unknown)));
		GUIMacroCommand stranger = new GUIMacroCommand(Cmd("Power", CommandDataType.IR));
		Assert.False(engine.CanCommandBeDeleted(gtl, 0, stranger));
		Assert.False(engine.CanCommandBeMoved(gtl, 0, stranger, null));
		Assert.False(engine.RepeatCommand(stranger, 31));
		for (int i = 0; i < 64; i++)
			Assert.True(engine.AddCommand(gtl, 0, Cmd("IR", CommandDataType.IR)));
		Assert.False(engine.AddCommand(gtl, 0, Cmd("IR", CommandDataType.IR)));

		CDETxnEngineRc68Remote remote = new CDETxnEngineRc68Remote(new XTServerHandle());
		Assert.True(remote.NewProject());
		Assert.False(remote.AddCommand(new GUIRC68(), 0, Cmd("IR", CommandDataType.IR)));
	}

	[Fact]
	public void MemoryIsCountedAfterAnEdit()
	{
		CDETxnEngineSP4 engine = NewSP4();
		GUIGTL gtl = new GUIGTL();
		engine.CurrentPage.GTLViews.Add(gtl);
		GUIMemoryCount count = null;
		ManualResetEvent counted = new ManualResetEvent(false);
		engine.OnCalculateMemory += delegate(object sender, MemoryCountArgs args)
		{
			// Counts with no command data are skipped, so the test waits for the count that
			// includes the new command.
			if (args.MemoryCount.CmdDataCount > 0) { count = args.MemoryCount; counted.Set(); }
		};

		GUICommand cmd = Cmd("Power", CommandDataType.IR);
		cmd.IR = new byte[10];
		Assert.True(engine.AddCommand(gtl, 0, cmd));
		Assert.True(counted.WaitOne(5000));
		Assert.Equal(1u, count.GTLTableDatacount);
		Assert.Equal(1u, count.MacroTableDatacount);
		Assert.Equal(1u, count.CmdDataCount);
		// Ten code bytes give a macro data count of 18, and the asserted total is 16 + 4 + 18 =
		// 38.
		Assert.Equal(18u, count.MacroDataCount);
		Assert.Equal(16u + 4u + 18u, count.TotalMemCount);
	}

	[Fact]
	public void MrcZonesAndSensesFollowTheSystem()
	{
		CDETxnEngineMrc88 engine = new CDETxnEngineMrc88(BaseUnitType.evMRC88, new XTServerHandle());
		Assert.True(engine.NewProject());
		// MRC88 starts with 8 zones and has 16 once expanded; asking for the expanded system again
		// returns false.
		Assert.Equal(8u, engine.ZoneCount);
		Assert.True(engine.SetExpandedSystem(true));
		Assert.Equal(16u, engine.ZoneCount);
		Assert.False(engine.SetExpandedSystem(true));

		GUISenseTrigger trigger = new GUISenseTrigger();
		trigger.SenseNumber = 2;
		// Sense 2 offers contact closure for power management until a trigger command is inserted
		// on it, and then offers only IR.
		Assert.True(engine.IsSenseTypeAvailable(2, SenseRoleType.SensePwrMgmt, SenseType.SENSE_TYPE_CONTACT_CLOSURE));
		Assert.True(engine.InsertCommand(trigger, (uint)SenseTriggerType.SENSE_TRIGGER_CURRENT_ON, Cmd("On", CommandDataType.IR), null));
		Assert.False(engine.IsSenseTypeAvailable(2, SenseRoleType.SensePwrMgmt, SenseType.SENSE_TYPE_CONTACT_CLOSURE));
		Assert.True(engine.IsSenseTypeAvailable(2, SenseRoleType.SensePwrMgmt, SenseType.SENSE_TYPE_IR));

		// Once sense 3 is an IR power-management sensor, it can't also serve as an IR control
		// trigger.
		engine.SetPowerManagementSensorType(3, SenseType.SENSE_TYPE_IR);
		Assert.False(engine.IsSenseTypeAvailable(3, SenseRoleType.SenseControlTrigger, SenseType.SENSE_TYPE_IR));
	}
}
