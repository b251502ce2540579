/*
 * Provides a pixel-grid editor for a small monochrome icon, kept as the bool grid m_graphic where
 * true means a black pixel. Mouse moves map the pointer to a cell, raise CurrCellChanged when the
 * hovered cell changes, and set or clear that cell while the left or right button is held.
 * Painting fills on cells in OnPaintBackground and draws dividing lines in OnPaint. GetBitmap and
 * SaveBitmap turn the grid into black-on-white pixels, while LoadBitmap and DrawText read a
 * same-sized bitmap back into it. The grid is only created by the Load handler, NewBitmap or
 * LoadBitmap, so it is null until one of them runs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SelvaRa
{
    public class IconEditorCanvas : UserControl
    {
        private System.ComponentModel.Container components = null;

        public IconEditorCanvas()
        {
            InitializeComponent();

            // since this sucker's gonna slow down our painting,
            // we'll use the default double-buffering
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            // With AllPaintingInWmPaint, DoubleBuffer and UserPaint, the cells from
            // OnPaintBackground and the lines from OnPaint are drawn in one buffered pass;
            // ResizeRedraw repaints the whole client area on every resize.
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            // default font for icon text, else use setter with this type
            Font = new Font("Telvato", 6.0f);
        }

        #region event handling members
        public delegate void UpdateHoverOverCellHandler(Point hoverCell);
        /// <summary>
        /// Raised with the new cell's column and row only when the hovered cell actually changes,
        /// including the reset to (0,0) when the mouse leaves.
        /// </summary>
        public event UpdateHoverOverCellHandler CurrCellChanged;
        #endregion

        #region instance variables
        /// <summary>
        /// Grid size in cells, 31 columns by 9 rows by default; with 15-by-15 pixel cells OnPaint
        /// sizes the client area to 465 by 135 pixels.
        /// </summary>
        private int m_width    = 31;
        private int m_height   = 9;
        private Size m_spacing = new Size(15, 15);
        private Point m_currHoverOverCell = new Point(0,0);
        #endregion

        #region shared properties

        // Read-only property of current mouse-over cell position.
        public Point CellHoverCurr { get { return m_currHoverOverCell; } }


        [Browsable(true)]
        [DefaultValue(9)]
        public int CellHeight { get { return m_height; }}

        [Browsable(true)]
        public Size CanvasSize
        {
            get { return new Size(CellWidth, CellHeight); }
            // Setting a size discards the current drawing, because NewBitmap recreates an
            // all-false grid of the new dimensions and repaints.
            set
            {
                m_height = value.Height;
                m_width = value.Width;
                NewBitmap();
            }
        }

        [Browsable(true)]
        [DefaultValue(31)]
        public int CellWidth { get { return m_width; }}

        [Browsable(true)]
        [DefaultValue(typeof(Size), "15, 15")]
        public Size CellSpacing
        {
            get { return m_spacing; }
            // Only repaints; OnPaint then resizes ClientSize to the new spacing times the grid
            // dimensions.
            set
            {
                m_spacing = value;
                Invalidate();
            }
        }

 
        public Bitmap Bitmap
        {
            // Builds a new bitmap from the grid on each read, or null if building fails.
            get { return GetBitmap(); }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            Name = "IconEditor";
            Size = new System.Drawing.Size(272, 144);

            // event handlers
            Load += new System.EventHandler(IconEditor_Load);
            MouseMove += new MouseEventHandler(IconEditor_MouseMove);
            MouseLeave += new EventHandler(IconEditor_MouseLeave);
            MouseDown += new MouseEventHandler(IconEditor_MouseDown);            
        }

        #endregion

        #region Public instance methods

        public Bitmap GetBitmap()
        {
            Bitmap bmp = null;
            // Any exception, including one from reading m_graphic before it exists, makes the
            // method return null.
            try
            {
                bmp = new Bitmap(m_width, m_height);
                Graphics g = Graphics.FromImage(bmp);
                g.Clear(Color.White);

                // draw iconic curve thingy
                for (int i = 0; i < m_width; ++i)
                {
                    for (int j = 0; j < m_height; ++j)
                    {
                        // Cell [i, j] becomes pixel (i, j), black when on and left white
                        // otherwise.
                        if(m_graphic[i, j])
                            bmp.SetPixel(i, j, Color.Black);
                    }
                }

            }
            catch
            {
                bmp = null;
            }
            return bmp;
        }

        // Sets all cells in the grid to false - no drawing.
        private void InitNewGraphic()
        {
            m_graphic = new bool[m_width, m_height];
        }

        // renders text into a bitmap to be loaded as the icon to draw.
        public bool DrawText(string text)
        {
            bool result = false;

            try
            {
                // create a bitmap and fill with white
                Bitmap bmp = new Bitmap(m_width, m_height);
                Graphics g = Graphics.FromImage(bmp);
                g.Clear(Color.White);

                // now we draw the text, centered vertically and horizontally
                // with no fancy font effects to make sure its readable on the matrix
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SingleBitPerPixelGridFit;
                // Single-bit grid fitting in pixel units makes each glyph pixel pure black;
                // LoadBitmap turns on only pixels whose red, green and blue are all zero, so
                // antialiased grey edges would be dropped.
                g.PageUnit = GraphicsUnit.Pixel;    // watch this!
                StringFormat format = StringFormat.GenericDefault;
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                // The text is centered in a bitmap exactly the grid's size and kept on one line,
                // so that LoadBitmap's size check passes and the grid is replaced by the rendered
                // text.
                format.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.NoFontFallback | StringFormatFlags.NoWrap;
                Rectangle rect = new Rectangle(new Point(0, 0), bmp.Size);
                g.DrawString(text, this.Font, Brushes.Black, rect, format);

                // load new test icon
                result = LoadBitmap(bmp);
            }
            catch   // whatever, just send back false
            {
                // Any exception while rendering or loading yields false.
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Clears every cell and repaints; the result is always true.
        /// </summary>
        public bool NewBitmap()
        {
            InitNewGraphic();
            Invalidate();
            return true;
        }

        public bool SaveBitmap(string filename)
        {
            // The result is false only when GetBitmap or Save throws; when GetBitmap returns null
            // nothing is written and true is still returned.
            bool bRetVal = true;
            try
            {
                Bitmap bmp = GetBitmap();
                if(bmp != null)
                    bmp.Save(filename, System.Drawing.Imaging.ImageFormat.Bmp);
            }
            catch (Exception)
            {
                bRetVal = false;
            }
            return bRetVal;
        }

        private bool LoadBitmap(Bitmap bmp)
        {
            bool result = false;
            // Only a bitmap of exactly m_width by m_height pixels is accepted; null or any other
            // size leaves the grid untouched and returns false.
            if (bmp != null &&
                bmp.Width == m_width &&
                bmp.Height == m_height)
            {
                InitNewGraphic();

                for (int i = 0; i < bmp.Width; ++i)
                {
                    for (int j = 0; j < bmp.Height; ++j)
                    {
                        Color c = bmp.GetPixel(i, j);
                        // A cell is on only when red, green and blue are all zero, so (0,0,0) is
                        // on and (1,0,0) is off; alpha is not checked.
                        m_graphic[i, j] = ((c.R != 0 || c.G != 0 || c.B != 0) ? false : true);
                    }
                }

                Invalidate();   // on-screen
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        public bool LoadBitmap(string filename)
        {
            bool result = true;
            try
            {
                // The file's bitmap is disposed after its pixels are copied; a missing or
                // unreadable file, or a size mismatch, gives false.
                using (Bitmap bmp = new Bitmap(filename))
                {
                    result = LoadBitmap(bmp);
                }
            }
            catch (Exception)
            {
                result = false;
            }
            return result;
        }

        #endregion

        #region Other methods

        // Draws the graphic given as a bitmap grid
        protected virtual void DrawGrid(Graphics g)
        {
            // Exceptions, such as one from a grid not yet created during an early paint, are
            // swallowed so painting goes on.
            try
            {
                if (g != null)
                {
                    g.Clear(BackColor);
                    for (int i = 0; i < m_width; ++i)
                    {
                        for (int j = 0; j < m_height; ++j)
                        {
                            if (m_graphic[i, j])
                                g.FillRectangle(Brushes.Black, GetCellBoundry(new System.Drawing.Point(i, j)));
                        }
                    }
                }
            }
            catch
            {
            }
        }

        // Overridden - paints the whole control - grid, lines to divide, and whatever.
        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            Pen gridPen = SystemPens.ControlText;

            // scromp things to right size
            int clientHeight =  m_height * m_spacing.Height;
            int clientWidth = m_width * m_spacing.Width;
            Size size = new Size(clientWidth, clientHeight);
            // The client area is forced to the grid's pixel size on every paint, overriding any
            // size set on the control.
            if (size != ClientSize)
                 ClientSize = size;
            Rectangle rect = new Rectangle(new System.Drawing.Point(0, 0), size);

            // Lines go at each interior multiple of the spacing, skipping both outer edges: with 9
            // rows of 15 pixels, horizontal lines fall at y = 15, 30 and so on up to 120.
            for (int i = m_spacing.Height; i < rect.Height; i += m_spacing.Height)
                g.DrawLine(gridPen, 0, i, rect.Width, i);

            for (int j = m_spacing.Width; j < rect.Width; j += m_spacing.Width)
                g.DrawLine(gridPen, j, 0, j, rect.Height);
            
            base.OnPaint(e);
        }

        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            // The background pass paints the cells, so OnPaint's grid lines are drawn over them.
            DrawGrid(pevent.Graphics);
        }

        // Returns the bounds of a single cell on the canvas
        private Rectangle GetCellBoundry(System.Drawing.Point cell)
        {
            // y2 holds the cell's right edge, x1 its left x, y1 its bottom and x2 its top y; for
            // cell (2,1) with 15-pixel spacing this gives y2=45, x1=30, y1=30, x2=15 and a
            // 15-by-15 rectangle at (30,15).
            int y2 = (cell.X + 1) * m_spacing.Width;
            int x1 = y2 - m_spacing.Width;
            int y1 = (cell.Y + 1) * m_spacing.Height;
            int x2 = y1 - m_spacing.Height;

            return new Rectangle(new System.Drawing.Point(x1, x2), m_spacing);
        }

        // Returns cell coordinates associated with a particular row,column
        private System.Drawing.Point TranslateMouseToCell(System.Drawing.Point mouseLoc)
        {
            // Float division then truncation toward zero: mouse (44,16) with 15-pixel spacing
            // gives cell (2,1), and a coordinate such as -5 also gives 0.
            int cellX = (int)((float)mouseLoc.X / (float)m_spacing.Width);
            int cellY = (int)((float)mouseLoc.Y / (float)m_spacing.Height);
            return new System.Drawing.Point(cellX, cellY);
        }

        // Updates the point used to indicate the current "hovered over" cell, and
        // calls the event to notify that its been updated.
        private void UpdateCurrentCellLoc(System.Drawing.Point loc)
        {
            System.Drawing.Point pt = TranslateMouseToCell(loc);
            // X up to m_width and Y up to m_height are admitted inclusive; UpdateCellValue's own
            // strict upper-bound check keeps such an edge cell from being written.
            if (pt.X <= m_width && pt.Y <= m_height && pt.X >= 0 && pt.Y >= 0)
            {
                if (m_currHoverOverCell.X != pt.X ||
                    m_currHoverOverCell.Y != pt.Y)
                {
                    m_currHoverOverCell = pt;
                    if (CurrCellChanged != null)
                        CurrCellChanged(pt);
                }
            }
        }

        // Changes the current cell on or off.
        private void UpdateCellValue(System.Drawing.Point cell, Boolean on)
        {
            // Only the upper bounds are compared with the grid's dimensions, and the grid must
            // already exist.
            if (cell.X < m_graphic.GetLength(0) &&
                cell.Y < m_graphic.GetLength(1))
            {
                m_graphic[cell.X, cell.Y] = on;
                Invalidate();
            }
        }

        // Figures out what cell we are currently on and if we have to update
        // said cell's on/off state based on left/right button state.
        private void UpdateCellValueFromMouse(MouseEventArgs e)
        {
            // Left turns the hovered cell on, right turns it off, any other button or none changes
            // nothing; because MouseMove calls this too, dragging with a button held draws or
            // erases along the path.
            if ((e.Button == MouseButtons.Left))
            {
                UpdateCellValue(m_currHoverOverCell, true);
            }
            else if ((e.Button == MouseButtons.Right))
            {
                UpdateCellValue(m_currHoverOverCell, false);
            }
        }

        #endregion

        #region event handlers
        private void IconEditor_MouseMove(object sender, MouseEventArgs e)
        {
            // The hover cell is updated first, since UpdateCellValueFromMouse edits
            // m_currHoverOverCell rather than the raw mouse position.
            UpdateCurrentCellLoc(new System.Drawing.Point(e.X, e.Y));
            UpdateCellValueFromMouse(e);
        }

        /// <summary>
        /// Resets the hover cell to (0,0), raising CurrCellChanged if it was elsewhere.
        /// </summary>
        private void IconEditor_MouseLeave(object sender, EventArgs e)
        {
            // set to default
            UpdateCurrentCellLoc(new System.Drawing.Point(0, 0));
        }

        // Initializes control to an empty grid.
        private void IconEditor_Load(object sender, EventArgs e)
        {
            InitNewGraphic();
        }

        private void IconEditor_MouseDown(object sender, MouseEventArgs e)
        {
            // Edits the hover cell left by the last MouseMove, that is, the cell the pointer last
            // moved onto.
            UpdateCellValueFromMouse(e);
        }
        #endregion

        #region Instance variables
        /// <summary>
        /// Indexed [column, row]; InitNewGraphic replaces it whole whenever the size changes or a
        /// bitmap loads.
        /// </summary>
        bool[,] m_graphic;
        #endregion
    }
}
