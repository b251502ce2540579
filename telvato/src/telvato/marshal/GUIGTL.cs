/*
 * Keeps the state of one GTL: its identity and name, a single rectangle for its position and size,
 * an ordered list of images, and a set of behaviour flags. The order of the image list matters,
 * because OriginalSize reads the first image and GetBmpList renders the images in that order at
 * the current rectangle size. Locking does not overwrite the move and resize flags. Instead, their
 * getters combine each stored flag with the lock, so unlocking restores the earlier settings. Copy
 * takes over the state of another GTL, cloning its images and keywords.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using telvato.ManagedEnums;

namespace telvato.marshal
{
    /// <summary>
    /// A GTL: an object on a page (button, text box, bar, image list ...) with its position, its
    /// images and a macro for each tier.
    /// </summary>
    [Serializable]
    public partial class GUIGTL : GUIBase
    {
        /// <summary>
        /// The field is not serialized, so a deserialized GTL starts with no handlers attached.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler OnNameChanged;

        private uint m_objId;
        private string m_name = String.Empty;
        private GUIPage m_page;
        /// <summary>
        /// The one position and size of the GTL, whatever coordinate flag a caller passes.
        /// </summary>
        private Rectangle m_rect;
        /// <summary>
        /// Index 0 is the first image, which OriginalSize reads; moving or deleting images changes
        /// which one that is.
        /// </summary>
        private List<GUIGraphic> m_graphics = new List<GUIGraphic>();
        private GraphicType m_graphicType = GraphicType.GTL_BUTTON;
        private GfxBarType m_barType = GfxBarType.BarType_None;
        private NavigationType m_navigationType = NavigationType.NavigationTypeNone;
        private Color m_color = Color.Black;
        private List<string> m_keywords = new List<string>();
        /// <summary>
        /// Null until one is set; Copy shares the same instance between both GTLs.
        /// </summary>
        private GUIFeedbackDriver m_feedbackDriver;
        private bool m_canMoveByDragging = true;
        private bool m_isResizable = true;
        private bool m_isLocked;
        private bool m_isStatic;
        private bool m_isDefault;
        private bool m_isInvisible;
        private bool m_isSelectable = true;
        private bool m_isTouchable = true;
        private bool m_isSource;
        private bool m_isPIP;
        private bool m_isMrc88ObjectEmulation;
        private Rectangle m_levelOffset;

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
                // The event fires only on a real change, so setting the same name again stays
                // silent.
                if (m_name != value)
                {
                    m_name = value;
                    // The handler is read twice, once here and once in the call below.
                    if (OnNameChanged != null)
                    {
                        OnNameChanged(this, EventArgs.Empty);
                    }
                }
            }
        }

        public GUIPage Page
        {
            get
            {
                return m_page;
            }
            set
            {
                m_page = value;
            }
        }

        public GraphicType GraphicType
        {
            get
            {
                return m_graphicType;
            }
            set
            {
                m_graphicType = value;
            }
        }

        public GfxBarType BarType
        {
            get
            {
                return m_barType;
            }
            set
            {
                m_barType = value;
            }
        }

        public NavigationType NavigationType
        {
            get
            {
                return m_navigationType;
            }
            set
            {
                m_navigationType = value;
            }
        }

        public Color Color
        {
            get
            {
                return m_color;
            }
            set
            {
                m_color = value;
            }
        }

        public List<string> Keywords
        {
            get
            {
                return m_keywords;
            }
            set
            {
                m_keywords = value;
            }
        }

        public GUIFeedbackDriver FeedbackDriver
        {
            get
            {
                return m_feedbackDriver;
            }
            set
            {
                m_feedbackDriver = value;
            }
        }

        /// <summary>
        /// A locked GTL can be neither moved nor resized.
        /// </summary>
        public bool CanMoveByDragging
        {
            get
            {
                // For example, if dragging is set to false, the GTL is locked and then unlocked,
                // the result is still false, because the setter stores only the flag's own value.
                return m_canMoveByDragging && !m_isLocked;
            }
            set
            {
                m_canMoveByDragging = value;
            }
        }

        public bool IsResizable
        {
            get
            {
                // The same rule as CanMoveByDragging: the lock hides the stored flag without
                // changing it.
                return m_isResizable && !m_isLocked;
            }
            set
            {
                m_isResizable = value;
            }
        }

        public bool IsLocked
        {
            get
            {
                return m_isLocked;
            }
            set
            {
                m_isLocked = value;
            }
        }

        public bool IsStatic
        {
            get
            {
                return m_isStatic;
            }
            set
            {
                m_isStatic = value;
            }
        }

        public bool IsDefault
        {
            get
            {
                return m_isDefault;
            }
            set
            {
                m_isDefault = value;
            }
        }

        public bool IsInvisible
        {
            get
            {
                return m_isInvisible;
            }
            set
            {
                m_isInvisible = value;
            }
        }

        public bool IsSelectable
        {
            get
            {
                return m_isSelectable;
            }
            set
            {
                m_isSelectable = value;
            }
        }

        public bool IsTouchable
        {
            get
            {
                return m_isTouchable;
            }
            set
            {
                m_isTouchable = value;
            }
        }

        public bool IsSource
        {
            get
            {
                return m_isSource;
            }
            set
            {
                m_isSource = value;
            }
        }

        public bool IsPIP
        {
            get
            {
                return m_isPIP;
            }
            set
            {
                m_isPIP = value;
            }
        }

        public bool IsMrc88ObjectEmulation
        {
            get
            {
                return m_isMrc88ObjectEmulation;
            }
            set
            {
                m_isMrc88ObjectEmulation = value;
            }
        }

        /// <summary>
        /// Where a battery meter's level shows in its image.
        /// </summary>
        public Rectangle LevelOffset
        {
            get
            {
                return m_levelOffset;
            }
            set
            {
                m_levelOffset = value;
            }
        }

        /// <summary>
        /// The size of the first image as it was added; Empty when there is none.
        /// </summary>
        public Size OriginalSize
        {
            get
            {
                // GetGraphic returns null on an empty list, which gives Size.Empty. The size comes
                // from the stored bitmap, not from m_rect, because Render draws scaled copies and
                // never resizes the original.
                GUIGraphic graphic = GetGraphic(0);
                return (graphic != null && graphic.Image != null) ? graphic.Image.Size : Size.Empty;
            }
        }

        /// <summary>
        /// The flag names the coordinate mode of the caller; the GTL keeps one rectangle, in the
        /// page's coordinates, for both.
        /// </summary>
        public Rectangle GetCoordinates(bool bScreen)
        {
            return m_rect;
        }

        public void SetCoordinates(Rectangle rect, bool bScreen)
        {
            // The flag does not change which rectangle is written, so both overloads set the same
            // m_rect.
            m_rect = rect;
        }

        public void SetCoordinates(Rectangle rect)
        {
            m_rect = rect;
        }

        public Point get_TopLeft(bool bScreen)
        {
            return GetCoordinates(bScreen).Location;
        }

        public List<GUIGraphic> GetGraphicList()
        {
            // This is the live list, so adding or removing items through it changes the GTL
            // directly.
            return m_graphics;
        }

        /// <summary>
        /// Null when index is past the last graphic.
        /// </summary>
        public GUIGraphic GetGraphic(uint index)
        {
            // The uint is compared with Count as a wider integer, so a large index gives null
            // rather than wrapping around to a negative one.
            return index < m_graphics.Count ? m_graphics[(int)index] : null;
        }

        public int GetGraphicIndex(GUIGraphic graphic)
        {
            // Returns -1 when the graphic is absent; when the same graphic is in the list twice,
            // the first position is returned.
            return m_graphics.IndexOf(graphic);
        }

        /// <summary>
        /// Appends a graphic holding bmp and returns it.
        /// </summary>
        public GUIGraphic AddGraphic(Bitmap bmp)
        {
            GUIGraphic graphic = new GUIGraphic();
            // The graphic holds bmp itself, not a copy, so later drawing on bmp shows up in this
            // graphic.
            graphic.Image = bmp;
            m_graphics.Add(graphic);
            return graphic;
        }

        public void DeleteGraphic(uint index)
        {
            // An index past the end is ignored, so no exception is thrown.
            if (index < m_graphics.Count)
            {
                m_graphics.RemoveAt((int)index);
            }
        }

        /// <summary>
        /// Swaps the graphic with the one before it; the first stays where it is.
        /// </summary>
        public void MoveGraphicLeft(GUIGraphic graphic)
        {
            int index = m_graphics.IndexOf(graphic);
            // A graphic that is absent (index -1) or already first (index 0) leaves the list
            // unchanged.
            if (index > 0)
            {
                m_graphics[index] = m_graphics[index - 1];
                m_graphics[index - 1] = graphic;
            }
        }

        /// <summary>
        /// Swaps the graphic with the one after it; the last stays where it is.
        /// </summary>
        public void MoveGraphicRight(GUIGraphic graphic)
        {
            int index = m_graphics.IndexOf(graphic);
            // For example, with three graphics, index 2 fails the test against Count - 1 = 2 and
            // stays in place; index -1 means absent.
            if (index >= 0 && index < m_graphics.Count - 1)
            {
                m_graphics[index] = m_graphics[index + 1];
                m_graphics[index + 1] = graphic;
            }
        }

        /// <summary>
        /// The images of the GTL as shown on the canvas, one for each graphic that has a bitmap,
        /// at the GTL's size.
        /// </summary>
        public List<Image> GetBmpList()
        {
            List<Image> bmpList = new List<Image>();
            foreach (GUIGraphic graphic in m_graphics)
            {
                // Each call draws new bitmaps; this GTL keeps no reference to them.
                Image image = graphic.Render(m_rect.Size);
                // Graphics without a bitmap are skipped, so a position in the returned list need
                // not match the graphic's index.
                if (image != null)
                {
                    bmpList.Add(image);
                }
            }
            return bmpList;
        }

        /// <summary>
        /// Sizes the GTL to the largest caption of its graphics; the position stays.
        /// </summary>
        public void SizeAccordingToText()
        {
            // The width and height are maximised separately, so captions measuring 40x15 and 60x12
            // give 60x15.
            Size size = Size.Empty;
            foreach (GUIGraphic graphic in m_graphics)
            {
                if (!String.IsNullOrEmpty(graphic.Caption))
                {
                    // A graphic without its own font is measured in the default font, as Render
                    // also draws it.
                    Size textSize = TextRenderer.MeasureText(graphic.Caption, graphic.Font ?? SystemFonts.DefaultFont);
                    size.Width = Math.Max(size.Width, textSize.Width);
                    size.Height = Math.Max(size.Height, textSize.Height);
                }
            }
            // With no non-empty caption the size stays Empty, and the GTL keeps its current size
            // instead of shrinking to nothing.
            if (!size.IsEmpty)
            {
                m_rect.Size = size;
            }
        }

        public bool IsNavigable()
        {
            return m_navigationType != NavigationType.NavigationTypeNone;
        }

        /// <summary>
        /// True when the macro of the tier selects a tuner preset.
        /// </summary>
        public bool DoesNavigateToPreset(uint tier)
        {
            // An empty macro gives false.
            bool bPreset = false;
            foreach (GUIMacroCommand command in GetMacro(tier))
            {
                // Steps with no command data are skipped, and the loop stops at the first tuner
                // preset it finds.
                if (command.Command != null && command.Command.Type == CommandDataType.TunerPreset)
                {
                    bPreset = true;
                    break;
                }
            }
            return bPreset;
        }

        /// <summary>
        /// Takes over the properties, position and images of source (the images cloned); the
        /// macros and the page stay.
        /// </summary>
        public void Copy(GUIGTL source)
        {
            // Copying from null or from itself does nothing; the object id and BankNumber are
            // never copied.
            if (source != null && source != this)
            {
                // This goes through the property, so OnNameChanged fires when the name differs.
                Name = source.m_name;
                m_rect = source.m_rect;
                m_graphicType = source.m_graphicType;
                m_barType = source.m_barType;
                m_navigationType = source.m_navigationType;
                m_color = source.m_color;
                // A new list, so later keyword edits on either GTL do not affect the other.
                m_keywords = new List<string>(source.m_keywords);
                m_feedbackDriver = source.m_feedbackDriver;
                m_canMoveByDragging = source.m_canMoveByDragging;
                m_isResizable = source.m_isResizable;
                m_isLocked = source.m_isLocked;
                m_isStatic = source.m_isStatic;
                m_isDefault = source.m_isDefault;
                m_isInvisible = source.m_isInvisible;
                m_isSelectable = source.m_isSelectable;
                m_isTouchable = source.m_isTouchable;
                m_isSource = source.m_isSource;
                m_isPIP = source.m_isPIP;
                m_isMrc88ObjectEmulation = source.m_isMrc88ObjectEmulation;
                m_levelOffset = source.m_levelOffset;
                // A new list of clones, so the two GTLs share neither the list nor any bitmap.
                m_graphics = new List<GUIGraphic>();
                foreach (GUIGraphic graphic in source.m_graphics)
                {
                    m_graphics.Add(graphic.Clone());
                }
            }
        }
    }
}
