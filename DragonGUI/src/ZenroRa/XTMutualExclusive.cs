using System;
using System.Windows.Forms;

namespace ZenroRa
{
	/// <summary>
	/// One of a group of sibling controls of which at most one is selected. Moving into a control
	/// selects it and unselects its siblings; each subclass shows and keeps its own state in
	/// SelectControl and UnSelectControl.
	/// </summary>
	public abstract class XTMutualExclusive : UserControl
	{
		private bool m_selected;

		public bool Selected
		{
			get { return m_selected; }
			set
			{
				if (value)
				{
					// The siblings let go first, so only one is ever shown selected.
					if (Parent != null)
					{
						foreach (Control ctrl in Parent.Controls)
						{
							XTMutualExclusive sibling = ctrl as XTMutualExclusive;
							if (sibling != null && sibling != this && sibling.Selected)
							{
								sibling.Selected = false;
							}
						}
					}
					if (!m_selected)
					{
						m_selected = true;
						SelectControl();
					}
				}
				else if (m_selected)
				{
					m_selected = false;
					UnSelectControl();
				}
			}
		}

		protected abstract void SelectControl();

		protected abstract void UnSelectControl();

		protected override void OnEnter(EventArgs e)
		{
			Selected = true;
			base.OnEnter(e);
		}

		protected override void OnClick(EventArgs e)
		{
			Selected = true;
			base.OnClick(e);
		}
	}
}
