using System.Collections.Generic;

namespace telvato.marshal
{
	public partial class GUIBase
	{
		/// <summary>Takes copies of the source's macros of every tier in place of its own.</summary>
		internal void CopyMacros(GUIBase source)
		{
			m_macros = TxnManager.Clone(source.m_macros);
		}
	}

	public partial class GUIGenericButton
	{
		/// <summary>The button's id, which the button list shows and finds it by.</summary>
		public override string ToString()
		{
			return Key.ToString();
		}
	}

	public partial class GUIRs232
	{
		/// <summary>The command's name, which the RS232 list shows.</summary>
		public override string ToString()
		{
			return "RS232 Command " + Key.ToString();
		}
	}
}
