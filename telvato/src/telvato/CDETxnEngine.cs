/*
 * Connects designer GUI items to native transaction managers reached through pointers.
 * GetTxnManager(item) and UpdateSelectedItems choose a path from the item's exact runtime type:
 * the RS232, RC68 or senses sub-manager, or the engine's main manager. The sub-managers are looked
 * up on every call from the manager GetTxnManager() returns, so each path gives null when that
 * manager is missing. Property edits and status-bar requests leave through events.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using telvato.marshal ;
using telvato.ManagedEnums;

namespace telvato
{
	public partial class CDETxnEngine : CBaseTxnEngine
	{
		/// <summary>
		/// Listeners get a string and a point; RaiseUpdateStatusBar and raise_UpdateStatusBar
		/// invoke it.
		/// </summary>
		public delegate void __Delegate_UpdateStatusBar(String p0, Point p1);
		public event __Delegate_UpdateStatusBar UpdateStatusBar;

		public CDETxnEngine(BaseUnitType eBaseUnit, XTServerHandle pServerHandle)
			: base(eBaseUnit, pServerHandle)

		{

		}
		/// <summary>
		/// Write-only; assigning it does nothing when no senses manager is available, and the enum
		/// is passed to the native call as an int.
		/// </summary>
		public unsafe SenseRoleType CurrentSenseRoleType
		{
			set
			{
				if (GetTxnManagerSenses() != null)
				{
					SetCurrentSenseRoleType(GetTxnManagerSenses(), (int)value);
				}
			}
		}
		/// <summary>
		/// Does nothing if either GTL is null; otherwise calls sourceGTL.Copy(propGTL) and raises
		/// OnGTLPropertiesChange with a one-element list holding sourceGTL and false.
		/// </summary>
		public virtual void ApplyPropChanges(GUIGTL sourceGTL, GUIGTL propGTL)
		{
			if (sourceGTL != null && propGTL != null)
			{
				List<GUIGTL> gtls;
				sourceGTL.Copy(propGTL);
				gtls = new List<GUIGTL>();
				gtls.Add(sourceGTL);
				raise_OnGTLPropertiesChange(this, new UpdateGTLDisplayArgs(gtls, false));
			}
		}

		/// <summary>
		/// Types are compared exactly with GetType(), so a subclass of GUIRs232 or GUIRC68 gets the
		/// main manager. Sense triggers and power management share the senses manager. The result
		/// is null when the item or the main manager is null.
		/// </summary>
		protected unsafe override CDETxnManagerBase* GetTxnManager(GUIBase item)
		{
			CDETxnManagerBase* pTxnManager = null;
			if (GetTxnManager() != null && item != null)
			{
				if (item.GetType() == typeof(GUIRs232))
				{
					pTxnManager = (CDETxnManagerBase*) GetTxnManagerRS232();
				}
				else if (item.GetType() == typeof(GUIRC68))
				{
					pTxnManager = (CDETxnManagerBase*) GetTxnManagerRC68();
				}
				else if (item.GetType() == typeof(GUISenseTrigger) || item.GetType() == typeof(GUIPowerManagement))
				{
					pTxnManager = (CDETxnManagerBase*) GetTxnManagerSenses();
				}
				else
				{
					pTxnManager = (CDETxnManagerBase*) GetTxnManager();
				}
			}
			
			return pTxnManager;
		}
		/// <summary>
		/// GTLs and generic buttons share UpdateSelectedGTLs; a null or unlisted type is ignored.
		/// </summary>
		public override void UpdateSelectedItems(List<GUIBase> list, Type itemsType)
		{
			if (itemsType != null)
			{
				if (itemsType == typeof(GUIGTL) || itemsType == typeof(GUIGenericButton))
				{
					UpdateSelectedGTLs(list);
				}
				else if (itemsType == typeof(GUIRC68))
				{
					UpdateSelectedRC68(list);
				}
				else if (itemsType == typeof(GUIRs232))
				{
					UpdateSelectedRS232(list);
				}
				else if (itemsType == typeof(GUIPowerManagement))
				{
					UpdateSelectedPowerManagement(list);
				}
				else if (itemsType == typeof(GUISenseTrigger))
				{
					UpdateSelectedSenseTrigger(list);
				}
			}
		}
		
		protected void RaiseUpdateStatusBar(string type, Point topLeft)
		{
			if (UpdateStatusBar != null)
				raise_UpdateStatusBar(type, topLeft) ;
		}
		/// <summary>
		/// Each sub-manager accessor returns null when the main manager is missing, and otherwise
		/// returns whatever the native lookup gives.
		/// </summary>
		protected unsafe CDETxnManagerRc68* GetTxnManagerRC68()
		{
			CDETxnManagerRc68 * pTxnManager = null;
			if (GetTxnManager() != null)
			{
				pTxnManager = TxnMgrGetRc68(GetTxnManager());
			}
			return pTxnManager ;
		}
		protected unsafe CDETxnManagerRs232* GetTxnManagerRS232()
		{
			CDETxnManagerRs232* pTxnManager = null;
			if (GetTxnManager() != null)
			{
				pTxnManager = TxnMgrGetRs232(GetTxnManager());
			}
			return pTxnManager ;
		}
		protected unsafe CDETxnManagerSenses* GetTxnManagerSenses()
		{
			CDETxnManagerSenses * pTxnManager = null;
			if (GetTxnManager() != null)
			{
				pTxnManager = TxnMgrGetSenses(GetTxnManager());
			}
			return pTxnManager ;
		}
		/// <summary>
		/// Only list[0] is used. A null or empty list, a missing senses manager, or a first item
		/// that is not a GUIPowerManagement leaves the setting unchanged.
		/// </summary>
		protected unsafe void UpdateSelectedPowerManagement(List<GUIBase> list)
		{

			if (list != null)
			{
				if (list.Count > 0)
				{
					if (GetTxnManagerSenses() != null)
					{
						GUIPowerManagement powerManagement = list[0] as GUIPowerManagement;
						if (powerManagement != null)
						{
							SetPowerManagementMode(GetTxnManagerSenses(),powerManagement.SourceNumber, (int) powerManagement.ManagementType);
						}
					}
				}
			}
		}
		/// <summary>
		/// Same pattern as UpdateSelectedPowerManagement: only the first item, and only if it is a
		/// GUISenseTrigger.
		/// </summary>
		protected unsafe void UpdateSelectedSenseTrigger(List<GUIBase> list)
		{

			if (list != null)
			{
				if (list.Count > 0)
				{
					if (GetTxnManagerSenses() != null)
					{
						GUISenseTrigger senseTrigger = list[0] as GUISenseTrigger;
						if (senseTrigger != null)
						{
							SetSenseTransitionType(GetTxnManagerSenses(), senseTrigger.SenseNumber, (int) senseTrigger.TriggerType);
						}
					}
				}
			}
		}

		protected void raise_UpdateStatusBar(string i1, Point i2)
		{
			if (UpdateStatusBar != null)
				UpdateStatusBar(i1, i2);
		}
	}
}
