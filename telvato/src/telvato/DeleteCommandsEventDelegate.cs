namespace telvato
{
	/// <summary>
	/// Summary description for DeleteCommandEventDelegate.
	/// </summary>
	/// 
	#region DeleteCommandsEventDelegate
	public delegate void DeleteCommandsEventDelegate(object sender, DeleteCommandsEventArgs e);
	#endregion
}
