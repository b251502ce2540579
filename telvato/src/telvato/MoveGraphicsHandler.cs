using System.Windows.Forms;

namespace telvato
{
	/// <summary>
	/// Summary description for MoveGraphicsDelegate.
	/// </summary>
	#region MoveGraphicsDelegate
	
	public delegate void MoveGraphicsHandler(uint[]graphicKeys, Keys keyData);
	#endregion
}
