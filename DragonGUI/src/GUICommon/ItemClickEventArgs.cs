using System;
using System.Collections.Generic;
using System.Windows.Forms;
using telvato.marshal;

namespace GUICommon
{
	/// <summary>
	/// Raised by every list or canvas whose items can carry a macro. The unit control hands the
	/// items and their type to the engine as the current selection.
	/// </summary>
	public delegate void ItemsClickDelegate(object sender, ItemClickEventArgs e);

	public class ItemClickEventArgs : EventArgs
	{
		private List<GUIBase> m_items;
		private Type m_itemsType;
		private MouseEventArgs m_mouseArgs;

		/// <summary>
		/// mouseArgs is null when the selection did not come from a mouse click; the receiver then
		/// treats it as a left click.
		/// </summary>
		public ItemClickEventArgs(List<GUIBase> items, Type itemsType, MouseEventArgs mouseArgs)
		{
			m_items = items;
			m_itemsType = itemsType;
			m_mouseArgs = mouseArgs;
		}

		public List<GUIBase> Items
		{
			get { return m_items; }
		}

		public Type ItemsType
		{
			get { return m_itemsType; }
		}

		public MouseEventArgs MouseArgs
		{
			get { return m_mouseArgs; }
		}
	}
}
