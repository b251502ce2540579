using System;
using System.Collections.Generic;
using System.Drawing;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>What a page export file holds: the page with its GTLs (page links dropped) and its preview.</summary>
	[Serializable]
	internal sealed class PageTemplate
	{
		internal GUIPage Page;
		internal Bitmap Preview;
	}

	/// <summary>
	/// The project edits the editors ask for beyond single macro commands: pages and navigation, GTLs, macros
	/// copied between keys, sources, zones and tiers, and the RC68, RS232, sense and power objects.
	/// </summary>
	internal sealed unsafe partial class TxnManager
	{
		/// <summary>RC68 codes span one byte, as the RC68 tool offers them (0 to 255).</summary>
		internal const uint Rc68CodeCount = 256;

		/// <summary>The RS232 trigger objects and generic buttons a project holds.</summary>
		internal const uint Rs232ObjectCount = 16;
		internal const uint GenericButtonCount = 16;

		internal GUIGTL CurrentSource;
		internal readonly Stack<GUIPage> History = new Stack<GUIPage>();
		internal Color GridColor = Color.LightGray;
		internal string GraphicStyleName = String.Empty;

		internal static T Clone<T>(T obj)
		{
			return (T)ProjectFile.FromBytes(ProjectFile.ToBytes(obj));
		}

		// --- objects beside the pages: made once, kept in Items so the project file keeps them ---

		/// <summary>The items of type T keyed 1..count (from 0 when zeroBased), made the first time they are asked for.</summary>
		internal SortedDictionary<uint, GUIBase> GetObjects<T>(uint count, bool zeroBased, Action<T, uint> setup) where T : GUIBase, new()
		{
			lock (Main)
			{
				SortedDictionary<uint, GUIBase> objects = new SortedDictionary<uint, GUIBase>();
				foreach (GUIBase item in Main.Items)
					if (item.GetType() == typeof(T))
						objects[item.Key] = item;
				for (uint key = zeroBased ? 0u : 1u; key < (zeroBased ? count : count + 1); key++)
				{
					if (!objects.ContainsKey(key))
					{
						T item = new T();
						item.Key = key;
						if (setup != null)
							setup(item, key);
						Main.Items.Add(item);
						objects[key] = item;
					}
				}
				return objects;
			}
		}

		// --- macros ---

		/// <summary>Replaces the item's macro of the tier with copies of the commands.</summary>
		internal void SetMacro(GUIBase item, uint tier, List<GUIMacroCommand> commands)
		{
			lock (Main)
			{
				List<GUIMacroCommand> macro = item.GetMacro(tier);
				macro.Clear();
				if (commands != null)
					macro.AddRange(Clone(commands));
				if (!Main.Items.Contains(item))
					Main.Items.Add(item);
			}
		}

		internal bool CanPasteMacro(GUIBase item, uint tier, List<GUIMacroCommand> commands)
		{
			if (item == null || commands == null || commands.Count == 0 || commands.Count > MaxMacroCommands)
				return false;
			foreach (GUIMacroCommand command in commands)
				if (command.Command == null || !IsCommandAddable(command.Command.Type))
					return false;
			return true;
		}

		// --- pages ---

		/// <summary>The page (of the project or the universal page) that holds the GTL; null when none does.</summary>
		internal GUIPage GetParentPage(GUIGTL gtl)
		{
			if (UniversalPage.Contains(gtl))
				return UniversalPage;
			return Pages.Find(delegate(GUIPage page) { return page.Contains(gtl); });
		}

		internal bool CanAddGTL(GUIPage page)
		{
			return page != null && page.GTLViews.Count < MaxPageGTLs;
		}

		/// <summary>The next free key and object id of the project.</summary>
		internal uint NextKey()
		{
			uint key = 0;
			foreach (GUIBase item in GetAllItems())
				key = Math.Max(key, item.Key);
			foreach (GUIPage page in Pages)
				key = Math.Max(key, page.ObjId);
			return key + 1;
		}

		/// <summary>Puts the GTL on the page with a new key; false when the page has no room.</summary>
		internal bool AddGTL(GUIGTL gtl, GUIPage page)
		{
			lock (Main)
			{
				if (!CanAddGTL(page))
					return false;
				gtl.Key = NextKey();
				gtl.ObjId = gtl.Key;
				page.GTLViews.Add(gtl);
				return true;
			}
		}

		/// <summary>A new page of the project, for a GTL to lead to.</summary>
		internal GUIPage NewPage(string name)
		{
			lock (Main)
			{
				GUIPage page = new GUIPage();
				page.ObjId = NextKey();
				page.Name = String.IsNullOrEmpty(name) ? "Page " + page.ObjId : name;
				Pages.Add(page);
				return page;
			}
		}

		/// <summary>Drops the page from the project when no GTL leads to it any more (the home page stays).</summary>
		internal void DropPageIfUnused(GUIPage page)
		{
			if (page == null || Pages.IndexOf(page) == 0)
				return;
			foreach (GUIBase item in GetAllItems())
			{
				GUIGTL gtl = item as GUIGTL;
				if (gtl != null && gtl.Page == page)
					return;
			}
			Pages.Remove(page);
			foreach (GUIGTL gtl in page.GTLViews)
				DropPageIfUnused(gtl.Page);
			if (CurrentPage == page)
				CurrentPage = Pages[0];
		}

		internal void SetNavigation(GUIGTL gtl, NavigationType type)
		{
			lock (Main)
			{
				GUIPage old = gtl.Page;
				gtl.NavigationType = type;
				gtl.Page = type == NavigationType.NavigationTypeGotoNew ? (old ?? NewPage(gtl.Name)) : null;
				if (old != gtl.Page)
					DropPageIfUnused(old);
			}
		}

		/// <summary>The page the GTL leads to: its own page, the one before, or home; null when it leads nowhere.</summary>
		internal GUIPage GetTargetPage(GUIGTL gtl)
		{
			if (gtl.Page != null)
				return gtl.Page;
			switch (gtl.NavigationType)
			{
				case NavigationType.NavigationTypeGotoPrev:
					return History.Count > 0 ? History.Peek() : null;
				case NavigationType.NavigationTypeGotoHome:
					return Pages.Count > 0 ? Pages[0] : null;
			}
			return null;
		}

		internal bool GoTo(GUIPage page)
		{
			lock (Main)
			{
				if (page == null || page == CurrentPage || !Pages.Contains(page))
					return false;
				if (History.Count > 0 && History.Peek() == page)
					History.Pop();
				else if (CurrentPage != null)
					History.Push(CurrentPage);
				CurrentPage = page;
				return true;
			}
		}

		/// <summary>Removes the GTLs from their pages; pages only they led to go too. Static and default GTLs stay.</summary>
		internal List<GUIGTL> DeleteGTLs(List<GUIGTL> gtls)
		{
			List<GUIGTL> deleted = new List<GUIGTL>();
			lock (Main)
			{
				foreach (GUIGTL gtl in gtls)
				{
					GUIPage parent = gtl != null && !gtl.IsStatic && !gtl.IsDefault ? GetParentPage(gtl) : null;
					if (parent != null)
					{
						parent.GTLViews.Remove(gtl);
						Selected.Remove(gtl);
						Main.Items.Remove(gtl);
						if (CurrentSource == gtl)
							CurrentSource = null;
						deleted.Add(gtl);
					}
				}
				foreach (GUIGTL gtl in deleted)
					DropPageIfUnused(gtl.Page);
			}
			return deleted;
		}

		/// <summary>A copy of the GTL (properties, images and macros) that leads where it leads.</summary>
		internal static GUIGTL CopyGTL(GUIGTL source)
		{
			GUIGTL gtl = new GUIGTL();
			gtl.Copy(source);
			gtl.CopyMacros(source);
			gtl.Page = source.Page;
			gtl.BankNumber = source.BankNumber;
			return gtl;
		}

		/// <summary>The page with copies of its GTLs and background; page links are dropped.</summary>
		internal static GUIPage CopyPage(GUIPage source)
		{
			GUIPage page = new GUIPage();
			page.Name = source.Name;
			page.IncludeUniversal = source.IncludeUniversal;
			page.IsFullVideoPage = source.IsFullVideoPage;
			if (source.BackgroundGraphic != null)
				page.SetBackground(source.BackgroundGraphic.Image, Size.Empty);
			foreach (GUIGTL gtl in source.GTLViews)
			{
				GUIGTL copy = CopyGTL(gtl);
				copy.Key = gtl.Key;
				copy.ObjId = gtl.ObjId;
				copy.Page = null;
				if (copy.NavigationType == NavigationType.NavigationTypeGotoNew)
					copy.NavigationType = NavigationType.NavigationTypeNone;
				page.GTLViews.Add(copy);
			}
			return page;
		}

		/// <summary>Puts copies of the GTLs on the page, moved by offset, as far as the page has room.</summary>
		internal List<GUIGTL> AddCopies(List<GUIGTL> gtls, GUIPage page, Size offset)
		{
			List<GUIGTL> added = new List<GUIGTL>();
			lock (Main)
			{
				foreach (GUIGTL source in gtls)
				{
					GUIGTL gtl = CopyGTL(source);
					if (gtl.Page != null && !Pages.Contains(gtl.Page))
						gtl.Page = null;
					Rectangle rect = gtl.GetCoordinates(false);
					rect.Offset(offset.Width, offset.Height);
					gtl.SetCoordinates(rect);
					if (!AddGTL(gtl, page))
						break;
					added.Add(gtl);
				}
			}
			return added;
		}

		// --- sources, banks and punch ---

		/// <summary>The GTL that stands where the GTL stands on another page; null when none does.</summary>
		internal static GUIGTL FindCorresponding(GUIPage page, GUIGTL gtl)
		{
			Rectangle rect = gtl.GetCoordinates(false);
			return page.GTLViews.Find(delegate(GUIGTL other) { return other.GetCoordinates(false) == rect && other != gtl; });
		}

		/// <summary>
		/// Copies the GTL's macros (of the tier, or of every tier when allTiers) onto the GTL at its place on every
		/// other page, with its navigation when withNavigation.
		/// </summary>
		internal void PunchKey(GUIGTL gtl, uint tier, bool allTiers, bool withNavigation)
		{
			lock (Main)
			{
				GUIPage parent = GetParentPage(gtl);
				foreach (GUIPage page in Pages)
				{
					GUIGTL target = page != parent ? FindCorresponding(page, gtl) : null;
					if (target == null)
						continue;
					if (allTiers)
						target.CopyMacros(gtl);
					else
						SetMacro(target, tier, gtl.GetMacro(tier));
					if (withNavigation && target.Page != page)
					{
						target.NavigationType = gtl.NavigationType;
						target.Page = gtl.Page;
					}
				}
			}
		}

		/// <summary>Copies the items' macros of the tier to every other tier (zone) of the project.</summary>
		internal void PunchTiers(IEnumerable<GUIBase> items, uint tier)
		{
			lock (Main)
			{
				foreach (GUIBase item in items)
					for (uint other = 1; other <= ZoneCount; other++)
						if (other != tier)
							SetMacro(item, other, item.GetMacro(tier));
			}
		}

		/// <summary>The keys of the source's bank: the GTLs of the page the source leads to.</summary>
		internal void DeleteBank(GUIGTL source, uint tier)
		{
			lock (Main)
			{
				if (source != null && source.Page != null)
					foreach (GUIGTL gtl in source.Page.GTLViews)
						gtl.GetMacro(tier).Clear();
			}
		}

		/// <summary>The banks a source can track, each with the source GTL that tracks it.</summary>
		internal List<GUIBankTrackSP4> GetBanks()
		{
			List<GUIBankTrackSP4> banks = new List<GUIBankTrackSP4>();
			for (uint bank = 1; bank <= BaseOptions.GUIBank.BankCount; bank++)
			{
				GUIBankTrackSP4 track = new GUIBankTrackSP4();
				track.BankNumber = bank;
				foreach (GUIBase item in GetAllItems())
				{
					GUIGTL gtl = item as GUIGTL;
					if (gtl != null && gtl.BankNumber == bank)
					{
						track.GTL = gtl;
						track.IsBankInUse = true;
					}
				}
				banks.Add(track);
			}
			return banks;
		}

		/// <summary>The GTL tracks the bank (none for null); a GTL that tracked it before lets it go.</summary>
		internal void SetBank(GUIGTL gtl, GUIBankTrackSP4 bank)
		{
			lock (Main)
			{
				uint number = bank != null ? bank.BankNumber : 0u;
				if (number != 0)
					foreach (GUIBase item in GetAllItems())
						if (item is GUIGTL && ((GUIGTL)item).BankNumber == number)
							((GUIGTL)item).BankNumber = 0;
				gtl.BankNumber = number;
			}
		}

		// --- auto-fill ---

		/// <summary>
		/// Adds to each GTL's macro of the tier the first palette command named as the GTL or as one of its keywords
		/// (case ignored); returns how many commands were added.
		/// </summary>
		internal uint AutoFill(List<GUIGTL> gtls, List<GUIBCICommand> commands, uint tier)
		{
			uint inserts = 0;
			if (gtls == null || commands == null)
				return 0;
			foreach (GUIGTL gtl in gtls)
			{
				List<string> names = new List<string>(gtl.Keywords);
				names.Add(gtl.Name);
				GUIBCICommand match = commands.Find(delegate(GUIBCICommand cmd)
				{
					return names.Exists(delegate(string name) { return !String.IsNullOrEmpty(name) && String.Equals(name, cmd.Name, StringComparison.OrdinalIgnoreCase); });
				});
				if (match != null && Insert(gtl, tier, (GUICommand)match.Clone(), null))
					inserts++;
			}
			return inserts;
		}
	}
}
