/*
 * Declares two event handler delegate types, each receiving a sender and a specific
 * event-arguments object.
 */
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Drawing.Design;

namespace CalveRio
{
	#region SCUIElements Events
	public delegate void PropertySpecEventHandler(object sender, PropertySpecEventArgs e);
	public delegate void InputBoxValidatingHandler(object sender, InputBoxValidatingArgs e);
	#endregion

}
