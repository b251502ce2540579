/*
 * Holds one bitmap plus drawing settings for a caption, a border and a circle. The stored bitmap
 * is never drawn on. Render instead makes a scaled copy and draws the circle, then the border,
 * then the caption onto it, so the caption ends up on top. Clone gives a copy with its own bitmap;
 * the other settings are copied field by field.
 */
using System;
using System.Drawing;

namespace telvato.marshal
{
    /// <summary>
    /// One image of a GTL or a page background, with the caption, border and circle drawn on it.
    /// </summary>
    [Serializable]
    public partial class GUIGraphic
    {
        private Bitmap m_image;
        private string m_caption = String.Empty;
        private Font m_font;
        private Color m_fontColor = Color.Black;
        private bool m_drawBorder;
        private Color m_borderColor = Color.Black;
        private bool m_drawCircle;
        private Color m_circleColor = Color.Black;
        /// <summary>
        /// Used as given, in the pixel coordinates of the rendered copy; scaling does not adjust
        /// it.
        /// </summary>
        private Rectangle m_circleDimensions;

        public Bitmap Image
        {
            get
            {
                return m_image;
            }
            set
            {
                m_image = value;
            }
        }

        public string Caption
        {
            get
            {
                return m_caption;
            }
            set
            {
                m_caption = value;
            }
        }

        public Font Font
        {
            get
            {
                return m_font;
            }
            set
            {
                m_font = value;
            }
        }

        public Color FontColor
        {
            get
            {
                return m_fontColor;
            }
            set
            {
                m_fontColor = value;
            }
        }

        public bool DrawBorder
        {
            get
            {
                return m_drawBorder;
            }
            set
            {
                m_drawBorder = value;
            }
        }

        public Color BorderColor
        {
            get
            {
                return m_borderColor;
            }
            set
            {
                m_borderColor = value;
            }
        }

        public bool DrawCircle
        {
            get
            {
                return m_drawCircle;
            }
            set
            {
                m_drawCircle = value;
            }
        }

        public Color CircleColor
        {
            get
            {
                return m_circleColor;
            }
            set
            {
                m_circleColor = value;
            }
        }

        public Rectangle CircleDimensions
        {
            get
            {
                return m_circleDimensions;
            }
            set
            {
                m_circleDimensions = value;
            }
        }

        /// <summary>
        /// A copy with its own bitmap, so edits to the copy leave this graphic as it is.
        /// </summary>
        public GUIGraphic Clone()
        {
            // The font and other fields are copied as references; only the bitmap is replaced
            // below.
            GUIGraphic graphic = (GUIGraphic)MemberwiseClone();
            if (m_image != null)
            {
                // Copies the pixels, so drawing on or disposing one bitmap leaves the other
                // intact.
                graphic.m_image = new Bitmap(m_image);
            }
            return graphic;
        }

        /// <summary>
        /// The image as the unit shows it: a copy of the bitmap at the given size with circle,
        /// border and caption drawn on it. Null when there is no image.
        /// </summary>
        internal Image Render(Size size)
        {
            Bitmap bmp = null;
            if (m_image != null)
            {
                // A zero or negative width or height falls back to the bitmap's own size.
                if (size.Width <= 0 || size.Height <= 0)
                {
                    size = m_image.Size;
                }
                // Draws a scaled copy; the caller receives it, and m_image stays as it was.
                bmp = new Bitmap(m_image, size);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    if (m_drawCircle)
                    {
                        using (Pen pen = new Pen(m_circleColor))
                        {
                            g.DrawEllipse(pen, m_circleDimensions);
                        }
                    }
                    if (m_drawBorder)
                    {
                        using (Pen pen = new Pen(m_borderColor))
                        {
                            // The width and height are reduced by 1 so the right and bottom edges
                            // land on the last pixel inside the bitmap. For example, at 100x40 the
                            // rectangle runs from 0 to 99 and from 0 to 39.
                            g.DrawRectangle(pen, 0, 0, size.Width - 1, size.Height - 1);
                        }
                    }
                    // The caption is drawn last, so it appears on top, centred both ways in the
                    // full bitmap.
                    if (!String.IsNullOrEmpty(m_caption))
                    {
                        using (Brush brush = new SolidBrush(m_fontColor))
                        using (StringFormat format = new StringFormat())
                        {
                            format.Alignment = StringAlignment.Center;
                            format.LineAlignment = StringAlignment.Center;
                            g.DrawString(m_caption, m_font ?? SystemFonts.DefaultFont, brush, new RectangleF(0, 0, size.Width, size.Height), format);
                        }
                    }
                }
            }
            return bmp;
        }
    }
}
