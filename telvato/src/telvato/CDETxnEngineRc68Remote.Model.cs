using telvato.ManagedEnums;

namespace telvato
{
	public partial class CDETxnEngineRc68Remote
	{
		/// <summary>The group code a keypad starts with, as displayed: 01, or 00 with no keypad.</summary>
		public uint GetDefaultDisplayGroupCode(Rc68KeypadType eType)
		{
			return eType == Rc68KeypadType.RC68_KEYPAD_NONE ? 0u : Module1.hct(1);
		}

		/// <summary>The overlay letter of a keypad, taken in order from OVERLAYS; empty with no keypad.</summary>
		private string GetOverlay(Rc68KeypadType eType)
		{
			return eType == Rc68KeypadType.RC68_KEYPAD_NONE ? string.Empty : OVERLAYS.Substring(((int)eType - 1) % OVERLAYS.Length, 1);
		}
	}
}
