using System;
using System.Collections.Generic;

namespace telvato.marshal
{
    /// <summary>
    /// What the palette engine (CDEBCI) keeps on a command.
    /// </summary>
    public partial class GUIBCICommand
    {
        private uint m_bciId;

        /// <summary>
        /// The palette entry the command was stored as or read from; 0 for a command not stored
        /// yet. Copies keep it, so storing a copy again updates its entry.
        /// </summary>
        internal uint BciId
        {
            get { return m_bciId; }
            set { m_bciId = value; }
        }

        /// <summary>
        /// The code entries themselves (one, or two for a toggle).
        /// </summary>
        internal List<byte[]> Codes
        {
            get { return m_irList; }
            set { m_irList = value; }
        }
    }
}
