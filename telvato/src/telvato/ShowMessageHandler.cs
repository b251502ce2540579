namespace telvato
{
	/// <summary>
	/// Summary description for ShowMessageHandler.
	/// </summary>
	public delegate void ShowMessageHandler(string message);
}
