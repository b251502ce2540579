namespace telvato
{
	/// <summary>
	/// Summary description for CalculateMemoryDelegate.
	/// </summary>
	/// 
	#region CalculateMemoryHandler

	public delegate void CalculateMemoryHandler(object sender, MemoryCountArgs args);

	#endregion
}
