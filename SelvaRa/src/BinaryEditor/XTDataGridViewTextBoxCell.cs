/*
 * Text box cell used for every column of the binary grid; it forwards key-down and key-press
 * events, with its own column and row, to the owning XTDataGridView before the normal cell
 * handling runs.
 */
namespace BinaryEditor
{
    using System.Windows.Forms;

    internal class XTDataGridViewTextBoxCell : DataGridViewTextBoxCell
    {
        public XTDataGridViewTextBoxCell()
        {
        }

        protected override void OnKeyDown(KeyEventArgs e, int rowIndex)
        {
            XTDataGridView grv = this.DataGridView as XTDataGridView;
            // Cells hosted in any other grid skip the forwarding and act as plain text box cells.
            if (grv != null)
            {
                grv.RaiseKeyDown(e, this.ColumnIndex, this.RowIndex);
            }
            base.OnKeyDown(e, rowIndex);
        }

        protected override void OnKeyPress(KeyPressEventArgs e, int rowIndex)
        {
            XTDataGridView grv = this.DataGridView as XTDataGridView;
            if (grv != null)
            {
                grv.RaiseKeyPress(e, this.ColumnIndex, this.RowIndex);
            }
            base.OnKeyPress(e, rowIndex);
        }
    }
}
