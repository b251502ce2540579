/*
 * Holds one page: its name, its list of GTLs, an optional background graphic, and two flags. The
 * GTL list is exposed live and has no setter. The background can only be replaced through
 * SetBackground, which always stores its own bitmap, either copied or scaled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace telvato.marshal
{
    /// <summary>
    /// A page of the project: its GTLs and its background.
    /// </summary>
    [Serializable]
    public partial class GUIPage
    {
        /// <summary>
        /// The field is not serialized, so a deserialized page starts with no handlers attached.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler OnNameChanged;

        private uint m_objId;
        private string m_name = String.Empty;
        /// <summary>
        /// Contains checks membership with the list's own equality test.
        /// </summary>
        private List<GUIGTL> m_gtls = new List<GUIGTL>();
        private GUIGraphic m_background;
        private bool m_includeUniversal = true;
        private bool m_isFullVideoPage;

        public uint ObjId
        {
            get
            {
                return m_objId;
            }
            set
            {
                m_objId = value;
            }
        }

        /// <summary>
        /// OnNameChanged is raised when the name is set to another value.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                // The event fires only when the name actually changes.
                if (m_name != value)
                {
                    m_name = value;
                    if (OnNameChanged != null)
                    {
                        OnNameChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public List<GUIGTL> GTLViews
        {
            get
            {
                return m_gtls;
            }
        }

        public GUIGraphic BackgroundGraphic
        {
            get
            {
                return m_background;
            }
        }

        public bool IncludeUniversal
        {
            get
            {
                return m_includeUniversal;
            }
            set
            {
                m_includeUniversal = value;
            }
        }

        public bool IsFullVideoPage
        {
            get
            {
                return m_isFullVideoPage;
            }
            set
            {
                m_isFullVideoPage = value;
            }
        }

        public bool Contains(GUIGTL gtl)
        {
            return m_gtls.Contains(gtl);
        }

        /// <summary>
        /// Sets the background to bmp scaled to size (kept as it is when size is empty); null
        /// clears the background.
        /// </summary>
        public void SetBackground(Bitmap bmp, Size size)
        {
            if (bmp == null)
            {
                m_background = null;
            }
            else
            {
                GUIGraphic graphic = new GUIGraphic();
                // A new bitmap in both cases, so the page never holds the caller's bmp. An 800x480
                // bmp with size 400x240 is stored scaled; with Empty or 800x480 it is stored as a
                // plain copy.
                graphic.Image = (size.IsEmpty || size == bmp.Size) ? new Bitmap(bmp) : new Bitmap(bmp, size);
                m_background = graphic;
            }
        }
    }
}
