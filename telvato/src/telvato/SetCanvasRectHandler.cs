namespace telvato
{
	/// <summary>
	/// Summary description for SetCanvasRectDelegate.
	/// </summary>
	#region SetCanvasRectDelegate
	
	public delegate void SetCanvasRectHandler(object sender, CanvasRectArgs args);
	#endregion
}
