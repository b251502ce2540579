/*
 * NumericUpDown whose arrow buttons wrap between Minimum and Maximum when Wrappable is set.
 */
using System.Windows.Forms;

namespace SelvaRa
{
    public class XTNumericUpDown:NumericUpDown
    {
        bool m_wrappable = false;

        public XTNumericUpDown()
        {
        }

        public bool Wrappable
        {
            get{return m_wrappable;}
            set{m_wrappable = value;}
        }

        public override void UpButton()
        {
            // With Minimum 0, Maximum 9 and Wrappable on, Up at 9 goes to 0. Otherwise the base
            // class steps normally.
            if(Value >= Maximum && Wrappable)
            {
                Value = Minimum;
            }
            else
            {
                base.UpButton();
            }
        }
        public override void DownButton()
        {
            // Mirror of UpButton: with wrapping on, Down at Minimum jumps to Maximum.
            if(Value <= Minimum && Wrappable)
            {
                Value = Maximum;
            }
            else
            {
                base.DownButton();
            }
        }
    }
}
