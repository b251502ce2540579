/*
 * Delegate type for handlers that receive a sender and UpdateGTLDisplayArgs.
 */
namespace telvato
{
	#region UpdateGTLsDisplayHandler

	public delegate void UpdateGTLsDisplayHandler(object sender, UpdateGTLDisplayArgs args);
	#endregion
}
