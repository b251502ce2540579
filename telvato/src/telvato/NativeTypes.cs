using System.Runtime.InteropServices;

// The engine's native classes. No native code exists any more: a pointer to one of these names a managed object
// registered in HandleTable (the model), except XTHandle, which is real memory.
namespace telvato
{
	/// <summary>
	/// The handle of an open project: the creator's handle at offset 0 and the project's at offset 4, as
	/// CBaseTxnEngine.GetCreator and GetProject read them. Allocated by Module1.NewHandle, freed by DeleteHandle.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct XTHandle
	{
		internal int Creator;
		internal int Project;
	}

	/// <summary>Handle of a TxnCreator.</summary>
	public struct CBaseCreator { }

	/// <summary>Handle of the TxnManager that holds the project.</summary>
	public struct CBasePrj { }

	public struct CBaseTxnManager { }

	public struct CDETxnManagerBase { }

	public struct CDETxnManagerRc68 { }

	public struct CDETxnManagerRs232 { }

	public struct CDETxnManagerSenses { }

	public struct CDETxnManagerSP4 { }

	public struct CDETxnManagerMrc
	{
		/// <summary>True when the front quad is set as one quarter (all four zones of the quad together).</summary>
		public static unsafe bool IsQuarterSetting(CDETxnManagerMrc* mgr)
		{
			return TxnManager.Of(mgr).QuarterSetting;
		}

		/// <summary>First zone of the selected zone's quad, e.g. zone 1 or 5.</summary>
		public static unsafe uint GetMinZoneDevice(CDETxnManagerMrc* mgr)
		{
			TxnManager txnMgr = TxnManager.Of(mgr);
			return (txnMgr.SelectedZone - 1) / 4 * 4 + 1;
		}

		/// <summary>Highest zone of the device the selected zone is on.</summary>
		public static unsafe uint GetMaxZoneDevice(CDETxnManagerMrc* mgr)
		{
			TxnManager txnMgr = TxnManager.Of(mgr);
			return txnMgr.SelectedZone > txnMgr.ZonesPerSystem ? txnMgr.ZoneCount : txnMgr.ZonesPerSystem;
		}
	}

	/// <summary>Handle of a GUICommand.</summary>
	public struct CBaseCommand { }

	/// <summary>Handle of a GUIBase item (GTL, RC68 key, RS232 command, sense or power object).</summary>
	public struct CBaseObject { }

	/// <summary>Handle of the XTSettings of an XTServerHandle.</summary>
	public struct CXTSettings { }

	/// <summary>Handle of the MemoryCalculator of a calculation run.</summary>
	public struct CBaseMemCalc { }

	/// <summary>Handle of the builder a calculation run counts with (the same MemoryCalculator).</summary>
	public struct CDEPXTBuilder { }

	/// <summary>Handle of the Clipboard of an engine.</summary>
	public struct CClipBoard { }

	internal struct CGraphic { }

	internal struct CXTObjSmartPtr { }

	internal struct XTRectType { }

	internal struct XTPointType { }

	internal struct XTRGBType { }
}
