using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>
	/// What the editors ask of every engine beyond single macro commands: the tier and the current GTL and source,
	/// navigation, the macro clipboard, deleting and punching macros, and the command types the unit takes.
	/// </summary>
	public partial class CBaseTxnEngine
	{
		protected uint m_tier = 1;

		internal TxnManager TxnModel
		{
			get { return GetModel(); }
		}

		/// <summary>The tier the editor shows (a zone, a power mode or a trigger type); edits without a tier use it.</summary>
		public uint Tier
		{
			set { m_tier = value; }
		}

		/// <summary>The RC68 keys, by code.</summary>
		public SortedDictionary<uint, GUIBase> RC68Objects
		{
			get
			{
				TxnManager txnMgr = TxnModel;
				return txnMgr != null ? txnMgr.GetObjects<GUIRC68>(TxnManager.Rc68CodeCount, true, delegate(GUIRC68 rc68, uint code) { rc68.RealCode = code; }) : null;
			}
		}

		/// <summary>The GTL selected first; null when none is.</summary>
		public GUIGTL CurrentGTL
		{
			get
			{
				TxnManager txnMgr = GetModel();
				if (txnMgr != null)
					lock (txnMgr.Main)
						foreach (GUIBase item in txnMgr.Selected)
							if (item is GUIGTL)
								return (GUIGTL)item;
				return null;
			}
		}

		/// <summary>The source whose keys the editor shows.</summary>
		public GUIGTL CurrentSourceGTL
		{
			get
			{
				TxnManager txnMgr = GetModel();
				return txnMgr != null ? txnMgr.CurrentSource : null;
			}
			set
			{
				TxnManager txnMgr = GetModel();
				if (txnMgr != null)
					txnMgr.CurrentSource = value;
			}
		}

		/// <summary>Every command type the unit takes.</summary>
		public CommandDataType[] SupportedCommandTypes
		{
			get
			{
				List<CommandDataType> types = new List<CommandDataType>();
				foreach (CommandDataType type in Enum.GetValues(typeof(CommandDataType)))
					if (!types.Contains(type) && IsCommandSupported(type))
						types.Add(type);
				return types.ToArray();
			}
		}

		/// <summary>The drivers an RS232 port of the unit can be given.</summary>
		public DriverType[] SupportedRs232Drivers
		{
			get
			{
				List<DriverType> drivers = new List<DriverType>();
				foreach (DriverType driver in Enum.GetValues(typeof(DriverType)))
					if (!drivers.Contains(driver))
						drivers.Add(driver);
				return drivers.ToArray();
			}
		}

		/// <summary>A delay of the given seconds, as the macro list's delay box gives them.</summary>
		public GUICommand CreateDelayCommand(decimal seconds)
		{
			GUICommandDelay command = new GUICommandDelay();
			command.Type = CommandDataType.Delay;
			command.Name = "Delay";
			command.DelayValue = seconds * 1000;
			return command;
		}

		/// <summary>Goes to the page the GTL leads to (a source to its keys) and shows it; false when it leads nowhere new.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public bool Navigate(GUIGTL gtl)
		{
			TxnManager txnMgr = GetModel();
			if (txnMgr == null || gtl == null)
				return false;
			if (gtl.IsSource)
				txnMgr.CurrentSource = gtl;
			bool bNavigated = txnMgr.GoTo(txnMgr.GetTargetPage(gtl));
			if (bNavigated)
				DisplayInitialPage();
			return bNavigated;
		}

		/// <summary>Shows the background of the current page: its own on a full-video page, else the universal page's.</summary>
		public void RaiseBackgroundDisplayEvent()
		{
			TxnManager txnMgr = GetModel();
			if (txnMgr != null)
			{
				GUIPage page = txnMgr.CurrentPage != null && txnMgr.CurrentPage.IsFullVideoPage ? txnMgr.CurrentPage : txnMgr.UniversalPage;
				UpdateGTLDisplayArgs args = new UpdateGTLDisplayArgs(new List<GUIGTL>(), false);
				args.Background = page.BackgroundGraphic != null ? page.BackgroundGraphic.Image : null;
				raise_OnDisplayBackground(this, args);
			}
		}

		// --- the macro clipboard ---

		private unsafe Clipboard GetClipboard()
		{
			return HandleTable.Get(m_clipBoard) as Clipboard;
		}

		/// <summary>Copies the item's macro of the tier to the clipboard.</summary>
		public void Copy(GUIBase item, uint tier)
		{
			Clipboard clipboard = GetClipboard();
			if (item != null && clipboard != null)
				clipboard.Content = TxnManager.Clone(item.GetMacro(tier));
		}

		/// <summary>True when the clipboard holds a macro whose every command the item can take.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual unsafe bool CanPasteMacro(GUIBase item, uint tier)
		{
			Clipboard clipboard = GetClipboard();
			CDETxnManagerBase* txnMgr = item != null ? GetTxnManager(item) : null;
			return clipboard != null && txnMgr != null && TxnManager.Of(txnMgr).CanPasteMacro(item, tier, clipboard.Content as List<GUIMacroCommand>);
		}

		/// <summary>Replaces the item's macro of the tier with the copied one.</summary>
		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe bool Paste(GUIBase item, uint tier)
		{
			bool bStatus = CanPasteMacro(item, tier);
			if (bStatus)
			{
				TxnManager.Of(GetTxnManager(item)).SetMacro(item, tier, (List<GUIMacroCommand>)GetClipboard().Content);
				RaiseOnDisplayMacro(item, tier);
				CalculateMemory();
			}
			return bStatus;
		}

		// --- deleting and punching macros ---

		/// <summary>Empties the selected keys' macros of the current tier.</summary>
		public void DeleteKey()
		{
			TxnManager txnMgr = GetModel();
			if (txnMgr != null)
			{
				List<GUIBase> selected;
				lock (txnMgr.Main)
				{
					selected = new List<GUIBase>(txnMgr.Selected);
					foreach (GUIBase item in selected)
						item.GetMacro(m_tier).Clear();
				}
				if (selected.Count > 0)
					RaiseOnDisplayMacro(selected[0], m_tier);
				CalculateMemory();
			}
		}

		/// <summary>Empties the current tier's macros of the keys of the selected source.</summary>
		public void DeleteBank()
		{
			TxnManager txnMgr = GetModel();
			if (txnMgr != null)
			{
				GUIGTL gtl = CurrentGTL;
				txnMgr.DeleteBank(gtl != null && gtl.IsSource ? gtl : txnMgr.CurrentSource, m_tier);
				RaiseOnDisplayMacro(gtl, m_tier);
				CalculateMemory();
			}
		}

		/// <summary>Empties every macro of the project.</summary>
		public void DeleteAll()
		{
			TxnManager txnMgr = GetModel();
			if (txnMgr != null)
			{
				lock (txnMgr.Main)
					foreach (GUIBase item in txnMgr.GetAllItems())
						item.ClearMacros(0);
				RaiseOnDisplayMacro(CurrentGTL, m_tier);
				CalculateMemory();
			}
		}

		/// <summary>Copies the current key's macros of every tier, and its navigation, onto its place on every other page.</summary>
		public void Punch()
		{
			PunchKey(true);
		}

		/// <summary>Copies the current key's macro of the current zone onto its place in every other source.</summary>
		public void PunchZone()
		{
			PunchKey(false);
		}

		/// <summary>Copies every key's macro of the current zone to every other zone.</summary>
		public void PunchSystem()
		{
			TxnManager txnMgr = GetModel();
			if (txnMgr != null)
			{
				List<GUIBase> keys = new List<GUIBase>();
				lock (txnMgr.Main)
				{
					List<GUIPage> pages = new List<GUIPage>(txnMgr.Pages);
					pages.Add(txnMgr.UniversalPage);
					foreach (GUIPage page in pages)
						keys.AddRange(page.GTLViews.ToArray());
				}
				txnMgr.PunchTiers(keys, m_tier);
				CalculateMemory();
			}
		}

		private void PunchKey(bool bAllTiers)
		{
			TxnManager txnMgr = GetModel();
			GUIGTL gtl = CurrentGTL;
			if (txnMgr != null && gtl != null && !gtl.IsSource)
			{
				txnMgr.PunchKey(gtl, m_tier, bAllTiers, bAllTiers);
				CalculateMemory();
			}
		}
	}
}
