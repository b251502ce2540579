#region Using directives

using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

#endregion

namespace MinoVel
{
    //*************************************************************************

    #region class Graphic

	/// <summary>
	/// This is the root class for the graphic component library.
	/// Provides basic hittesting, drawing, mouse movement, moving, resizing & rotating functionality.
	/// </summary> 

	public abstract class Graphic
	{
		/////////////////////////////////////////////////////////////////
		#region Constructors and destructor

		
		/// <summary>
		/// Constructor for the Graphic class.
		/// </summary>
		public Graphic()
		{
		}

		#endregion

        /////////////////////////////////////////////////////////////////
        #region Properties

   
        /// <summary>
        /// Gets or sets an arbitrary object associated with this graphic.
        /// </summary>
        /// <value>An object.</value>
        public object Tag
        {
           
            get { return m_tag; }

            set { m_tag = value; }
        }

        /// <summary>
        /// Gets or sets a key which associates this graphic with some other actor.
        /// </summary>
        public uint Key
        {
            get { return m_key; }
            set { m_key = value; }
        }

        /// <summary>
        /// Gets and sets the position in pixels of the graphic.
        /// </summary>
        public Point Location
        {
            get { return m_bounds.Location; }
            set { m_bounds.Location = value; }
        }
        #endregion

        /////////////////////////////////////////////////////////////////
        #region Public instance methods

        /// <summary>
        /// This method is called whenever a resize is initiated.
        /// It determines whether the point passed in is above (Y>=this->Y),
        /// below, left, or right of the graphic's area.
        /// </summary>
        public bool Reversing(Point pt, ResizeHandle eDir)
        {
            bool result = false;
            switch (eDir)
            {
                case ResizeHandle.North: result = (pt.Y >= Y + Height); break;
                case ResizeHandle.East: result = (pt.X <= X); break;
                case ResizeHandle.West: result = (pt.X >= X + Width); break;
                case ResizeHandle.South: result = (pt.Y <= Y); break;
            }
            return result;
        }
        #endregion

        /////////////////////////////////////////////////////////////////
        #region Public instance methods										Drawing

        /// <summary>
        /// This method is called during parent control paints.  It calls OnDraw.
        /// </summary>
        public virtual void Invalidate(Graphics g, float scale, bool bDrawBorder, bool bDrawMacroSymbol)
		{
			// standard line drawing
			OnDraw(g, scale, bDrawBorder, bDrawMacroSymbol);		
		}

        /// <summary>
        /// Performs the actual drawing of the graphic.
        /// </summary>
        protected abstract void OnDraw(Graphics g, float scale, bool bDrawBorder, bool bDrawMacroSymbol);

        #endregion

        /////////////////////////////////////////////////////////////////
        #region Protected instance methods													Resizing

        /// <summary>
        /// Gets the size of this object to take on when resizing the 
        /// top edge of its bounds area.
        /// </summary>
        /// <param name="pt">The point being used to determine the new size.</param>
        /// <returns>The new size represented as a Rectangle structure.</returns>
        private Rectangle GetResizeNorthEdge(Point pt)
        {
            Rectangle newSize = Bounds;
            newSize.Height += (this.Y - pt.Y);
            newSize.Y = pt.Y;
            return newSize;
        }

        /// <summary>
        /// This method resizes the North edge, which is the graphic's top edge.
        /// </summary>
        /// <param name="pt">A System.Drawing.Point structure containing the current mouse position.</param>
        private void ResizeNorthEdge(Point pt)
        {
            this.Height += (this.Y - pt.Y);
            this.Y = pt.Y;
        }

        /// <summary>
        /// Gets the size of this object to take on when resizing the 
        /// bottom edge of its bounds area.
        /// </summary>
        /// <param name="pt">The point being used to determine the new size.</param>
        /// <returns>The new size represented as a Rectangle structure.</returns>
        private Rectangle GetResizeSouthEdge(Point pt)
        {
            Rectangle newSize = Bounds;
            newSize.Height += (pt.Y - (Y + Height));
            return newSize;
        }

        /// <summary>
        /// This method resizes the South edge, which is the graphic's bottom edge.
        /// </summary>
        /// <param name="pt">A System.Drawing.Point structure containing the current mouse position.</param>
        private void ResizeSouthEdge(Point pt)
        {
            this.Height += (pt.Y - (this.Y + this.Height));
        }

        /// <summary>
        /// Gets the size of this object to take on when resizing the 
        /// left edge of its bounds area.
        /// </summary>
        /// <param name="pt">The point being used to determine the new size.</param>
        /// <returns>The new size represented as a Rectangle structure.</returns>
        private Rectangle GetResizeWestEdge(Point pt)
        {
            Rectangle newSize = Bounds;
            newSize.Width += (X - pt.X);
            newSize.X = pt.X;
            return newSize;
        }

        /// <summary>
        /// This method resizes the West edge, which is the graphic's left edge.
        /// </summary>
        /// <param name="pt">A System.Drawing.Point structure containing the current mouse position.</param>
        private void ResizeWestEdge(Point pt)
        {
            this.Width += (X - pt.X);
            this.X = pt.X;
        }


        /// <summary>
        /// Draws a tiny M in the lower right corner of the graphic's area.  This
        /// signifies that a macro is attached to this graphic's mouse events.
        /// </summary>
        /// <param name="graphic">The graphics canvas</param>
        /// <param name="rect">The rectangle representing the area in which we draw.</param>
        protected void DrawMacroSymbol(Graphics graphic, Rectangle rect)
        {
            if (graphic != null)
            {
                Font font = new Font(FontFamily.GenericMonospace, 8.0f);
                SizeF font_size = graphic.MeasureString("M", font);
                float x = rect.Right - font_size.Width;
                float y = rect.Bottom - font_size.Height;
                RectangleF font_rect = new RectangleF(x, y, font_size.Width, font_size.Height);
                SolidBrush brush = new SolidBrush(Color.White);
                graphic.FillRectangle(brush, font_rect);
                brush.Color = Color.Black;
                graphic.DrawString("M", font, brush, x, y);
            }
        }

        /// <summary>
        /// Gets the size of this object to take on when resizing the 
        /// right edge of its bounds area.
        /// </summary>
        /// <param name="pt">The point being used to determine the new size.</param>
        /// <returns>The new size represented as a Rectangle structure.</returns>
        private Rectangle GetResizeEastEdge(Point pt)
        {
            Rectangle newSize = Bounds;
            newSize.Width += (pt.X - (X + Width));
            return newSize;
        }

        /// <summary>
        /// This method resizes the East edge, which is the graphic's right edge.
        /// </summary>
        /// <param name="pt">A System.Drawing.Point structure containing the current mouse position.</param>
        private void ResizeEastEdge(Point pt)
        {
            Width += (pt.X - (X + Width));
        }

        /// <summary>
        /// This member function calculates the correctly resized edge of a graphic after
        /// it is resized, given its position, size, and eDir, and returns the resulting
        /// Rectangle.
        /// </summary>
        /// <param name="pt">The new graphic's dimensions</param>
        /// <param name="eDir">Determines which edge of the graphic should be resized</param>
        /// <returns>System.Drawing.Rectangle which represents the bounding rectangle for 
        /// the graphic after resizing.</returns>
        public Rectangle GetResizeBounds(Point pt, ResizeHandle eDir)
        {
            Rectangle newSize = Rectangle.Empty;
            switch (eDir)
            {
                case ResizeHandle.North: newSize = GetResizeNorthEdge(pt); break;
                case ResizeHandle.East: newSize = GetResizeEastEdge(pt); break;
                case ResizeHandle.West: newSize = GetResizeWestEdge(pt); break;
                case ResizeHandle.South: newSize = GetResizeSouthEdge(pt); break;
            }
            return newSize;
        }

        /// <summary>
        /// This method reizes a graphic according to the passed in point and
        /// destroys autosize.
        /// </summary>
        /// <param name="pt">The mouse position to set size relative to.</param>
        /// <param name="eDir">A value indicating which direction to resize.</param>
        public void Resize(Point pt, ResizeHandle eDir)
        {
            AutoSize = false;
            set_Behavior(GraphicBehaviorFlags.AutoSize, false);
            switch (eDir)
            {
                case ResizeHandle.North:
                    ResizeNorthEdge(pt);
                    break;
                case ResizeHandle.East:
                    ResizeEastEdge(pt);
                    break;
                case ResizeHandle.West:
                    ResizeWestEdge(pt);
                    break;
                case ResizeHandle.South:
                    ResizeSouthEdge(pt);
                    break;
            }
        }

        /// <summary>
        /// This member function provides hittest for all the basic graphics, and
        /// determines if the mouse point c is located in the inner or outer region
        /// whose thickness is specified in the second parameter.
        /// </summary>
        /// <param name="pt">Mouse position to perform hit testing at.</param>
        /// <param name="rect">The region in which to perform hit testing.</param>
        /// <param name="thickness">The thickness (in pixels) to use when performing hit testing.</param>
        /// <returns>True if the hittest succeeds, False otherwise</returns>
        private bool IsInRegion(Point pt, Rectangle rect, int thickness)
        {
            System.Drawing.Drawing2D.GraphicsPath gPath = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.Matrix trans_m = new System.Drawing.Drawing2D.Matrix();

            gPath.AddRectangle(rect);
            if (0 != this.Rotation)
            {
                trans_m.RotateAt(this.Rotation, new PointF(X, Y),
                    MatrixOrder.Append);
                gPath.Transform(trans_m);
            }

            return gPath.IsVisible(pt);
        }

        /// <summary>
        /// This member function is called by Hittest if thickness is specified.
        /// It determines if a given point is inside the outer (N, S, W, or E) thickness area of a Graphic.
        /// </summary>
        /// <param name="pt">Mouse position to perform hit testing at.</param>
        /// <returns>True if the point is in the northern (top) border region.</returns>
        private bool IsInNorthRegion(Point pt, int thickness)
        {
            int l = X + thickness;
            int t = Y ;
            int r = Width - thickness * 2;
            int b = thickness;
            return IsInRegion(pt, new Rectangle(l, t, r, b), thickness);
        }

        /// <summary>
        /// This member function is called by Hittest if thickness is specified.
        /// It determines if a given point is inside the outer (N, S, W, or E) thickness area of a Graphic.
        /// </summary>
        /// <param name="pt">Mouse position to perform hit testing at.</param>
        /// <returns>True if the point is in the southern (bottom) border region.</returns>
        private bool IsInSouthRegion(Point pt, int thickness)
        {
            int l = X + thickness;
            int t = Y + Height - thickness;
            int r = Width - thickness * 2;
            int b = thickness;

            return IsInRegion(pt, new Rectangle(l, t, r, b), thickness);
        }

        /// <summary>
        /// This member function determines if a given point is inside the outer
        /// (E) thickness area of a Graphic.
        /// </summary>
        /// <param name="pt">Mouse position to perform hit testing at.</param>
        /// <returns>True if the point is in the eastern (right) border region.</returns>
        private bool IsInEastRegion(Point pt, int thickness)
        {
            int l = X + Width - thickness;
            int t = Y + thickness;
            int r = thickness;
            int b = Height - thickness * 2;
            return IsInRegion(pt, new Rectangle(l, t, r, b), thickness);
        }

        /// <summary>
        /// This member function determines if a given point is inside the outer
        /// (W) thickness area of a Graphic.
        /// </summary>
        /// <param name="pt">Mouse position to perform hit testing at.</param>
        /// <returns>True if the point is in the western (left) border region.</returns>
        private bool IsInWestRegion(Point pt, int thickness)
        {
            int l = X;
            int t = Y + thickness;
            int r = thickness;
            int b = Height - thickness * 2;

            return IsInRegion(pt, new Rectangle(l, t, r, b), thickness);
        }

        /// <summary>
        /// This member function provides hittest for all the basic graphics, and
        /// determines if the mouse point c is located in the inner or outer region
        /// whose thickness is specified in the second parameter.
        /// </summary>
        /// <param name="pt">Mouse position to perform hit testing at.</param>
        /// <param name="thickness">The thickness (in pixels) to use when performing hit testing.</param>
        /// <param name="eDir">On exit, a value indicating which direction to resize.</param>
        /// <returns>True if the hittest succeeds, False otherwise</returns>
        public virtual bool HitTest(Point pt, int thickness, ref ResizeHandle eDir)
        {
            System.Drawing.Drawing2D.GraphicsPath gPath = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.Matrix trans_m = new System.Drawing.Drawing2D.Matrix();

            Rectangle rect = new Rectangle(X + thickness, Y, Width - thickness * 2, thickness);

            gPath.AddRectangle(rect);
            rect.Y = Y + Height - thickness;
            gPath.AddRectangle(rect);

            if (0 != this.Rotation)
            {
                trans_m.RotateAt(this.Rotation, new PointF(X, Y),
                    MatrixOrder.Append);
                gPath.Transform(trans_m);
            }
            bool bResult = true;
            if (IsInNorthRegion(pt, thickness))
            {
                eDir = ResizeHandle.North;
            }
            else if (IsInSouthRegion(pt, thickness))
            {
                eDir = ResizeHandle.South;
            }
            else if (IsInWestRegion(pt, thickness))
            {
                eDir = ResizeHandle.West;
            }
            else if (IsInEastRegion(pt, thickness))
            {
                eDir = ResizeHandle.East;
            }
            else 
            {
                eDir = ResizeHandle.None;
                bResult = false;
            }
            return bResult;
        }


        /// <summary>
        /// This member function provides hittest for all the basic graphics, and
        /// determines if the mouse point c is located in the graphic
        /// </summary>
        public virtual bool HitTest(Point pt)
        {
            System.Drawing.Drawing2D.GraphicsPath gPath = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.Matrix trans_m = new System.Drawing.Drawing2D.Matrix();

            // Convert the whole entity to a path
            Rectangle rect = new Rectangle(X, Y, Width, Height);
            gPath.AddRectangle(rect);

            if (0 != Rotation)
            {
                trans_m.RotateAt(Rotation, new PointF(X, Y),
                    MatrixOrder.Append);
                gPath.Transform(trans_m);
            }

            return gPath.IsVisible(pt);
        }

        /// <summary>
        /// This member function provides hittest for all the basic graphics, and
        /// determines if the graphics entire bounding region is inside the given
        /// rectangle.
        /// </summary>
        public virtual bool HitTest(Rectangle rect)
        {
            System.Drawing.Drawing2D.GraphicsPath gPath = new System.Drawing.Drawing2D.GraphicsPath();
            System.Drawing.Drawing2D.Matrix trans_m = new System.Drawing.Drawing2D.Matrix();

            gPath.AddRectangle(new Rectangle(X, Y, Width, Height));
            if (0 != Rotation)
            {
                trans_m.RotateAt(Rotation, new PointF(X, Y),
                    MatrixOrder.Append);
                gPath.Transform(trans_m);
            }
            Rectangle thisRect = Rectangle.Round(gPath.GetBounds());
            return rect.Contains(thisRect);
        }
        #endregion

        //*************************************************************************
        #region Delegates/Events

        /// <summary>
        /// Declaration of Draw method delegate.
        /// </summary>
        protected delegate void DrawDelegate(Graphics g, float scale, bool bDrawBorder);
        #endregion
        /////////////////////////////////////////////////////////////////
        #region Properties and Enumerations													Flags

        /// <summary>
        /// This enumeration declares Behavior flags.
        /// </summary>
        public enum GraphicBehaviorFlags : int
        {
            None = 0x0000,
            MoveByDragging = 0x0001,
            RotateByDragging = 0x0002,
            Selectable = 0x0004,
            SnapsToGrid = 0x0008,
            AutoSize = 0x0010,
            Resizeable = 0x0020,
            Invisible = 0x0040,
            DoNotDrawBorder = 0x0080,
            DrawMacroSymbol = 0x0100,
            // The names the GUI files use for the flags above, and two flags only they use.
            invisible = Invisible,
            resizable = Resizeable,
            ResizableFlag = Resizeable,
            moveable = MoveByDragging,
            MoveableFlag = MoveByDragging,
            selectable = Selectable,
            hasMacro = DrawMacroSymbol,
            HasMacro = DrawMacroSymbol,
            staticItem = 0x0200,
            eBehaviorBindToParentOnly = 0x0400,
            /// <summary>
            /// All leaves out DoNotDrawBorder, so a new graphic draws its border; it includes
            /// Invisible and SnapsToGrid, which nothing shown here reads.
            /// </summary>
            All = MoveByDragging | RotateByDragging | Selectable | SnapsToGrid | AutoSize | Resizeable | Invisible | DrawMacroSymbol,
        }

        /// <summary>
        /// This enumeration declares state flags.
        /// </summary>
        public enum GraphicStateFlags : int
        {
            Enabled			= 0x0001,
            Selected		= 0x0002,
            MouseMoving     = 0x0004,
            MouseRotating   = 0x0008,
            MouseResizing   = 0x0010,
            /// <summary>
            /// AlwaysOnTop sits far above the other state bits, so it can be added or cleared
            /// without touching them.
            /// </summary>
            AlwaysOnTop		= 0x4000000,
            Normal			= Enabled,
        }

        /// <summary>
        /// Enumeration defines the possible edges of a graphic.
        /// </summary>
        public enum ResizeHandle : int
        {
            /// <summary>
            /// The corner handles have values here, but every switch in this class handles only the
            /// four edges and leaves the result untouched for corners and None.
            /// </summary>
            NorthEast,
            SouthWest,
            NorthWest,
            SouthEast,
            East,
            West,
            South,
            North,
            None,
        }

        /// <summary>
        /// Gets/sets flags which identify the state of this graphic.
        /// </summary>
        public GraphicStateFlags StateFlags
        {
            get { return m_stateFlags; }
            set { m_stateFlags = value; }
        }

        /// <summary>
        /// Checks if the given state flag is set.  Semantics for determining whether
        /// a flag is 'set' are dependent upon the flag type and information included in
        /// this class.
        /// </summary>
        /// <param name="flag">The flag which is being checked.</param>
        /// <returns>True if the flag is set, False otherwise.</returns>
        public bool get_State(GraphicStateFlags flag)
        {
            return !((m_stateFlags & flag) == 0);
        }

        /// <summary>
        /// Sets the flag which is passed on in graphic grouping according to the flag type.
        /// </summary>
        /// <param name="flag">The flag to set.</param>
        /// <param name="setFlag">True if the flag is being set, False if it is being cleared.</param>
        public void set_State(GraphicStateFlags flag, bool setFlag)
        {
            if (setFlag)
            {
                m_stateFlags |= flag;
            }
            else
            {
                m_stateFlags &= ~flag;
            }
        }

        /// <summary>
        /// Gets and sets the behavior flags for this graphic.
        /// </summary>
        public GraphicBehaviorFlags BehaviorFlags
        {
            get { return m_behaviorFlags; }
            set { m_behaviorFlags = value; }
        }

        /// <summary>
        /// Gets the state of the given behavioral flag.
        /// </summary>
        /// <param name="flag">The flag of which to get the state.</param>
        /// <returns>True if the flag is set, False otherwise.</returns>
        public bool get_Behavior(GraphicBehaviorFlags flag)
        {
            return !((m_behaviorFlags & flag) == 0);
        }

        /// <summary>
        /// Changes the state of the given behavioral flag.
        /// </summary>
        /// <param name="flag">The flag of which to set the state.</param>
        /// <param name="setFlag">True if the flag is set, False otherwise.</param>
        public void set_Behavior(GraphicBehaviorFlags flag, bool setFlag)
        {
            if (setFlag)
            {
                m_behaviorFlags |= flag;
            }
            else
            {
                m_behaviorFlags &= ~flag;
            }
        }
        #endregion

        /////////////////////////////////////////////////////////////////
        #region Property access

        /// <summary>
        /// Gets and sets the GraphicCollection which contains this graphic.
        /// </summary>
        public GraphicCollection Container
        {
            get { return m_container; }
            set { m_container = value; }
        }

        /// <summary>
        /// Gets and sets the bounds into which this graphic is drawn.
        /// </summary>
        public Rectangle Bounds
        {
            get { return m_bounds; }
            set { m_bounds = value; }
        }

        /// <summary>
        /// Gets and sets the graphic's rotation, in degrees.
        /// </summary>
        public float Rotation
        {
            get { return m_rotation; }
            set { m_rotation = value; }
        }

        /// <summary>
        /// Gets and sets a value which determines if this graphic should auto-resize
        /// based on the underlying bitmap's size.
        /// </summary>
        public bool AutoSize
        {
            get { return m_autosize; }
            set { m_autosize = value; }
        }

        /// <summary>
        /// Gets and sets the height in pixels of the graphic.
        /// </summary>
        public int Height
        {
            get { return m_bounds.Height; }
            set { m_bounds.Height = value; }
        }

        /// <summary>
        /// Gets and sets the width in pixels of the graphic.
        /// </summary>
        public int Width
        {
            get { return m_bounds.Width; }
            set { m_bounds.Width = value; }
        }

        /// <summary>
        /// Gets and sets the size in pixels of the graphic.
        /// </summary>
        public System.Drawing.Size Size
        {
            get { return m_bounds.Size; }
            set { m_bounds.Size = value; }
        }

        /// <summary>
        /// Gets and sets the X position in pixels of the graphic.
        /// </summary>
        public int X
        {
            get { return m_bounds.X; }
            set { m_bounds.X = value; }
        }

        /// <summary>
        /// Gets and sets the Y position in pixels of the graphic.
        /// </summary>
        public int Y
        {
            get { return m_bounds.Y; }
            set { m_bounds.Y = value; }
        }
        #endregion

        #region Instance variables
        
        // Graphic bounds
        protected Rectangle m_bounds;

        // is the bitmap to be drawn resized to the graphic size?
        protected bool m_autosize;

        // Rotation amount in degrees
        protected float m_rotation;

		// a key to associate this graphic with some other actor
		private uint m_key;

		// useful for anything
		private object m_tag;

		// Who contains this graphic?
		protected GraphicCollection m_container;

        // graphic movement restrictions
        protected GraphicBehaviorFlags m_behaviorFlags = GraphicBehaviorFlags.All;

        // graphic state flags
        protected GraphicStateFlags m_stateFlags = GraphicStateFlags.Enabled;
        #endregion
    }

    #endregion

    //#############################################################################
    //#############################################################################
    //#############################################################################

    #region class GraphicImage

	/// <summary>
	/// This is a component class for Graphic images.
	/// </summary> 

    public class GraphicImage : Graphic
    {
        /////////////////////////////////////////////////////////////////
        #region Constructors and destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public GraphicImage()
        {
            m_images = new System.Drawing.Image[1];
        }
        #endregion

        /////////////////////////////////////////////////////////////////
        #region Properties

        /// <summary>
        /// Sets the index of the image to display.
        /// </summary>
        public int CurrentImageIndex
        {
            set
            {
                if (IsValidImage(value))
                    m_currentImage = value;
            }
        }

        public Pen BorderPen { get { return m_borderPen; }}    

        #endregion

        /////////////////////////////////////////////////////////////////
        #region Public instance methods

        public bool IsValidImage(int index)
        {
            return (m_images != null) &&
                (0 <= index) && (index < m_images.Length) &&
                (m_images[index] != null);
        }

        /// <summary>
        /// Gets and sets the image displayed in this graphic.
        /// If no default image is set, null is returned if getting.
        /// </summary>
        public System.Drawing.Image Image
        {
            get
            {
                if(m_currentImage >= m_images.Length)
                    m_currentImage = m_images.Length - 1;
                return GetImage(m_currentImage);
            }
            set
            {
                m_images[m_currentImage] = value;
            }
        }

        public System.Drawing.Image GetImage(int index)
        {
            System.Drawing.Image img = null;
            if (IsValidImage(index))
                img = m_images[index];
            return img;
        }
        #endregion

        /////////////////////////////////////////////////////////////////
        #region Protected instance methods						Drawing

        /// <summary>
        /// This method actually performs the drawing of the graphic object
        /// by drawing the bitmap at the graphic's rotation onto the specified
        /// graphics device context.  It also draws the border lines for the component
        /// and macro cos.
        /// </summary>
        /// <param name="g">Graphics device context onto which to draw.</param>
        /// <param name="scale">The drawing scale.</param>
        protected override void OnDraw(System.Drawing.Graphics g, float scale, bool bDrawAllBorders, bool bDrawMacroSymbol)
        {
	        m_image = Image;
        	
	        GraphicsContainer state = g.BeginContainer();
	        Matrix trans_m = g.Transform;

	        if (0 != m_rotation)
	        {
		        trans_m.RotateAt(m_rotation, new PointF(this.X, this.Y),
			        MatrixOrder.Append);
		       g.Transform = trans_m;
	        }

	        if (null != m_image)
	        {
		        // size our sprite to the bitmap
                if (AutoSize)
                {
                    this.Height = m_image.Height;
                    this.Width = m_image.Width;
                }
		        Rectangle rect = new Rectangle(X, Y, Width, Height);
        		
		        g.DrawImage(m_image, rect);

		        if (bDrawMacroSymbol && get_Behavior(GraphicBehaviorFlags.DrawMacroSymbol))
			        DrawMacroSymbol(g, rect);

                
                if (bDrawAllBorders && !get_Behavior(GraphicBehaviorFlags.DoNotDrawBorder))
		        {
			        // draw shell
			        m_borderPen.Color = get_State(GraphicStateFlags.Selected) ? Color.Yellow : Color.Magenta;
    			
			        if (get_Behavior(GraphicBehaviorFlags.Resizeable))
				        m_borderPen.DashStyle = DashStyle.Dash;
			        else if (! get_Behavior(GraphicBehaviorFlags.MoveByDragging))
				        m_borderPen.DashStyle = DashStyle.Solid;
			        else
				        m_borderPen.DashStyle = DashStyle.Dot;
    			
			        g.DrawRectangle(m_borderPen, Bounds);

		        }
	        }
	        g.EndContainer(state);
        }
		#endregion



		/////////////////////////////////////////////////////////////////
		#region Instance variables

		// The image that we actually draw
		protected System.Drawing.Image m_image;

		// Vector of images - each is a different frame - one drawn at a time
		protected System.Drawing.Image[] m_images;

		// index into the above vector of the image to draw
		protected int m_currentImage;

		// the pen used to draw borders
		private System.Drawing.Pen m_borderPen = new Pen(Color.Magenta);
        #endregion
    }
    #endregion
}
