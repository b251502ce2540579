using System;
using System.Collections.Generic;
using System.Drawing;
using telvato.BaseOptions;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>
	/// The transaction manager behind the CBaseTxnManager/CDETxnManager* handles: holds the open project (pages,
	/// universal page, current page, selected GTLs, tier, zones, senses and power sources, grid, preview) and makes
	/// the edits the engine asks for. The RC68, RS232 and senses managers are TxnManagers of their own part that
	/// share the project of the main one. The project itself is a CBasePrj handle of the main manager.
	/// </summary>
	internal sealed unsafe partial class TxnManager
	{
		internal enum Part { Main, Rc68, Rs232, Senses }

		/// <summary>The most commands one macro holds.</summary>
		internal const int MaxMacroCommands = 64;

		/// <summary>The repeat count a command takes (the GUI offers 1 to 30).</summary>
		internal const uint MaxRepeat = 30;

		/// <summary>The most GTLs one SP4 page holds.</summary>
		internal const int MaxPageGTLs = 128;

		internal readonly Part Kind;
		internal readonly TxnManager Main;
		internal readonly TxnCreator Creator;
		internal TxnManager Rc68, Rs232, Senses;

		internal readonly List<GUIPage> Pages = new List<GUIPage>();
		internal GUIPage UniversalPage;
		internal GUIPage CurrentPage;
		/// <summary>The selected items of this part (GTLs, RC68 keys or RS232 commands).</summary>
		internal List<GUIBase> Selected = new List<GUIBase>();

		/// <summary>The set CreateGTLSelectionArray fills with the selected GTLs.</summary>
		internal readonly List<GUIGTL> AlignmentSet = new List<GUIGTL>();

		/// <summary>Every item a command was inserted into, beside the GTLs of the pages.</summary>
		internal readonly List<GUIBase> Items = new List<GUIBase>();

		internal bool Expanded;
		internal uint SelectedZone = 1;
		internal bool QuarterSetting;
		internal uint GridSpacing = 10;

		internal SenseRoleType CurrentSenseRole;
		internal uint SelectedSource, SelectedSense;
		internal PowerManagementType SelectedPowerMode;
		internal SenseTriggerType SelectedTransition;
		internal readonly Dictionary<uint, SenseType> PowerSensorTypes = new Dictionary<uint, SenseType>();

		internal std.ByteBuffer* Preview;

		/// <summary>The unit options of the project.</summary>
		internal GUIOptionsBase Options;

		/// <summary>Set while an engine holds this manager, so deleting the project handle keeps it.</summary>
		internal bool Attached;

		internal TxnManager(TxnCreator creator)
		{
			Kind = Part.Main;
			Main = this;
			Creator = creator;
			Rc68 = new TxnManager(this, Part.Rc68);
			Rs232 = new TxnManager(this, Part.Rs232);
			Senses = new TxnManager(this, Part.Senses);
			Preview = Module1.NewByteBuffer();
			Options = creator.OptionsType != null ? (GUIOptionsBase)Activator.CreateInstance(creator.OptionsType) : null;
			UniversalPage = new GUIPage();
			UniversalPage.Name = "Universal";
			CurrentPage = new GUIPage();
			CurrentPage.Name = "Home";
			Pages.Add(CurrentPage);
			AddKeypad(creator.Sources, creator.Keys);
		}

		private TxnManager(TxnManager main, Part kind)
		{
			Kind = kind;
			Main = main;
			Creator = main.Creator;
		}

		internal static TxnManager Of(void* handle)
		{
			return HandleTable.Get(handle) as TxnManager;
		}

		internal void* Handle
		{
			get { return HandleTable.Add(this); }
		}

		internal uint ZonesPerSystem
		{
			get { return Creator.ZonesPerSystem; }
		}

		internal uint ZoneCount
		{
			get { return Main.Expanded ? 2 * ZonesPerSystem : ZonesPerSystem; }
		}

		/// <summary>Unregisters the manager and its parts and frees the preview.</summary>
		internal void Release()
		{
			lock (Main)
			{
				foreach (TxnManager part in new TxnManager[] { Rc68, Rs232, Senses, this })
					HandleTable.Remove(part.Handle);
				Module1.FreeByteBuffer(Preview);
				Preview = null;
			}
		}

		// --- rules ---

		internal bool IsCommandAddable(CommandDataType type)
		{
			switch (type)
			{
				case CommandDataType.Unknown:
					return false;
				case CommandDataType.CMD_DATA_AMPLIFIER:
					return ZoneCount > 0;
				default:
					return !Creator.IsRemote;
			}
		}

		internal bool CanAdd(GUIBase item, uint tier, GUICommand command)
		{
			return item != null && command != null && IsCommandAddable(command.Type) && item.GetMacro(tier).Count < MaxMacroCommands;
		}

		internal bool CanInsert(GUIBase item, uint tier, GUICommand command, GUICommand dest)
		{
			return CanAdd(item, tier, command) && (dest == null || IndexOf(item, tier, dest) >= 0);
		}

		internal bool CanDelete(GUIBase item, uint tier, GUICommand command)
		{
			return item != null && IndexOf(item, tier, command) >= 0;
		}

		internal bool CanMove(GUIBase item, uint tier, GUICommand source, GUICommand dest)
		{
			return CanDelete(item, tier, source) && source != dest && (dest == null || IndexOf(item, tier, dest) >= 0);
		}

		internal bool CanRepeat(GUICommand command, uint times)
		{
			return command != null && IsCommandAddable(CommandDataType.Repeat) && command.Type != CommandDataType.Delay && times >= 1 && times <= MaxRepeat;
		}

		// --- edits ---

		internal static int IndexOf(GUIBase item, uint tier, GUICommand command)
		{
			List<GUIMacroCommand> macro = item.GetMacro(tier);
			for (int i = 0; i < macro.Count; i++)
				if (command != null && macro[i].Command == command)
					return i;
			return -1;
		}

		internal bool Insert(GUIBase item, uint tier, GUICommand command, GUICommand dest)
		{
			lock (Main)
			{
				if (!CanInsert(item, tier, command, dest))
					return false;
				List<GUIMacroCommand> macro = item.GetMacro(tier);
				macro.Insert(dest == null ? macro.Count : IndexOf(item, tier, dest), new GUIMacroCommand(command));
				if (!Main.Items.Contains(item))
					Main.Items.Add(item);
				return true;
			}
		}

		internal bool Delete(GUIBase item, uint tier, GUICommand command)
		{
			lock (Main)
			{
				if (!CanDelete(item, tier, command))
					return false;
				item.GetMacro(tier).RemoveAt(IndexOf(item, tier, command));
				return true;
			}
		}

		/// <summary>Moves the source command to the place of dest (to the end when dest is null).</summary>
		internal bool Move(GUIBase item, uint tier, GUICommand source, GUICommand dest)
		{
			lock (Main)
			{
				if (!CanMove(item, tier, source, dest))
					return false;
				List<GUIMacroCommand> macro = item.GetMacro(tier);
				int from = IndexOf(item, tier, source);
				GUIMacroCommand moved = macro[from];
				int to = dest == null ? macro.Count : IndexOf(item, tier, dest);
				macro.RemoveAt(from);
				macro.Insert(to > from ? to - 1 : to, moved);
				return true;
			}
		}

		internal bool Repeat(GUICommand command, uint times)
		{
			lock (Main)
			{
				if (!CanRepeat(command, times))
					return false;
				command.Repeat = (int)times;
				return true;
			}
		}

		// --- senses: sense input n has a current and a video sensor; each serves one role at a time ---

		internal GUISenseTrigger FindSenseTrigger(uint sense)
		{
			foreach (GUIBase item in Main.Items)
			{
				GUISenseTrigger trigger = item as GUISenseTrigger;
				if (trigger != null && trigger.SenseNumber == sense)
					return trigger;
			}
			return null;
		}

		internal SenseType GetPowerSensorType(uint source)
		{
			SenseType type;
			return Main.PowerSensorTypes.TryGetValue(source, out type) ? type : SenseType.SenseNone;
		}

		internal bool IsSenseTypeValid(uint sense, SenseRoleType role, SenseType type)
		{
			if (role == SenseRoleType.SensePwrMgmt)
			{
				GUISenseTrigger trigger = FindSenseTrigger(sense);
				SenseTriggerType on = type == SenseType.SenseVideo ? SenseTriggerType.SENSE_TRIGGER_VIDEO_ON : SenseTriggerType.SENSE_TRIGGER_CURRENT_ON;
				SenseTriggerType off = type == SenseType.SenseVideo ? SenseTriggerType.SENSE_TRIGGER_VIDEO_OFF : SenseTriggerType.SENSE_TRIGGER_CURRENT_OFF;
				return trigger == null || !(trigger.GetHasCommands((uint)on, true) || trigger.GetHasCommands((uint)off, true));
			}
			return GetPowerSensorType(sense) != type;
		}

		// --- SP4 pages ---

		internal bool CanAddGTL()
		{
			return CurrentPage != null && CurrentPage.GTLViews.Count < MaxPageGTLs;
		}

		internal bool CanTransferProject()
		{
			foreach (GUIPage page in Pages)
				if (page.GTLViews.Count > 0)
					return true;
			return UniversalPage.GTLViews.Count > 0;
		}

		/// <summary>Every GTL of the project (pages and universal page) and every other item with a macro.</summary>
		internal List<GUIBase> GetAllItems()
		{
			List<GUIBase> items = new List<GUIBase>();
			List<GUIPage> pages = new List<GUIPage>(Pages);
			pages.Add(UniversalPage);
			foreach (GUIPage page in pages)
				foreach (GUIGTL gtl in page.GTLViews)
					if (!items.Contains(gtl))
						items.Add(gtl);
			foreach (GUIBase item in Items)
				if (!items.Contains(item))
					items.Add(item);
			return items;
		}

		internal const int KeyWidth = 45, KeyHeight = 18, KeyGap = 4, KeyColumns = 4;

		/// <summary>The screen of a keypad: rows of the source keys above rows of the function keys; empty with no keys.</summary>
		internal static Size KeypadSize(uint sources, uint keys)
		{
			int rows = (int)((sources + KeyColumns - 1) / KeyColumns + (keys + KeyColumns - 1) / KeyColumns);
			return keys == 0 ? Size.Empty : new Size(KeyGap + KeyColumns * (KeyWidth + KeyGap), KeyGap + rows * (KeyHeight + KeyGap));
		}

		/// <summary>
		/// The keys of a keypad unit. The source keys stand on the universal page, shown above every bank; each leads to
		/// its bank, a page of the function keys at the same places (source 1's is the home page), and tracks the bank
		/// of its number. With no sources the function keys stand on the home page, keyed 1 on.
		/// </summary>
		private void AddKeypad(uint sources, uint keys)
		{
			uint first = (sources + KeyColumns - 1) / KeyColumns * KeyColumns;
			for (uint source = 1; source <= Math.Max(sources, 1); source++)
			{
				GUIPage bank = source == 1 ? CurrentPage : NewPage("Source " + source);
				if (source <= sources)
				{
					GUIGTL gtl = AddKey(UniversalPage, "Source " + source, source - 1);
					gtl.GetGraphic(0).Caption = "SRC" + source;
					gtl.IsSource = true;
					gtl.BankNumber = source;
					gtl.NavigationType = NavigationType.NavigationTypeGotoNew;
					gtl.Page = bank;
					if (source == 1)
						CurrentSource = gtl;
				}
				for (uint key = 1; key <= keys; key++)
					AddKey(bank, "Key " + key, first + key - 1);
			}
		}

		/// <summary>A key at the place of the index on the keypad: a blank image of its size, captioned with its name.</summary>
		private GUIGTL AddKey(GUIPage page, string name, uint index)
		{
			GUIGTL gtl = new GUIGTL();
			gtl.Name = name;
			gtl.SetCoordinates(new Rectangle(KeyGap + (int)(index % KeyColumns) * (KeyWidth + KeyGap), KeyGap + (int)(index / KeyColumns) * (KeyHeight + KeyGap), KeyWidth, KeyHeight));
			GUIGraphic graphic = gtl.AddGraphic(new Bitmap(KeyWidth, KeyHeight));
			graphic.Caption = name;
			graphic.DrawBorder = true;
			AddGTL(gtl, page);
			return gtl;
		}
	}

	/// <summary>
	/// The creator behind a CBaseCreator handle: makes the default project of a unit and knows the unit's sizes.
	/// </summary>
	internal sealed class TxnCreator
	{
		internal readonly BaseUnitType BaseUnit;
		internal readonly uint ZonesPerSystem;
		internal readonly bool IsRemote;
		internal readonly Size ScreenSize;
		internal readonly Type OptionsType;
		/// <summary>The source keys and the function keys (of each source's bank) of a keypad unit.</summary>
		internal uint Sources, Keys;

		internal TxnCreator(BaseUnitType baseUnit, uint zonesPerSystem, bool isRemote, Size screenSize, Type optionsType)
		{
			OptionsType = optionsType;
			BaseUnit = baseUnit;
			ZonesPerSystem = zonesPerSystem;
			IsRemote = isRemote;
			ScreenSize = screenSize;
		}

		internal TxnManager CreateProject()
		{
			return new TxnManager(this);
		}
	}
}
