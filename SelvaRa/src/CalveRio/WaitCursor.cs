using System;
using System.Windows.Forms;

namespace CalveRio
{
    /// <summary>
    /// Shows the wait cursor from construction until Dispose, which puts back the cursor shown
    /// before: <c>using (new WaitCursor()) { ... }</c>.
    /// </summary>
    public class WaitCursor : IDisposable
    {
        private Cursor m_previous;

        public WaitCursor()
        {
            m_previous = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose()
        {
            Cursor.Current = m_previous;
        }
    }
}
