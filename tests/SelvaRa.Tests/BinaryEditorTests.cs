using System.Collections.Generic;
using System.Windows.Forms;
using BinaryEditor;
using Xunit;

namespace SelvaRa.Tests
{
    public class BinaryEditorTests
    {
        [Fact]
        public void CopyingEveryCellCopiesTheByteOnce()
        {
            using (Form form = new Form())
            {
                XTDataGridView grid = new XTDataGridView();
                form.Controls.Add(grid);
                form.Show();
                grid.Data = new List<byte>(new byte[] { 0x41 });
                // Both rows of the byte's column and the trailing empty column, as Ctrl+A selects them.
                grid.SelectAll();
                Assert.Equal(new byte[] { 0x41 }, (grid.GetClipboardContent().GetData(typeof(List<byte>)) as List<byte>).ToArray());
            }
        }
    }
}
