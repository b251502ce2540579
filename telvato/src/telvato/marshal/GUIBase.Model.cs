using System.Collections.Generic;

namespace telvato.marshal
{
	/// <summary>What the transaction manager needs of an item's macros beyond one tier.</summary>
	public partial class GUIBase
	{
		/// <summary>Empties the macros of every tier from firstTier up.</summary>
		internal void ClearMacros(uint firstTier)
		{
			foreach (KeyValuePair<uint, List<GUIMacroCommand>> macro in m_macros)
				if (macro.Key >= firstTier)
					macro.Value.Clear();
		}

		internal IEnumerable<List<GUIMacroCommand>> Macros
		{
			get
			{
				lock (m_macros)
					return new List<List<GUIMacroCommand>>(m_macros.Values);
			}
		}
	}
}
