using System;
using System.Collections.Generic;
using System.Threading;
using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>The engine's side of the transfers to the unit: macro tests and the RF2IR configuration.</summary>
	public partial class CBaseTxnEngine
	{
		/// <summary>
		/// Has the unit run the item's macro for the tier, command by command, highlighting each as it goes;
		/// the end event tells whether the unit cannot test macros or the test failed. Nothing for no item.
		/// </summary>
		public void TestMacro(GUIBase item, uint tier)
		{
			if (item == null)
				return;
			raise_OnTestMacroStart(this, EventArgs.Empty);
			TestMacroResultType result = TestMacroResultType.evTestMacroResult_Unsupported;
			if (CanTestMacro() && m_pXfer != null)
			{
				List<GUICommand> commands = new List<GUICommand>();
				TxnManager txnMgr = GetModel();
				lock (txnMgr != null ? txnMgr.Main : (object)item)
					foreach (GUIMacroCommand command in item.GetMacro(tier))
						commands.Add(command.Command);
				m_pXfer.OnTestMacroTestingOn += PrjXfer_TestMacroTestingOnEvent;
				result = m_pXfer.TestMacro(commands) ? TestMacroResultType.evTestMacroResult_Passed : TestMacroResultType.evTestMacroResult_Failed;
				m_pXfer.OnTestMacroTestingOn -= PrjXfer_TestMacroTestingOnEvent;
			}
			raise_OnTestMacroEnd(result);
		}

		/// <summary>Starts sending the configuration of the RF2IR module (a GUIRFIr); false while a transfer runs.</summary>
		public bool TransferRFIrConfig(object rfir)
		{
			bool bStarted = (m_pXferThread != null && !m_pXferThread.IsAlive) || m_pXferThread == null;
			if (bStarted)
				CreateTransferThread(delegate() { m_pXfer.TransferRFIrConfig(rfir as GUIRFIr); });
			return bStarted;
		}
	}
}
