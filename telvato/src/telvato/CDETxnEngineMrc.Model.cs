using System.Collections.Generic;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>
	/// The MRC transaction manager's zones and senses. Tiers are zones; expanding adds a second system of as many
	/// zones, whose first system's last zone then acts as the monitor zone.
	/// </summary>
	public partial class CDETxnEngineMrc
	{
		/// <summary>The amplifier commands that link or unlink zones.</summary>
		internal const uint AMP_CMD_LINK_ZONE = 0x30;
		internal const uint AMP_CMD_UNLINK_ZONE = 0x31;

		private const string PRESET_PAGE_NAME = "Presets";

		protected new unsafe CDETxnManagerMrc* GetTxnManager()
		{
			return (CDETxnManagerMrc*)base.GetTxnManager();
		}

		public unsafe uint SelectedZone
		{
			get
			{
				TxnManager txnMgr = TxnManager.Of(GetTxnManager());
				return txnMgr != null ? txnMgr.SelectedZone : 0u;
			}
		}

		public static bool IsZoneConfigurationCommand(uint ampCmd)
		{
			return ampCmd == AMP_CMD_LINK_ZONE || ampCmd == AMP_CMD_UNLINK_ZONE;
		}

		/// <summary>Shows the presets page of the project, made the first time it is asked for.</summary>
		public unsafe void NavigateToPreset(GUIGTL gtl, uint tier)
		{
			TxnManager txnMgr = TxnManager.Of(GetTxnManager());
			if (txnMgr != null)
			{
				GUIPage preset = txnMgr.Pages.Find(delegate(GUIPage page) { return page.Name == PRESET_PAGE_NAME; });
				if (preset == null)
				{
					preset = new GUIPage();
					preset.Name = PRESET_PAGE_NAME;
					txnMgr.Pages.Add(preset);
				}
				txnMgr.CurrentPage = preset;
				DisplayInitialPage();
			}
		}

		/// <summary>Where a routed command goes: " ->Curr Zne", " ->Zne n", " ->Curr Src" or " ->Src n".</summary>
		protected string GetMacroCmdRouteString(GUICommand cmd)
		{
			string route = string.Empty;
			if (cmd != null && cmd.Router != null)
			{
				switch (cmd.Router.RoutingType)
				{
					case CmdRoutingOutputType.CRO_CURRENT_ZONE:
						route = " ->Curr Zne";
						break;
					case CmdRoutingOutputType.CRO_ZONE:
						route = " ->Zne " + cmd.Router.Output;
						break;
					case CmdRoutingOutputType.CRO_CURRENT_SOURCE:
						route = " ->Curr Src";
						break;
					case CmdRoutingOutputType.CRO_SOURCE:
						route = " ->Src " + cmd.Router.Output;
						break;
				}
			}
			return route;
		}

		/// <summary>Announces for every sense input, role and sensor whether it is free to use.</summary>
		protected unsafe void RaiseEnableSenseTypeEvent()
		{
			TxnManager txnMgr = TxnManager.Of(GetTxnManager());
			if (txnMgr != null)
			{
				for (uint sense = 1; sense <= txnMgr.ZonesPerSystem; sense++)
				{
					foreach (SenseRoleType role in new SenseRoleType[] { SenseRoleType.SensePwrMgmt, SenseRoleType.SenseControlTrigger })
					{
						raise_EnableSenseTypeEvent(sense, role, SenseType.SENSE_TYPE_CONTACT_CLOSURE, IsSenseTypeAvailable(sense, role, SenseType.SENSE_TYPE_CONTACT_CLOSURE));
						raise_EnableSenseTypeEvent(sense, role, SenseType.SENSE_TYPE_IR, IsSenseTypeAvailable(sense, role, SenseType.SENSE_TYPE_IR));
					}
				}
			}
		}

		/// <summary>Empties every macro of the project.</summary>
		protected static unsafe void DeleteAll(CDETxnManagerMrc* pTxnManager)
		{
			TxnManager txnMgr = TxnManager.Of(pTxnManager);
			lock (txnMgr)
				foreach (GUIBase item in txnMgr.GetAllItems())
					item.ClearMacros(0);
		}

		protected static unsafe bool TxnMgrMrcisMonitorZoneEnabled(CDETxnManagerMrc* pTxnManager)
		{
			return TxnManager.Of(pTxnManager).Expanded;
		}

		protected static unsafe uint GetTxnMgrMrcMonitorZone(CDETxnManagerMrc* pTxnManager)
		{
			return TxnManager.Of(pTxnManager).ZonesPerSystem;
		}

		protected static unsafe uint GetTxnMgrMrcMaxTotalZones(CDETxnManagerMrc* pTxnManager)
		{
			return 2 * TxnManager.Of(pTxnManager).ZonesPerSystem;
		}

		protected static unsafe bool IsSenseTypeValid(CDETxnManagerSenses* pTxnManager, uint sense, int role, int type)
		{
			TxnManager txnMgr = TxnManager.Of(pTxnManager);
			lock (txnMgr.Main)
				return txnMgr.IsSenseTypeValid(sense, (SenseRoleType)role, (SenseType)type);
		}

		/// <summary>Adds the second system, its pages taken from the default project of the handle.</summary>
		protected static unsafe bool ExpandMRC88System(CDETxnManagerMrc* pTxnManager, XTHandle* hProject)
		{
			TxnManager txnMgr = TxnManager.Of(pTxnManager);
			TxnManager second = TxnManager.Of((void*)hProject->Project);
			bool bStatus = !txnMgr.Expanded && second != null;
			if (bStatus)
			{
				lock (txnMgr)
				{
					foreach (GUIPage page in second.Pages)
						if (page.GTLViews.Count > 0)
							txnMgr.Pages.Add(page);
					txnMgr.Expanded = true;
				}
			}
			return bStatus;
		}

		/// <summary>Drops the second system: the macros of its zones go, and a zone selected there moves to zone 1.</summary>
		protected static unsafe bool ContractMRC88System(CDETxnManagerMrc* pTxnManager)
		{
			TxnManager txnMgr = TxnManager.Of(pTxnManager);
			bool bStatus = txnMgr.Expanded;
			if (bStatus)
			{
				lock (txnMgr)
				{
					txnMgr.Expanded = false;
					foreach (GUIBase item in txnMgr.GetAllItems())
						item.ClearMacros(txnMgr.ZonesPerSystem + 1);
					if (txnMgr.SelectedZone > txnMgr.ZoneCount)
						txnMgr.SelectedZone = 1;
				}
			}
			return bStatus;
		}

		protected static unsafe void DeleteXTHandle(XTHandle* handle, uint flags)
		{
			Module1.DeleteHandle(handle, flags);
		}
	}
}
