namespace telvato
{
	/// <summary>
	/// Summary description for UpdateTierDelegate.
	/// </summary>
	#region UpdateTierDelegate
	
	public delegate void UpdateTierHandler(uint tier);
	#endregion
}
