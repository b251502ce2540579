/*
 * Delegate type for handlers that receive a single TestMacroResultType value.
 */
using telvato.ManagedEnums;

namespace telvato
{
	#region TestMacroEndHandler

	public delegate void TestMacroEndHandler(TestMacroResultType result);
	#endregion
}
