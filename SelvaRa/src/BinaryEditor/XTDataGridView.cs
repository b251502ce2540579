/*
 * Binary editor grid that shows a byte list across columns, one byte per column, with an ASCII row
 * on top and a hexadecimal row below. m_data is the only store of the bytes: SetGridValues builds
 * one column more than there are bytes, and RefreshData copies each byte into both rows, showing
 * control codes 0–31 by their symbol names. Edits flow back into m_data from hex cell edits
 * (CellEndEdit), from key handling forwarded by XTDataGridViewTextBoxCell (RaiseKeyDown,
 * RaiseKeyPress) and from pastes. Copying goes through GetClipboardContent as a List<byte>, which
 * Paste reads back before it falls back to clipboard text.
 */
namespace BinaryEditor
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Windows.Forms;

    public class XTDataGridView : DataGridView
    {
        private const int ASCII_ROW = 0;
        private const int HEX_ROW = 1;
        private const int ROW_COUNT = 2;
        /// <summary>
        /// Byte i is shown in column i; Data returns and stores this same list object.
        /// </summary>
        private List<byte> m_data = new List<byte>();
        /// <summary>
        /// Names for byte values 0 to 31, indexed by the byte itself; the array length also sets
        /// the limit used by IsNonPrintableChar.
        /// </summary>
        private string[] m_asciiSymbolList = new string[] { 
            "NUL", "SOH", "STX", "ETX", "EOT", "ENQ", "ACK", "BEL", "BS", "HT", "LF", "VT", "FP", "CR", "SO", "SI", "DLE", "DC1", 
            "DC2", "DC3", "DC4", "NAK", "SYN", "ETB", "CAN", "EM", "SUB", "ESC", "FS", "GS", "RS", "US"
         };

        public XTDataGridView()
        {
            this.SelectionChanged += new EventHandler(this.XTDataGridView_SelectionChanged);
            this.CellEndEdit += new DataGridViewCellEventHandler(this.XTDataGridView_CellEndEdit);
            this.CellFormatting += new DataGridViewCellFormattingEventHandler(this.XTDataGridView_CellFormatting);
            this.RowsAdded += new DataGridViewRowsAddedEventHandler(this.XTDataGridView_RowsAdded);
        }

        private void XTDataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Row 1 is HEX_ROW; "X2" shows the byte value as two uppercase hex digits, e.g. 10
            // shows as 0A and 255 as FF.
            if (e.RowIndex == 1)
            {
                e.CellStyle.Format = "X2";
            }
        }

        private void XTDataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            XTDataGridView grv = sender as XTDataGridView;
            if (e != null && e.RowIndex == 1)
            {
                if (grv.CurrentCell != null)
                {
                    object item = grv.CurrentCell.Value;
                    if (item != null)
                    {
                        try
                        {
                            // Parses the typed text as base 16, e.g. "1f" gives 31; text that is
                            // not hex or is above FF throws into the empty catch, and m_data stays
                            // unchanged.
                            byte data = Convert.ToByte(item.ToString(), 0x10);
                            // An edit in the trailing empty column, whose index equals
                            // m_data.Count, appends the byte and adds a column, so an empty column
                            // stays at the end for the next byte.
                            if (e.ColumnIndex >= this.m_data.Count)
                            {
                                this.AddColumn(1);
                                this.m_data.Add(data);
                            }
                            else
                            {
                                this.m_data[e.ColumnIndex] = data;
                            }
                            // Move to the next column
                            this.CurrentCell = Rows[e.RowIndex].Cells[e.ColumnIndex + 1];
                        }
                        catch (Exception)
                        {
                        }
                        // Runs whether or not parsing succeeded, so a rejected entry is replaced
                        // by the stored byte or blanked.
                        this.RefreshData();
                        this.Refresh();
                    }
                }
            }
        }

        private void XTDataGridView_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
            // Uses the height of the new row for every row and adds the horizontal scroll bar, so
            // both rows fit without a vertical scroll bar.
            this.Height = (base.Rows[e.RowIndex].Height * base.Rows.Count) + this.HorizontalScrollBar.Height;
        }

        // Display cells in edit mode for hex data editing
        private void XTDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            if (CurrentCell == null)
            {
                return;
            }
            // Only hex cells open an editor on typing; ASCII cells enter edit mode only from code,
            // so their keystrokes are left to the key handling forwarded from the cell.
            if (CurrentCell.RowIndex == HEX_ROW)
            {
                EditMode = DataGridViewEditMode.EditOnKeystroke;
            }
            else
            {
                EditMode = DataGridViewEditMode.EditProgrammatically;
            }
            // Ensure the currently selected column is visible otherwise the caret may be displayed incorrectly
            this.FirstDisplayedCell = this.CurrentCell;
        }

        public string[] Symbols
        {
            get
            {
                return this.m_asciiSymbolList;
            }
        }

        public int TotalRowCount
        {
            get {
                return ROW_COUNT;
            }
        }

        public List<byte> Data
        {
            get
            {
                return this.m_data;
            }
            set
            {
                // SetGridValues must rebuild the columns and rows before RefreshData writes into
                // their cells.
                this.m_data = value;
                this.SetGridValues();
                this.RefreshData();
            }
        }

        /// <summary>
        /// Inserts one byte before column startCol and adds one column so the empty trailing column
        /// is kept; startCol equal to m_data.Count appends.
        /// </summary>
        public void Paste(byte text, int startCol)
        {
            this.AddColumnRange(1);
            this.m_data.Insert(startCol, text);
            this.RefreshData();
        }

        /// <summary>
        /// Example: pasting 3 bytes at column 2 of [A,B,C,D] gives [A,B,x,y,z,C,D] and three more
        /// columns.
        /// </summary>
        public void Paste(byte[] text, int startCol)
        {
            this.AddColumnRange(text.Length);
            this.m_data.InsertRange(startCol, text);
            this.RefreshData();
        }

        private void SetGridValues()
        {
            this.Rows.Clear();
            this.Columns.Clear();
            // One column per byte plus an empty trailing one for appending; the extra column also
            // guarantees at least one column, which DataGridView needs before rows can be added.
            this.AddColumnRange(this.m_data.Count + 1);
            if (base.Rows.Count == 0)
            {
                base.Rows.Add(ROW_COUNT);
            }
        }

        public void Copy()
        {
            // Sends Ctrl+C as a keystroke so the grid's standard copy handling runs, which calls
            // the GetClipboardContent override; the keystroke goes to whichever control has focus.
            System.Windows.Forms.SendKeys.Send("^C");
        }

        public void Paste()
        {
            try
            {
                if (this.SelectedCells.Count > 0)
                {
                    IDataObject data = Clipboard.GetDataObject();
                    // A List<byte> is what GetClipboardContent stores, so bytes copied from this
                    // grid come back unchanged, control codes included.
                    List<byte> list = data.GetData(typeof(List<byte>)) as List<byte>;
                    if (list != null)
                    {
                        this.Paste(list.ToArray(), this.SelectedCells[0].ColumnIndex);
                    }
                    else
                    {
                        string dataPresent = Clipboard.GetText();
                        // Text is encoded as ASCII, where characters outside 0–127 become '?'.
                        ASCIIEncoding encoding = new ASCIIEncoding();
                        this.Paste(encoding.GetBytes(dataPresent), this.SelectedCells[0].ColumnIndex);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        internal void RaiseKeyDown(KeyEventArgs e, int columnIndex, int rowIndex)
        {
            if ((e.KeyCode == Keys.V) && e.Control)
            {
                this.Paste();
            }
            else if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back))
            {
                int item = columnIndex;
                // Delete removes the byte under the cursor and Backspace the one to its left;
                // Backspace in column 0 gives -1, so nothing is removed.
                if (e.KeyCode == Keys.Back)
                {
                    item = columnIndex - 1;
                }
                // Columns past the data, such as the trailing empty column, have no byte to
                // remove.
                if (((item >= 0) && (item < base.ColumnCount)) && (item < this.m_data.Count))
                {
                    // The last remaining column is kept so the grid still has a cell to type into.
                    if (base.ColumnCount > 1)
                    {
                        base.Columns.RemoveAt(item);
                    }
                    if (this.m_data.Count > 0)
                    {
                        this.m_data.RemoveAt(item);
                    }
                }
            }
            // Runs after every key-down, handled or not, rewriting the cells from m_data.
            this.RefreshData();
        }

        internal void RaiseKeyPress(KeyPressEventArgs e, int columnIndex, int rowIndex)
        {
            // The character code is stored cast to a byte, e.g. 'A' inserts 65 before columnIndex.
            if (Char.IsLetterOrDigit(e.KeyChar) || Char.IsWhiteSpace(e.KeyChar) || Char.IsPunctuation(e.KeyChar) || Char.IsSymbol(e.KeyChar))
            {
                this.m_data.Insert(columnIndex, (byte)e.KeyChar);
                this.AddColumn(columnIndex + 1);
                this.RefreshData();
                // Move to the next column
                this.CurrentCell = Rows[rowIndex].Cells[columnIndex + 1];
            }
        }

        private void AddColumnRange(int numCols)
        {
            for (int index = 0; index < numCols; index++)
            {
                // The loop index becomes the header, so each call labels its new columns from 0
                // upward.
                this.AddColumn(index);
            }
        }

        /// <summary>
        /// Every column uses XTDataGridViewTextBoxCell so key events reach RaiseKeyDown and
        /// RaiseKeyPress; MaxInputLength 2 limits typing to two hex digits.
        /// </summary>
        private void AddColumn(char c)
        {
            DataGridViewColumn column = new DataGridViewColumn();
            column.HeaderText = c.ToString();
            column.Name = c.ToString();
            XTDataGridViewTextBoxCell cell = new XTDataGridViewTextBoxCell();
            cell.MaxInputLength = 2;
            column.CellTemplate = cell;
            this.Columns.Add(column);
        }

        private void AddColumn(int x)
        {
            // Only the first character of the number is used, e.g. 12 gives the header "1".
            this.AddColumn(x.ToString()[0]);
        }

        private void RefreshData()
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                this.RefreshData(i);
            }
        }

        private bool IsNonPrintableChar(byte data)
        {
            // A byte that has an entry in Symbols counts as non-printable, e.g. 9 gives true and
            // 65 gives false.
            if (data >= this.Symbols.Length)
            {
                return false;
            }
            return true;
        }

        private string GetASCIIString(byte data)
        {
            string txt;
            int val = (int)data;
            // Example: 13 gives "CR", while 65 is cast to char and gives "A".
            if (this.IsNonPrintableChar(data))
            {
                txt = this.Symbols[val];
            }
            else
            {
                txt = ((char)data).ToString();
            }
            return txt;
        }

        private void RefreshData(int column)
        {
            if (Rows.Count == ROW_COUNT)
            {
                if ((this.m_data.Count > 0) && (column < this.m_data.Count))
                {
                    // ASCII text
                    DataGridViewCell cell = Rows[ASCII_ROW].Cells[column];
                    Font font = this.Font;
                    Color foreColor = this.ForeColor;
                    // Control codes are drawn bold and blue so a symbol name such as "LF" stands
                    // apart from literal text.
                    if (this.IsNonPrintableChar(this.m_data[column]))
                    {
                        font = new Font(this.Font, FontStyle.Bold);
                        foreColor = Color.Blue;
                    }
                    cell.Style.ForeColor = foreColor;
                    cell.Style.Font = font;
                    cell.Value = this.GetASCIIString(this.m_data[column]);

                    // Hex data
                    Rows[HEX_ROW].Cells[column].Value = this.m_data[column];
                }
                else
                {
                    // Columns without a byte, such as the trailing one, are blanked in both rows.
                    Rows[ASCII_ROW].Cells[column].Value = null;
                    Rows[HEX_ROW].Cells[column].Value = null;
                }
            }
        }

        public override DataObject GetClipboardContent()
        {
            DataGridViewSelectedCellCollection selectedCells = base.SelectedCells;
            List<byte> data = new List<byte>();
            List<int> copiedColumns = new List<int>();
            // Cells are visited through IterReverse; with both rows selected a column comes up
            // twice, and its first visit sets its place in the copied bytes.
            foreach (DataGridViewCell cell in new IterReverse(selectedCells))
            {
                // The trailing empty column has no data, and each column is copied once.
                if (cell.ColumnIndex < this.m_data.Count && !copiedColumns.Contains(cell.ColumnIndex))
                {
                    copiedColumns.Add(cell.ColumnIndex);
                    data.Add(this.m_data[cell.ColumnIndex]);
                }
            }
            // Wrapping the List<byte> itself lets Paste read the bytes back by type.
            return new DataObject(data);
        }
    }
}
