using System.Collections.Generic;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>The sub-managers (RC68, RS232, senses) of CDETxnEngine and what it sets on them.</summary>
	public partial class CDETxnEngine
	{
		protected static unsafe CDETxnManagerRc68* TxnMgrGetRc68(CDETxnManagerBase* pTxnManager)
		{
			return (CDETxnManagerRc68*)TxnManager.Of(pTxnManager).Main.Rc68.Handle;
		}

		protected static unsafe CDETxnManagerRs232* TxnMgrGetRs232(CDETxnManagerBase* pTxnManager)
		{
			return (CDETxnManagerRs232*)TxnManager.Of(pTxnManager).Main.Rs232.Handle;
		}

		protected static unsafe CDETxnManagerSenses* TxnMgrGetSenses(CDETxnManagerBase* pTxnManager)
		{
			return (CDETxnManagerSenses*)TxnManager.Of(pTxnManager).Main.Senses.Handle;
		}

		protected static unsafe void SetCurrentSenseRoleType(CDETxnManagerSenses* pTxnManager, int role)
		{
			TxnManager.Of(pTxnManager).CurrentSenseRole = (SenseRoleType)role;
		}

		/// <summary>Selects the power source and its mode (the tier of its macro).</summary>
		protected static unsafe void SetPowerManagementMode(CDETxnManagerSenses* pTxnManager, uint source, int mode)
		{
			TxnManager txnMgr = TxnManager.Of(pTxnManager);
			txnMgr.SelectedSource = source;
			txnMgr.SelectedPowerMode = (PowerManagementType)mode;
		}

		/// <summary>Selects the sense input and its transition (the tier of its macro).</summary>
		protected static unsafe void SetSenseTransitionType(CDETxnManagerSenses* pTxnManager, uint sense, int type)
		{
			TxnManager txnMgr = TxnManager.Of(pTxnManager);
			txnMgr.SelectedSense = sense;
			txnMgr.SelectedTransition = (SenseTriggerType)type;
		}

		/// <summary>The sensor (current or video) that power management of the source watches.</summary>
		public virtual unsafe void SetPowerManagementSensorType(uint source, SenseType eType)
		{
			if (GetTxnManagerSenses() != null)
			{
				TxnManager txnMgr = TxnManager.Of(GetTxnManagerSenses());
				lock (txnMgr.Main)
					txnMgr.Main.PowerSensorTypes[source] = eType;
			}
		}

		protected unsafe void UpdateSelectedRC68(List<GUIBase> list)
		{
			if (GetTxnManagerRC68() != null)
				TxnManager.Of(GetTxnManagerRC68()).Selected = list != null ? new List<GUIBase>(list) : new List<GUIBase>();
		}

		protected unsafe void UpdateSelectedRS232(List<GUIBase> list)
		{
			if (GetTxnManagerRS232() != null)
				TxnManager.Of(GetTxnManagerRS232()).Selected = list != null ? new List<GUIBase>(list) : new List<GUIBase>();
		}
	}
}
