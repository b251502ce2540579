using telvato.ManagedEnums;
using telvato.marshal;

namespace telvato
{
	/// <summary>What the RC68 editors ask of the RC68 remote engine: keypad names, RC68 commands and the selection.</summary>
	public partial class CDETxnEngineRc68Remote
	{
		public static string GetRc68KeypadName(Rc68KeypadType eType)
		{
			return eType == Rc68KeypadType.RC68_KEYPAD_NONE ? "None" : "RC68";
		}

		/// <summary>The command that sends the key's code under the current group code; null for a code past one byte.</summary>
		public GUICommandRc68 CreateRC68Command(uint key, string name)
		{
			GUICommandRc68 command = null;
			if (key < TxnManager.Rc68CodeCount)
			{
				command = new GUICommandRc68();
				command.Type = CommandDataType.IR;
				command.Name = name;
				command.RC68GroupCode = m_realGroupCode;
				command.RC68CommandCode = key;
			}
			return command;
		}

		public void ClearCurrentSelection()
		{
			TxnManager txnMgr = TxnModel;
			if (txnMgr != null)
				lock (txnMgr.Main)
					txnMgr.Selected.Clear();
		}
	}
}
