using System.Collections;

namespace telvato
{
	/// <summary>
	/// Summary description for DisplayMacroDelegate.
	/// </summary>
	/// 

	public delegate void DisplayMacroHandler(System.Collections.ArrayList commands);
}
