/*
 * A Windows Forms control that keeps a collection of graphic objects and draws them into an
 * off-screen bitmap sized to a logical OriginalSize, then stretches that bitmap over the client
 * area. Every mouse handler first rescales client coordinates into that logical space, then
 * hit-tests and picks a gesture: drag, rotate or resize. The gesture is held in shared flag fields
 * until mouse up or double click clears it. Gestures act on SelectedObject, the last entry of the
 * selected collection, while WorkRect bounds every move, snap and grid line. Arrow keys are handed
 * to a subscriber, which can call MoveGraphics to nudge a set of graphics all or nothing.
 */
namespace MinoVel
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using System.Runtime.CompilerServices; 

    /// <summary>
    /// Gesture state lives in instance fields rather than per event, so OnMouseDown, OnMouseMove
    /// and OnMouseUp must run in that order for a drag, rotation or resize to behave.
    /// </summary>
    public class Canvas : UserControl
    {
        private System.ComponentModel.Container components;
        /// <summary>
        /// The selected collection is separate from the drawn one; its last element is
        /// SelectedObject, which drives dragging, rotation, resizing and every bounds check.
        /// </summary>
        private GraphicCollection m_graphics = new GraphicCollection();
        private GraphicCollection m_selectedGraphics = new GraphicCollection();
        /// <summary>
        /// m_rotating and m_dragging are set on mouse down, read on every move, and cleared by
        /// OnGraphicMouseUp and OnDoubleClick.
        /// </summary>
        private bool m_rotating;
        private bool m_dragging;
        /// <summary>
        /// Offset from the cursor to the graphic's location, captured at mouse down so the graphic
        /// does not jump to the cursor: a graphic at (50,40) clicked at (55,48) gives (-5,-8), and
        /// a move to (65,58) then places it at (60,50).
        /// </summary>
        private Point m_dragoffset = new Point(0, 0);
        private Size m_gridSpacing = new Size(10, 10);
        /// <summary>
        /// A shared system pen; the constructor clones it into m_gridPen so width and color changes
        /// apply only to this control's own copy.
        /// </summary>
        private Pen m_defGridPen = SystemPens.ControlText;
        private Pen m_gridPen;
        private bool m_showGridLines;
        /// <summary>
        /// Angle from the graphic's location to the cursor when rotation began, in degrees as
        /// returned by AngleToPoint.
        /// </summary>
        private float m_startingRotation;
        /// <summary>
        /// The graphic's Rotation when rotation began; the live rotation is this plus the change in
        /// cursor angle.
        /// </summary>
        private float m_originalRotation;
        private bool m_allowRotation;
        private bool m_allowSnap;
        /// <summary>
        /// Set while the cursor hovers over a resize handle of the selected graphic; a following
        /// left mouse down reads it to start resizing instead of dragging.
        /// </summary>
        private bool m_beginResizing;
        /// <summary>
        /// Handle found by the last hover hit test; a mouse down reuses it, and mouse up and double
        /// click reset it to None.
        /// </summary>
        private Graphic.ResizeHandle m_resizeDir = Graphic.ResizeHandle.None;
        /// <summary>
        /// Drawn stretched into WorkRect above the background and below the grid and graphics.
        /// </summary>
        private Image m_canvasImage;
        /// <summary>
        /// Logical region that limits dragging, snapping, arrow-key moves, resize checks and grid
        /// lines.
        /// </summary>
        private Rectangle m_workRect = new Rectangle(0, 0, 300, 300);
        private bool m_drawBorders;
        private bool m_drawWorkingRectangle;
        private bool m_drawMacroSymbol = true;
        /// <summary>
        /// When true, mouse moves change nothing, and the snap, GraphicsMoved and sort steps are
        /// skipped, but GraphicMouseDown is still raised.
        /// </summary>
        private bool m_lockCanvas;
        private int m_gridPenWidth = 1;
        private Color m_borderColor = Color.DarkMagenta;
        /// <summary>
        /// Logical drawing size; while it is empty (0,0) GetInternalImage returns null and nothing
        /// is painted.
        /// </summary>
        private Size m_originalSize = new Size(0, 0);

        public event ProcessDialogKeyHandler ProcessDialogKeyEvent;
        public event GraphicResizedHandler GraphicResized;
        public event GraphicMouseEventHandler GraphicMouseDown;
        public event GraphicMouseEventHandler GraphicMouseDoubleClick;
        public event GraphicsMovedHandler GraphicsMoved;
        public event GraphicMovingHandler GraphicMoving;
        public event CanvasMouseDownHandler CanvasMouseDown;

        [DefaultValue(typeof(Rectangle), "0, 0, 300, 300"), Browsable(true)]
        public Rectangle WorkRect
        {
            get
            {
                return this.m_workRect;
            }
            set
            {
                this.m_workRect = value;
            }
        }

        [DefaultValue(false), Browsable(true)]
        public bool DrawWorkingRectangle
        {
            get
            {
                return this.m_drawWorkingRectangle;
            }
            set
            {
                this.m_drawWorkingRectangle = value;
            }
        }

        [DefaultValue(false), Browsable(true)]
        public bool ShowGridLines
        {
            get
            {
                return this.m_showGridLines;
            }
            set
            {
                this.m_showGridLines = value;
                this.Invalidate();
            }
        }

        [DefaultValue(false), Browsable(true)]
        public bool SnapToGrid
        {
            get
            {
                return this.m_allowSnap;
            }
            set
            {
                this.m_allowSnap = value;
                this.Invalidate();
            }
        }

        [DefaultValue(false), Browsable(true)]
        public bool DrawBorders
        {
            get
            {
                return this.m_drawBorders;
            }
            set
            {
                this.m_drawBorders = value;
                this.Invalidate();
            }
        }

        [Browsable(true), DefaultValue(true)]
        public bool DrawMacroSymbol
        {
            get
            {
                return this.m_drawMacroSymbol;
            }
            set
            {
                this.m_drawMacroSymbol = value;
                this.Invalidate();
            }
        }

        [DefaultValue(false), Browsable(true)]
        public Color BorderColor
        {
            get
            {
                return this.m_borderColor;
            }
            set
            {
                this.m_borderColor = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Reads m_gridPen directly, which relies on the constructor having already cloned it.
        /// </summary>
        [Browsable(true)]
        public Color GridPenColor
        {
            get
            {
                return this.m_gridPen.Color;
            }
            set
            {
                this.m_gridPen.Color = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// The width is stored even when no pen exists yet; it only reaches the pen, and repaints,
        /// once m_gridPen is set.
        /// </summary>
        [DefaultValue(1), Browsable(true)]
        public int GridPenWidth
        {
            get
            {
                return this.m_gridPenWidth;
            }
            set
            {
                this.m_gridPenWidth = value;
                if (this.m_gridPen != null)
                {
                    this.m_gridPen.Width = value;
                    this.Invalidate();
                }
            }
        }

        /// <summary>
        /// Size of the logical coordinate space; mouse input is scaled by OriginalSize divided by
        /// ClientSize, and the bitmap is drawn at this size before being stretched.
        /// </summary>
        [Browsable(false)]
        public Size OriginalSize
        {
            get
            {
                return this.m_originalSize;
            }
            set
            {
                this.m_originalSize = value;
            }
        }

        [DefaultValue(false), Browsable(true)]
        public bool LockCanvas
        {
            get
            {
                return this.m_lockCanvas;
            }
            set
            {
                this.m_lockCanvas = value;
            }
        }

        /// <summary>
        /// Unlike BackgroundImage, which is drawn unscaled at the origin, this image is stretched
        /// to fill WorkRect.
        /// </summary>
        public System.Drawing.Image DropBackgroundImage
        {
            get
            {
                return this.m_canvasImage;
            }
            set
            {
                this.m_canvasImage = value;
            }
        }

        /// <summary>
        /// Returns the shared system pen, not the grid pen that GridPenColor and GridPenWidth
        /// change.
        /// </summary>
        public System.Drawing.Pen DefaultPen
        {
            get
            {
                return this.m_defGridPen;
            }
        }

        [Browsable(true)]
        public System.Drawing.Size GridSpacing
        {
            get
            {
                return this.m_gridSpacing;
            }
            set
            {
                this.m_gridSpacing = value;
                this.Invalidate();
            }
        }

        public GraphicCollection GraphicCollection
        {
            get
            {
                return this.m_graphics;
            }
        }

        public GraphicCollection SelectedGraphicCollection
        {
            get
            {
                return this.m_selectedGraphics;
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            //Canvas
            //
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.Name = "Canvas";
            this.Size = new System.Drawing.Size(157, 152);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Double buffering plus AllPaintingInWmPaint removes flicker from the full-bitmap repaint,
        /// and ResizeRedraw repaints so the stretched bitmap follows size changes.
        /// </summary>
        public Canvas()
        {
            InitializeComponent();

            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);

            this.m_gridPen = (Pen)m_defGridPen.Clone();
            m_gridPen.Width = (float)m_gridPenWidth;
            m_gridPen.Color = Color.Black;
             
        }

        /// <summary>
        /// Besides the designer container, empties both graphic collections on explicit disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }

                m_graphics.Clear();
                m_selectedGraphics.Clear();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Removes each item of the second collection from the first; items of the first that are
        /// not in the second stay.
        /// </summary>
        public void RemoveGraphics(GraphicCollection parentCollection, GraphicCollection graphicsCollection)
        {
            foreach (Graphic remove in graphicsCollection)
            {
                parentCollection.Remove(remove);
            }
        }

        /// <summary>
        /// The most recently added selected graphic, or null when nothing is selected; drag offset,
        /// rotation and bound checks all read this property.
        /// </summary>
        public Graphic SelectedObject
        {
            get
            {
                if (m_selectedGraphics.Count > 0)
                {
                    return m_selectedGraphics[m_selectedGraphics.Count - 1];
                }
                return null;
            }
        }

        /// <summary>
        /// Hides the base method so callers get logical coordinates from a screen point, matching
        /// what hit testing and graphic locations use.
        /// </summary>
        public new Point PointToClient(Point pt)
        {
            return PointToActualCoordinates(base.PointToClient(pt));
        }

        /// <summary>
        /// Scales each axis by OriginalSize over ClientSize in decimal, then rounds with
        /// Convert.ToInt32, which rounds halves to even: with OriginalSize 600x400 and ClientSize
        /// 300x200, client (150,51) maps to (300,102). A zero ClientSize dimension makes
        /// decimal.Divide throw DivideByZeroException.
        /// </summary>
        private Point PointToActualCoordinates(Point pt)
        {
            Point newPoint = new Point(pt.X, pt.Y);

            newPoint.X = Convert.ToInt32(decimal.Multiply(decimal.Divide(OriginalSize.Width, ClientSize.Width),pt.X));
            newPoint.Y = Convert.ToInt32(decimal.Multiply(decimal.Divide(OriginalSize.Height, ClientSize.Height),pt.Y));

            return newPoint;
        }

        private Point PointToActualCoordinates(int X, int Y)
        {
            return PointToActualCoordinates(new Point(X,Y));
        }

        /// <summary>
        /// Builds a fresh bitmap per call, layering background image or back color, the stretched
        /// drop image, the WorkRect outline, grid lines and then the graphics at scale 1. The
        /// caller owns the result and must dispose it; the result is null when OriginalSize is
        /// empty.
        /// </summary>
        private Image GetInternalImage()
        {
            Image myImage = null;

            if (!OriginalSize.IsEmpty)
            {
                myImage = new Bitmap(OriginalSize.Width, OriginalSize.Height);
                if (myImage != null)
                {
                    Graphics gfx = Graphics.FromImage(myImage);
                    if (gfx != null)
                    {
                        gfx.SmoothingMode = SmoothingMode.AntiAlias;
                        gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;

                        if (this.BackgroundImage != null)
                        {
                            gfx.DrawImage(this.BackgroundImage, new Point(0, 0));
                        }
                        else
                        {
                            gfx.Clear(this.BackColor);
                        }

                        if (this.DropBackgroundImage != null)
                        {
                            gfx.DrawImage(this.DropBackgroundImage, this.WorkRect);
                        }

                        if (this.DrawWorkingRectangle == true)
                        {
                            gfx.DrawRectangle(System.Drawing.SystemPens.Highlight, this.WorkRect);
                        }

                        if (this.m_showGridLines == true)
                        {
                            this.DrawGridLines(gfx);
                        }
                        // The collection gets the bitmap's DPI before drawing so it can convert
                        // units at the resolution it renders to.
                        this.GraphicCollection.HorizontalResolution = (int)gfx.DpiX;
                        this.GraphicCollection.VerticalResolution = (int)gfx.DpiY;
                        this.GraphicCollection.DrawObjects(gfx, 1, DrawBorders, DrawMacroSymbol);

                        gfx.Dispose();
                    }
                }
            }
            return myImage;
        }

        /// <summary>
        /// Grid lines start one spacing inside WorkRect and stop before its far edge, so its
        /// borders are not drawn: WorkRect (10,20,100,50) with spacing 10x10 yields horizontal
        /// lines at y 30, 40, 50 and 60. Despite the names, startX steps through y positions and
        /// startY through x positions. Spacing must be positive or the loops never advance.
        /// </summary>
        protected void DrawGridLines(Graphics g)
        {
            int startX, startY;

            startX = (int)(m_gridSpacing.Height + WorkRect.Y);
            while (startX < (WorkRect.Height + WorkRect.Y))
            {
                g.DrawLine(m_gridPen, WorkRect.X, startX, WorkRect.Width + WorkRect.X, startX);
                startX += m_gridSpacing.Height;
            }

            startY = (int)(m_gridSpacing.Width + WorkRect.X);
            while (startY < (WorkRect.Width + WorkRect.X))
            {
                g.DrawLine(m_gridPen, startY, WorkRect.Y, startY, WorkRect.Height + WorkRect.Y);
                startY += m_gridSpacing.Width;
            }
        }

        /// <summary>
        /// Simulates a click: the down half raises GraphicMouseDown and may start a drag, and the
        /// up half snaps, raises GraphicsMoved if a drag started, and clears all gesture flags. A
        /// null e only raises the event and resets state.
        /// </summary>
        public void SelectGraphic(Graphic g, MouseEventArgs e)
        {
            this.OnGraphicMouseDown(g, e);
            this.OnGraphicMouseUp(g, e);
        }

        /// <summary>
        /// Ends any gesture on g; the snap step bounds the new position by SelectedObject's size,
        /// not g's. The cursor and flag reset at the end runs even when g is null.
        /// </summary>
        private void OnGraphicMouseUp(Graphic g, MouseEventArgs e)
        {
            if (g != null)
            {
                g.set_State(Graphic.GraphicStateFlags.MouseResizing | Graphic.GraphicStateFlags.MouseMoving | Graphic.GraphicStateFlags.MouseRotating, false);

                if (!this.m_lockCanvas && this.m_dragging)
                {
                    if ((this.m_allowSnap && g.get_Behavior(Graphic.GraphicBehaviorFlags.SnapsToGrid)))
                    {
                        // The snapped point is used only if it is not left of or above WorkRect's
                        // origin; otherwise the graphic stays where the drag left it.
                        Point newPt = GetSnapPoint(g.Location);
                        if (ValidatePoint(newPt))
                        {
                            g.Location = newPt;
                        }
                    }

                    // Reports the whole selected collection, not just g, since a drag ends for
                    // whatever is selected.
                    if (this.GraphicsMoved != null)
                    {
                        GraphicsMoved(SelectedGraphicCollection);
                    }
                }
                this.Invalidate();
            }

            Cursor.Current = System.Windows.Forms.Cursors.Default;
            this.m_resizeDir = Graphic.ResizeHandle.None;
            this.m_beginResizing = false;
            this.m_dragging = false;
            this.m_rotating = false;
        }

        /// <summary>
        /// Ends the gesture on SelectedObject rather than on whatever lies under the cursor, so a
        /// release anywhere finishes the drag.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            Point newPoint = PointToActualCoordinates(e.X, e.Y);
            e = new MouseEventArgs(e.Button, e.Clicks, newPoint.X, newPoint.Y, e.Delta);
            if (SelectedObject != null)
            {
                this.OnGraphicMouseUp(SelectedObject, e);
            }
            base.OnMouseUp(e);
        }

        /// <summary>
        /// Clamps a proposed location so the selected graphic stays inside WorkRect. The left and
        /// top checks come after the right and bottom ones, so a graphic wider than WorkRect is
        /// aligned to the left edge: WorkRect (10,10,100,100) and width 30 turn X 95 into 80, and
        /// width 150 turns any X into 10.
        /// </summary>
        protected void GetValidDragPoints(ref Point dragPoint)
        {
            if (dragPoint.X < 0)
            {
                dragPoint.X = 0;
            }
            if (dragPoint.Y < 0)
            {
                dragPoint.Y = 0;
            }
            if (dragPoint.X > (WorkRect.Right - SelectedObject.Width))
            {
                dragPoint.X = (WorkRect.Right - SelectedObject.Width);
            }
            if (dragPoint.X < WorkRect.Left)
            {
                dragPoint.X = WorkRect.Left;
            }
            if (dragPoint.Y > (WorkRect.Bottom - SelectedObject.Height))
            {
                dragPoint.Y = (WorkRect.Bottom - SelectedObject.Height);
            }
            if (dragPoint.Y < WorkRect.Top)
            {
                dragPoint.Y = WorkRect.Top;
            }
        }

        /// <summary>
        /// Order matters: an active drag wins over rotation, rotation over an active resize, and
        /// only when no gesture is running does the hover test look for a resize handle.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            Point newPoint = PointToActualCoordinates(e.X, e.Y);
            e = new MouseEventArgs(e.Button, e.Clicks, newPoint.X, newPoint.Y, e.Delta);
            if (SelectedObject != null)
            {
                Point p = new Point(e.X, e.Y);
                if (!this.m_lockCanvas)
                {
                    // Cleared on every move so it stays true only while the latest hover is on a
                    // handle.
                    this.m_beginResizing = false;
                    if (this.m_dragging == true)
                    {
                        // Adding the offset captured at mouse down keeps the grab point under the
                        // cursor; the result is then clamped into WorkRect.
                        p.Offset(this.m_dragoffset.X, this.m_dragoffset.Y);
                        GetValidDragPoints(ref p);

                        SelectedObject.Location = p;
                        if (this.GraphicMoving != null)
                        {
                            GraphicMoving(SelectedObject.Location);
                        }
                        this.Invalidate();
                    }
                    else if (this.m_rotating == true)
                    {
                        float f = AngleToPoint(SelectedObject.Location, p);
                        // The cast to int drops the fraction before % 360, and C# keeps the
                        // dividend's sign: starting angle 30, original rotation 10 and current
                        // angle 75 give 55, while a current angle of 0 gives -20.
                        f = (int)((f - this.m_startingRotation) + this.m_originalRotation) % 360;
                        SelectedObject.Rotation = f;
                        this.Invalidate();
                    }
                    else if (SelectedObject.get_State(Graphic.GraphicStateFlags.MouseResizing))
                    {
                        // The canvas never resizes the graphic itself; it only offers the proposed
                        // bounds through GraphicResized, when the size would change and
                        // ResizeInCanvas accepts the cursor, and the handler must apply them.
                        if (!SelectedObject.Reversing(new Point(e.X, e.Y), m_resizeDir))
                        {
                            if (ResizeInCanvas(new Point(e.X, e.Y), m_resizeDir))
                            {
                                if (this.GraphicResized != null)
                                {
                                    Rectangle rect = SelectedObject.GetResizeBounds(new Point(e.X, e.Y), m_resizeDir);

                                    if (rect.Size != SelectedObject.Size)
                                    {
                                        GraphicResized(SelectedObject, rect, m_resizeDir);
                                    }
                                }
                            }
                        }
                    }
                    else if (SelectedObject.get_Behavior(Graphic.GraphicBehaviorFlags.Resizeable) && SelectedObject.HitTest(new Point(e.X, e.Y)))
                    {
                        Graphic.ResizeHandle hitResizeHandle = Graphic.ResizeHandle.None;
                        // Tests for a handle within a tolerance of 5 logical units. m_resizeDir
                        // takes whatever handle the test reports, so the next mouse down uses the
                        // last handle hovered.
                        if (SelectedObject.HitTest(new Point(e.X, e.Y), 5, ref hitResizeHandle))
                        {
                            ChangeCursor(hitResizeHandle);
                            this.m_beginResizing = true;
                        }
                        m_resizeDir = hitResizeHandle;
                    }
                }
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Maps a handle to its sizing cursor; None and any other value leave the cursor unchanged.
        /// </summary>
        private void ChangeCursor(Graphic.ResizeHandle dir)
        {
            Graphic.ResizeHandle handle = dir;
            switch (handle)
            {
                case Graphic.ResizeHandle.South:
                case Graphic.ResizeHandle.North:
                    Cursor.Current = System.Windows.Forms.Cursors.SizeNS;
                    return;

                case Graphic.ResizeHandle.NorthEast:
                case Graphic.ResizeHandle.SouthWest:
                    Cursor.Current = System.Windows.Forms.Cursors.SizeNESW;
                    return;

                case Graphic.ResizeHandle.NorthWest:
                case Graphic.ResizeHandle.SouthEast:
                    Cursor.Current = System.Windows.Forms.Cursors.SizeNWSE;
                    return;

                case Graphic.ResizeHandle.East:
                case Graphic.ResizeHandle.West:
                    Cursor.Current = System.Windows.Forms.Cursors.SizeWE;
                    return;
            }
        }

        /// <summary>
        /// Returns the angle in degrees from origin to target, dividing Atan2's radians by pi/180.
        /// Because screen y grows downward, positive angles turn clockwise: target (10,10) from
        /// origin (0,0) gives 45.
        /// </summary>
        private float AngleToPoint(Point origin, Point target)
        {
            target.X -= origin.X;
            target.Y -= origin.Y;
            return (float)Math.Atan2((double)target.Y, (double)target.X) / 0.017453292f;
        }

        /// <summary>
        /// Expects a logical point, as produced by PointToClient, not raw client coordinates.
        /// </summary>
        public Graphic GetGraphicAtPoint(Point pt)
        {
            return this.GraphicCollection.FindObjectAtPoint(pt);
        }

        /// <summary>
        /// The event is raised before a gesture is chosen, so a handler that changes the selection
        /// affects the SelectedObject read below.
        /// </summary>
        private void OnGraphicMouseDown(Graphic g, MouseEventArgs e)
        {
            if (this.GraphicMouseDown != null)
            {
                GraphicMouseDown(g, this, e);
            }
            if (e != null)
            {
                Point newPT = new Point(e.X, e.Y);
                if ((e.Button == MouseButtons.Right) && this.m_allowRotation && !this.m_lockCanvas)
                {
                    // Rotation uses SelectedObject for behavior, angle and original rotation, but
                    // records the rotating state on g.
                    this.m_rotating = SelectedObject.get_Behavior(Graphic.GraphicBehaviorFlags.RotateByDragging);
                    g.set_State(Graphic.GraphicStateFlags.MouseRotating, this.m_rotating);
                    this.m_startingRotation = AngleToPoint(SelectedObject.Location, newPT);
                    this.m_originalRotation = SelectedObject.Rotation;
                }
                else if (e.Button == MouseButtons.Left)
                {
                    // A preceding hover over a handle turns this left press into a resize;
                    // otherwise it becomes a drag when the graphic allows dragging.
                    if (this.m_beginResizing)
                    {
                        ChangeCursor(m_resizeDir);
                        g.set_State(Graphic.GraphicStateFlags.MouseResizing, true);
                    }
                    else
                    {
                        this.m_dragging = g.get_Behavior(Graphic.GraphicBehaviorFlags.MoveByDragging);
                        g.set_State(Graphic.GraphicStateFlags.MouseMoving, this.m_dragging);
                        this.m_dragoffset.X = g.X - newPT.X;
                        this.m_dragoffset.Y = g.Y - newPT.Y;
                    }
                }
                if ((this.m_dragging || this.m_rotating))
                {
                    if (this.m_lockCanvas == false)
                    {
                        // Reorders the collection by state once a drag or rotation starts, so the
                        // graphic being moved can be drawn and hit-tested in its new order.
                        this.GraphicCollection.SortByState();
                    }
                }
            }
        }

        /// <summary>
        /// The topmost graphic under the logical point gets the gesture; a press on empty space
        /// raises CanvasMouseDown instead.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Point newPoint = PointToActualCoordinates(e.X, e.Y);
            e = new MouseEventArgs(e.Button, e.Clicks, newPoint.X, newPoint.Y, e.Delta);
            Point p = new Point(e.X, e.Y);

            Graphic g = GraphicCollection.FindObjectAtPoint(p);
            if (g != null)
                this.OnGraphicMouseDown(g, e);
            else if (CanvasMouseDown != null)
                CanvasMouseDown(this, e);
            
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Each paint rebuilds the whole scene at logical size and stretches it over the client
        /// rectangle with high-quality interpolation, then frees the bitmap.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (e != null && e.Graphics != null)
            {
                Image image = this.GetInternalImage();
                if (image != null)
                {
                    e.Graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    e.Graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                    e.Graphics.DrawImage(image, this.ClientRectangle);
                    image.Dispose();
                }
            }
        }

        /// <summary>
        /// All or nothing: every target is computed and checked first, and if any fails no graphic
        /// moves and false is returned. Each target is checked against SelectedObject's size, so
        /// with nothing selected a non-empty set never moves. An empty set returns true and still
        /// raises GraphicsMoved.
        /// </summary>
        public bool MoveGraphics(GraphicCollection graphics, Keys keyData)
        {
            bool canBeMoved = true; 
            Point[] arrPoints = new Point[graphics.Count];

            for (int i = 0; i < graphics.Count; i++)       
            {
                arrPoints[i] = GetPointByArrowKey(graphics[i], keyData);

                if (ValidateLocation(arrPoints[i]) == false)
                {
                    canBeMoved = false;
                    break;
                }
            }

            if (canBeMoved)
            {
                for (int i = 0; i < graphics.Count; i++)
                {
                    graphics[i].Location = arrPoints[i];
                }
                this.Invalidate();
                if (this.GraphicsMoved != null)
                {
                    this.GraphicsMoved(graphics);
                }

                canBeMoved = true;
            }
            return canBeMoved;
        }

        /// <summary>
        /// Steps one grid cell when snapping applies, or one logical unit otherwise; on a locked
        /// canvas or for non-arrow keys the location is unchanged.
        /// </summary>
        private Point GetPointByArrowKey(Graphic graphic, Keys keyData)
        {
            Point newPoint = graphic.Location;
            Point oldPoint = graphic.Location;

            if (graphic != null && !this.m_lockCanvas)
            {
                if ((this.m_allowSnap && graphic.get_Behavior(Graphic.GraphicBehaviorFlags.SnapsToGrid)))
                {
                    Point arrowPoint = GetSnapPointByArrowKey(keyData, graphic.Location);

                    // A snapped target left of or above WorkRect's origin is dropped and the
                    // graphic keeps its place.
                    if (ValidatePoint(arrowPoint))
                    {
                        newPoint = arrowPoint;
                    }
                    else
                    {
                        newPoint = oldPoint;
                    }
                }
                else
                {
                    Keys activeKey = (Keys)keyData;
                    switch (activeKey)
                    {
                        case Keys.Down:
                            newPoint.Y += 1;
                            break;

                        case Keys.Up:
                            newPoint.Y -= 1;
                            break;

                        case Keys.Left:
                            newPoint.X -= 1;
                            break;

                        case Keys.Right:
                            newPoint.X += 1;
                            break;

                        default:
                            newPoint = oldPoint;
                            break;
                    }
                }
            }
            return newPoint;
        }

        /// <summary>
        /// Plain arrow keys go to the subscriber and are reported handled, so they do not move
        /// focus. Keys with modifiers, such as Shift+Down, do not equal the plain values and fall
        /// through to the base.
        /// </summary>
        protected override bool ProcessDialogKey(Keys keyData)
        {
            bool returnValue = true;
            if (this.ProcessDialogKeyEvent != null && ((((keyData == Keys.Down) || (keyData == Keys.Up)) || (keyData == Keys.Left)) || (keyData == Keys.Right)))
            {
                this.ProcessDialogKeyEvent(this, keyData);
            }
            else
            {
                returnValue = base.ProcessDialogKey(keyData);
            }
            return returnValue;
        }

        /// <summary>
        /// Rounds to the nearest grid multiple counted from 0, not from WorkRect's origin, then
        /// clamps to the far boundary for SelectedObject's size and to 0: with spacing 10, X 34
        /// becomes 30 and 35 becomes 40.
        /// </summary>
        private Point GetSnapPoint(Point currPt)
        {
            Point snapPoint = new Point(-1, -1);
            Point boundry;
            int x, y;


            boundry = new Point(WorkRect.Width - SelectedObject.Width + WorkRect.X, WorkRect.Height - SelectedObject.Height + WorkRect.Y);

            x = (currPt.X + m_gridSpacing.Width / 2) / m_gridSpacing.Width * m_gridSpacing.Width;
            y = (currPt.Y + m_gridSpacing.Height / 2) / m_gridSpacing.Height * m_gridSpacing.Height;

            snapPoint = new Point(System.Math.Max(System.Math.Min(boundry.X, x), 0), System.Math.Max(System.Math.Min(boundry.Y, y), 0));

            return snapPoint;

        }

        /// <summary>
        /// Moves one cell in the arrow's direction and then re-snaps, so an off-grid graphic lands
        /// on the grid; other keys only snap the current point.
        /// </summary>
        private Point GetSnapPointByArrowKey(Keys keyData, Point pt)
        {
            Point snapPoint = pt;
            Keys activeKey = (Keys)keyData;

            switch (activeKey)
            {
                case Keys.Down:
                    snapPoint.Y += m_gridSpacing.Height;
                    break;

                case Keys.Up:
                    snapPoint.Y -= m_gridSpacing.Height;
                    break;

                case Keys.Left:
                    snapPoint.X -= m_gridSpacing.Width;
                    break;

                case Keys.Right:
                    snapPoint.X += m_gridSpacing.Width;
                    break;
            }
            return GetSnapPoint(snapPoint);
        }

        /// <summary>
        /// Checks only the left and top edges of WorkRect; right and bottom limits are handled by
        /// the callers.
        /// </summary>
        private bool ValidatePoint(Point pt)
        {
            if (pt.X >= WorkRect.X && pt.Y >= WorkRect.Y)
                return true;
            else
                return false;
        }

        /// <summary>
        /// A null graphic is never a valid location.
        /// </summary>
        private bool ValidateLocation(Graphic grfObj)
        {
            bool validLocation = false;

            if (grfObj != null)
            {
                validLocation = ValidateLocation(grfObj.Location);
            }
            return validLocation;
        }

        /// <summary>
        /// Requires a one-unit margin on every side: with WorkRect (0,0,100,100) and a selected
        /// width of 20, the boundary is 80 and X must lie from 1 to 79. A graphic already at X 1
        /// cannot move left by arrow key.
        /// </summary>
        private bool ValidateLocation(Point currPt)
        {
            bool validLocation = false;
            if (ValidatePoint(currPt) && SelectedObject != null)
            {
                Point boundry;

                boundry = new Point(WorkRect.Width - SelectedObject.Width + WorkRect.X, WorkRect.Height - SelectedObject.Height + WorkRect.Y);

                if ((currPt.X + 1 > boundry.X) || (currPt.X - 1 < WorkRect.Location.X) || (currPt.Y + 1 > boundry.Y)  || (currPt.Y - 1 < WorkRect.Location.Y))
                {
                    validLocation = false;
                }
                else
                {
                    validLocation = (currPt.X <= boundry.X && currPt.Y <= boundry.Y);
                }
            }
            return validLocation;
        }

        /// <summary>
        /// Double clicks on a graphic go only to GraphicMouseDoubleClick when it has a subscriber.
        /// The gesture reset afterwards runs for every double click, so a drag started by the first
        /// click does not carry on.
        /// </summary>
        protected override void OnDoubleClick(EventArgs e)
        {
            if (e is MouseEventArgs)
            {
                MouseEventArgs arg = (MouseEventArgs)e;
                Point newPoint = PointToActualCoordinates(arg.X, arg.Y);
                arg = new MouseEventArgs(arg.Button, arg.Clicks, newPoint.X, newPoint.Y, arg.Delta);
                Graphic graphic = this.GraphicCollection.FindObjectAtPoint(newPoint);

                if (graphic != null && this.GraphicMouseDoubleClick != null)
                {
                    GraphicMouseDoubleClick(graphic, this, arg);
                }
                else
                {
                    base.OnDoubleClick(e);
                }
            }

            Cursor.Current = System.Windows.Forms.Cursors.Default;
            this.m_resizeDir = Graphic.ResizeHandle.None;
            this.m_beginResizing = false;
            this.m_dragging = false;
            this.m_rotating = false;
        }

        /// <summary>
        /// Only the four edge handles are checked, each against its matching WorkRect edge; corner
        /// handles and None return false, so corner resizing never raises GraphicResized.
        /// </summary>
        private bool ResizeInCanvas(Point cursorLoc, Graphic.ResizeHandle eDir)
        {
            bool inCanvas = false;
            Graphic.ResizeHandle direction = eDir;

            switch (direction)
            {
                case Graphic.ResizeHandle.North:
                    inCanvas = cursorLoc.Y >= WorkRect.Top;
                    break;

                case Graphic.ResizeHandle.South:
                    inCanvas = cursorLoc.Y <= WorkRect.Bottom ;
                    break;

                case Graphic.ResizeHandle.East:
                    inCanvas = cursorLoc.X <= WorkRect.Right;
                    break;

                case Graphic.ResizeHandle.West:
                    inCanvas = cursorLoc.X >= WorkRect.Left;
                    break;
            }
            return inCanvas;
        }

        /// <summary>
        /// The bool results of these handlers are not read anywhere in this class.
        /// </summary>
        public delegate bool GraphicResizedHandler(Graphic g, Rectangle rect, Graphic.ResizeHandle dir);
        public delegate bool GraphicMouseEventHandler(Graphic g, Canvas canvas, MouseEventArgs e);
        public delegate bool GraphicsMovedHandler(GraphicCollection gfxColl);
        public delegate void ProcessDialogKeyHandler(object sender, Keys keyData);
        public delegate bool GraphicMovingHandler(Point pt);
        public delegate bool CanvasMouseDownHandler(object sender, MouseEventArgs e);
    }

}
