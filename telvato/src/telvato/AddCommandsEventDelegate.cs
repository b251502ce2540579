using telvato.marshal;

namespace telvato
{
	/// <summary>
	/// Summary description for AddCommandEventDelegate.
	/// </summary>
	/// 
	#region AddCommandsEventDelegate

	public delegate void AddCommandsEventDelegate(object sender, AddCommandsEventArgs e);
	#endregion
}
