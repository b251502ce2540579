/*
 * Adds zone handling and sense-type notifications to the transaction engine. SetExpandedSystem
 * expands or contracts the system through the native manager, then compares the zone count and
 * selected zone with their earlier values and raises events for those that changed. It also
 * reports the zone range allowed for amplifier commands, which depends on whether the selected
 * zone lies past the monitor zone. Inserting or deleting power-management or sense-trigger
 * commands, and changing a power-management sensor type, make listeners re-check which sense types
 * remain available.
 */
using telvato.marshal;
using telvato.ManagedEnums;

namespace telvato
{
	public partial class CDETxnEngineMrc: CDETxnEngine
	{
		public delegate void __Delegate_ZoneSelectedEvent( uint p0);
		public event __Delegate_ZoneSelectedEvent ZoneSelectedEvent;
	
		public delegate void __Delegate_ZoneCountChanged();
		public event __Delegate_ZoneCountChanged ZoneCountChanged;
	
		public delegate void __Delegate_SupportedZonesForAmpCmdChangedEvent( uint p0, uint p1);
		public event __Delegate_SupportedZonesForAmpCmdChangedEvent SupportedZonesForAmpCmdChangedEvent;
	
		/// <summary>
		/// Arguments are the sense number, role, sense type and whether that type is currently
		/// available.
		/// </summary>
		public delegate void __Delegate_EnableSenseTypeEvent( uint p0,  SenseRoleType p1,  SenseType p2,  bool p3);
		public event __Delegate_EnableSenseTypeEvent EnableSenseTypeEvent;
	
		public delegate void __Delegate_PowerManagementSensorTypeChangedEvent( uint p0,  SenseType p1);
		public event __Delegate_PowerManagementSensorTypeChangedEvent PowerManagementSensorTypeChangedEvent;
	

		public CDETxnEngineMrc(BaseUnitType eBaseUnit, XTServerHandle pServerHandle)
			: base(eBaseUnit, pServerHandle)
		{
		}

		/// <summary>
		/// Null when the transfer object is not a CDEPrjXferMrc88.
		/// </summary>
		public CDEPrjXferMrc88 Xfer
		{
			get
			{
				CDEPrjXferMrc88 pPrjXfer = m_pXfer as CDEPrjXferMrc88;
				return (pPrjXfer);
			}
		}
		/// <summary>
		/// The zone count is read before the change so ZoneCountChanged fires only on a real
		/// difference. The supported-zone range is always re-sent to listeners, and memory is
		/// recalculated whether or not the expand or contract succeeded.
		/// </summary>
		public bool SetExpandedSystem(bool bExpanded)
		{
			bool bStatus = false;
			uint OldZoneCount = ZoneCount;
			if (bExpanded)
			{
				bStatus = ExpandSystem();
			}
			else
			{
				bStatus = ContractSystem();
			}
			if (ZoneCountChanged != null && OldZoneCount != ZoneCount)
				raise_ZoneCountChanged();
			if (SupportedZonesForAmpCmdChangedEvent != null)
				raise_SupportedZonesForAmpCmdChangedEvent(GetMinZoneSupportedForAmpCmds(), GetMaxZoneSupportedForAmpCmds());
			CalculateMemory();
			return bStatus;
		}
		public unsafe void DeleteAllSystem()
		{
			CDETxnManagerMrc* pTxnManager = GetTxnManager();
			if (pTxnManager != null)
			{
				DeleteAll(pTxnManager);
			}
		}
		/// <summary>
		/// Defaults to 1. With the monitor zone enabled and the selected zone past it, the lower
		/// bound moves up. Example: 16 total zones, monitor zone 8, selected zone 10 gives 16 - 8 +
		/// 1 = 9.
		/// </summary>
		public unsafe virtual uint GetMinZoneSupportedForAmpCmds()
		{
			uint uiZone = 1;
			if (GetTxnManager() != null && TxnMgrMrcisMonitorZoneEnabled(GetTxnManager()) && SelectedZone > GetTxnMgrMrcMonitorZone(GetTxnManager()))
			{
				uiZone = GetTxnMgrMrcMaxTotalZones(GetTxnManager()) - GetTxnMgrMrcMonitorZone(GetTxnManager()) + 1;
			}
			return uiZone;
		}
		/// <summary>
		/// Pairs with the minimum. With the same example the range is 9 to 16; with zone 5 selected
		/// it is 1 to 8. Without a manager the result is 0.
		/// </summary>
		public unsafe virtual uint GetMaxZoneSupportedForAmpCmds()
		{
			uint uiZone = 0;
			if (GetTxnManager() != null)
			{
				uiZone = GetTxnMgrMrcMonitorZone(GetTxnManager());
				if (TxnMgrMrcisMonitorZoneEnabled(GetTxnManager()) && SelectedZone > GetTxnMgrMrcMonitorZone(GetTxnManager()))
				{
					uiZone = GetTxnMgrMrcMaxTotalZones(GetTxnManager());
				}
			}
			return uiZone;
		}

		/// <summary>
		/// False when there is no senses manager.
		/// </summary>
		public unsafe bool IsSenseTypeAvailable(uint senseNumber, SenseRoleType eSenseSetupType, SenseType eSenseType)
		{
			bool bStatus = false;
			if (GetTxnManagerSenses() != null)
			{
				bStatus = IsSenseTypeValid(GetTxnManagerSenses(), senseNumber, (int)eSenseSetupType, (int)eSenseType);
			}
			return bStatus;
		}
		/// <summary>
		/// The base deletion runs first, so listeners re-checking sense availability see the state
		/// after the command is gone.
		/// </summary>
		public override void DeleteCommand(GUIBase item, uint tier, GUIMacroCommand command)
		{
			base.DeleteCommand(item, tier, command);
			if (item != null && (item.GetType() == typeof(GUIPowerManagement) || item.GetType() == typeof(GUISenseTrigger)))
			{
				RaiseEnableSenseTypeEvent();
			}
		}

		/// <summary>
		/// Availability is re-announced for these item types even when the base insert returns
		/// false.
		/// </summary>
		public override bool InsertCommand(GUIBase item, uint tier, GUICommand command, GUIMacroCommand dest)
		{
			bool bStatus = base.InsertCommand(item, tier, command, dest);
			if (item != null)
			{
				if (item.GetType() == typeof(GUIPowerManagement) || item.GetType() == typeof(GUISenseTrigger))
				{
					RaiseEnableSenseTypeEvent();
				}
			}
			return bStatus;
		}
		/// <summary>
		/// After the base change, both power-management sense types (contact closure and IR) are
		/// re-queried and broadcast for this source.
		/// </summary>
		public override void SetPowerManagementSensorType(uint source, SenseType eType)
		{
			base.SetPowerManagementSensorType(source, eType);

			raise_EnableSenseTypeEvent(source, SenseRoleType.SENSE_ROLE_TYPE_POWER_MANAGEMENT, SenseType.SENSE_TYPE_CONTACT_CLOSURE, IsSenseTypeAvailable(source, SenseRoleType.SENSE_ROLE_TYPE_POWER_MANAGEMENT, SenseType.SENSE_TYPE_CONTACT_CLOSURE));
			raise_EnableSenseTypeEvent(source, SenseRoleType.SENSE_ROLE_TYPE_POWER_MANAGEMENT, SenseType.SENSE_TYPE_IR, IsSenseTypeAvailable(source, SenseRoleType.SENSE_ROLE_TYPE_POWER_MANAGEMENT, SenseType.SENSE_TYPE_IR));
		}
		
		/// <summary>
		/// The default project handle is released after the expand call and is not kept. The result
		/// is false when the manager or the handle is missing.
		/// </summary>
		unsafe bool ExpandSystem()
		{
			bool bStatus = false;			
			CDETxnManagerMrc* pTxnManager = GetTxnManager();
			if (pTxnManager != null)
			{
				XTHandle * hProjectXTHandle = GetDefaultProjectHandle() ;
				if (hProjectXTHandle != null)
				{
					bStatus = ExpandMRC88System(pTxnManager,  hProjectXTHandle);
					DeleteXTHandle(hProjectXTHandle, 1u);
					hProjectXTHandle = null;
				}
			}
			return bStatus;
		}
		/// <summary>
		/// Contracting can move the selected zone, so the old value is saved and ZoneSelectedEvent
		/// fires with the new zone only if it changed. This happens before SetExpandedSystem raises
		/// its zone-count event.
		/// </summary>
		unsafe bool ContractSystem()
		{
			bool bStatus = false;
			CDETxnManagerMrc* pTxnManager = GetTxnManager();
			uint oldSelectedZone = SelectedZone;
			if (pTxnManager != null)
			{
				bStatus = ContractMRC88System(pTxnManager);
			}
			if (ZoneSelectedEvent != null && oldSelectedZone != SelectedZone)
				raise_ZoneSelectedEvent(SelectedZone);
			return bStatus;
		}

		protected void raise_ZoneSelectedEvent(uint i1)
		{
			if (ZoneSelectedEvent != null)
				ZoneSelectedEvent(i1);
		}

		protected void raise_ZoneCountChanged()
		{
			if (ZoneCountChanged != null)
				ZoneCountChanged();
		}

		protected void raise_SupportedZonesForAmpCmdChangedEvent(uint i1, uint i2)
		{
			if (SupportedZonesForAmpCmdChangedEvent != null)
				SupportedZonesForAmpCmdChangedEvent(i1, i2);
		}

		protected void raise_EnableSenseTypeEvent(uint i1, SenseRoleType i2, SenseType i3, bool i4)
		{
			if (EnableSenseTypeEvent != null)
				EnableSenseTypeEvent(i1, i2, i3, i4);
		}

		protected void raise_PowerManagementSensorTypeChangedEvent(uint i1, SenseType i2)
		{
			if (PowerManagementSensorTypeChangedEvent != null)
				PowerManagementSensorTypeChangedEvent(i1, i2);
		}
	}
}
