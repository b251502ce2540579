using System.ComponentModel;
using System.Windows.Forms;

namespace SelvaRa
{
	/// <summary>
	/// A tool strip item that hosts an XTNumericUpDown, so a tool bar can carry a spin box. The
	/// numeric properties are handed straight to the hosted control.
	/// </summary>
	public class ToolStripUpDown : ToolStripControlHost
	{
		public ToolStripUpDown()
			: base(new XTNumericUpDown())
		{
		}

		[Browsable(false)]
		public XTNumericUpDown NumericUpDown
		{
			get { return Control as XTNumericUpDown; }
		}

		public int DecimalPlaces
		{
			get { return NumericUpDown.DecimalPlaces; }
			set { NumericUpDown.DecimalPlaces = value; }
		}

		public decimal Increment
		{
			get { return NumericUpDown.Increment; }
			set { NumericUpDown.Increment = value; }
		}

		public decimal Maximum
		{
			get { return NumericUpDown.Maximum; }
			set { NumericUpDown.Maximum = value; }
		}

		public decimal Minimum
		{
			get { return NumericUpDown.Minimum; }
			set { NumericUpDown.Minimum = value; }
		}

		/// <summary>
		/// Up at Maximum goes round to Minimum, and Down at Minimum to Maximum.
		/// </summary>
		public bool Wrappable
		{
			get { return NumericUpDown.Wrappable; }
			set { NumericUpDown.Wrappable = value; }
		}
	}
}
