namespace telvato
{
	/// <summary>
	/// Summary description for HighLightCmdHandler.
	/// </summary>
	public delegate void HighLightCmdHandler(int index);
}
