namespace MinoVel {
   using System;
   using System.Xml;
   using System.Windows.Forms;
   using System.Drawing;
   using System.Drawing.Drawing2D;
   using System.Drawing.Imaging;
   using System.Runtime.InteropServices;

   /// <summary>
   /// Graphic objects are the fundamental primitives of the MinoVel library
   /// </summary>
   public abstract class Graphic : ICloneable {

      /// <summary>
      /// Provides flags for determining commonly accessed graphic object properties.
      /// </summary>
      [FlagsAttribute]
      public enum GraphicStateFlags {
         None = 0,
         Enabled = 1,
         Selected = 2,
         Draggable = 4,
         Mouseover = 8,
         Rotatable = 16,
         Resizable = 32,
         MacroCached = 64,
         /// <summary>
         /// All covers every flag defined above, so clearing All resets the graphic to None.
         /// </summary>
         All = Enabled | Selected | Draggable | Mouseover | Rotatable | Resizable | MacroCached
      };

      public enum MacroSymbolTypes {
         None,
         Rectangle,
         Circle
      }

      public delegate void GraphicEventHandler(Graphic g, GraphicStateFlags flags);

      /// <summary>
      /// Fires when a graphic's state changes.
      /// </summary>
      public event GraphicEventHandler GraphicStateChanged;


      protected GraphicCollection containerCollection = null;
      protected Guid id = Guid.Empty;

      /// <summary>
      /// Transform of the graphic
      /// </summary>
      protected Matrix matrix = new Matrix();
      protected int dpiX = 96;
      protected int dpiY = 96;

      protected Rectangle macroBoundingBox = Rectangle.Empty;


      /// <summary>
      /// New graphics start Enabled and Selected; Draggable is set here too, which keeps it in step
      /// with Selected.
      /// </summary>
      protected GraphicStateFlags graphicState = GraphicStateFlags.Enabled |
                                                 GraphicStateFlags.Selected |
                                                 GraphicStateFlags.Draggable |
                                                 GraphicStateFlags.Resizable |
                                                 GraphicStateFlags.Rotatable;

      protected uint graphicKey = 0;
      protected PointF downPoint = Point.Empty;
      protected PointF graphicPosition = Point.Empty;
      protected MacroSymbolTypes macroType = MacroSymbolTypes.None;
      protected int macroSize = 6;
      protected Color macroColor = Color.Red;

      public Graphic() {
      }

      public Graphic(PointF pos) {
         // The position is truncated to whole pixels, so (10.7, -3.2) is stored as (10, -3).
         graphicPosition.X = (int)pos.X;
         graphicPosition.Y = (int)pos.Y;
      }

      public MacroSymbolTypes MacroType {
         get { return macroType; }
         set { macroType = value; }
      }

      public int MacroSize {
         get { return macroSize; }
         set {
            // Negative sizes clamp to zero, so a size of -5 is kept as 0.
            if (value < 0)
               value = 0;
            macroSize = value;
            // Changing the size clears MacroCached on every graphic in the same collection, not
            // just this one, so all symbols get redrawn.
            if (containerCollection != null)
               containerCollection.ClearStateAll(GraphicStateFlags.MacroCached);
         }
      }

      public Color MacroColor {
         get { return macroColor; }
         set {
            macroColor = value;
            // As with MacroSize, a colour change clears MacroCached across the whole owning
            // collection.
            if (containerCollection != null)
               containerCollection.ClearStateAll(GraphicStateFlags.MacroCached);
         }
      }

      /// <summary>
      /// Uniquely identifies the graphic.
      /// </summary>
      virtual public uint Key {
         get { return graphicKey; }
         set { graphicKey = value; }
      }
      
      /// <summary>
      /// Set the target DPI for this graphic. Should not be called directly
      /// by the user.
      /// </summary>
      virtual public void SetDPI(int x, int y) {
         dpiX = x;
         dpiY = y;
      }

      /// <summary>
      /// Gets the DPI for this graphic.
      /// </summary>
      virtual public PointF DPI {
         get { return new PointF(dpiX, dpiY); }
      }

      /// <summary>
      /// Sets and returns the collection this graphic belongs to.
      /// </summary>
      /// <exception cref="ArgumentNullException">If you attempt to set graphic's contianer to null.</exception>
      virtual public GraphicCollection Container {
         get { return containerCollection; }
         set {
            if (value != null) {
               // The DPI is copied from the collection when the graphic is assigned to it, so
               // later resolution changes on the collection do not reach graphics already added.
               SetDPI(value.HorizontalResolution, value.VerticalResolution);
               containerCollection = value;
            } else {
               throw new ArgumentNullException();
            }
         }
      }

      /// <summary>
      /// Gets and sets the current state of the graphic.
      /// </summary>
      virtual public GraphicStateFlags StateFlags {
         get { return graphicState; }
         set{
            GraphicStateFlags oldstate = graphicState;
            graphicState = value;
            // The event fires only when Selected actually changes, and only the Selected flag is
            // reported. Draggable is synced with Selected on every call.
            if ((oldstate & GraphicStateFlags.Selected) != (graphicState & GraphicStateFlags.Selected)) {
               _OnGraphicStateChanged(GraphicStateFlags.Selected);
            }
            // If we just deselected an object, it's no longer the drag target
            if ((graphicState & GraphicStateFlags.Selected) == 0) {
               graphicState &= ~GraphicStateFlags.Draggable;
            }
            // Can't be Draggable without being Selected
            if ((graphicState & GraphicStateFlags.Selected) != 0) {
               graphicState |= GraphicStateFlags.Draggable;
            }
         }
      }

      /// <summary>
      /// Sets or clears a single bit in the graphic's StateFlags
      /// </summary>
      /// <param name="state">The state of interest.</param>
      /// <param name="flag">True to set state, false to clear.</param>
      public void set_State(GraphicStateFlags state, bool flag) {
         GraphicStateFlags oldstate = graphicState;
         if (flag)
            graphicState |= state;
         else
            graphicState &= ~state;

         // This uses the same rule as StateFlags. A Selected transition raises the event; every
         // change re-syncs Draggable with Selected.
         if ((oldstate & GraphicStateFlags.Selected) != (graphicState & GraphicStateFlags.Selected)) {
            _OnGraphicStateChanged(GraphicStateFlags.Selected);
         }
         // If we just deselected an object, it's no longer the drag target
         if ((graphicState & GraphicStateFlags.Selected) == 0) {
            graphicState &= ~GraphicStateFlags.Draggable;
         }
         // Can't be Draggable without being Selected
         if ((graphicState & GraphicStateFlags.Selected) != 0) {
            graphicState |= GraphicStateFlags.Draggable;
         }
      }

      /// <summary>
      /// Returns a value indicating whether the flags are set.
      /// </summary>
      /// <param name="state">The state you want to check for.</param>
      /// <returns>True if any of the states is set, false otherwise.</returns>
      public bool get_State(GraphicStateFlags state) {
         // This is true if any of the given bits is set, not all of them. For example,
         // get_State(Selected | Mouseover) is true when only Mouseover is set.
         return (graphicState & state) != 0;
      }


      public void ClearState(GraphicStateFlags state) {
         set_State(state, false);
      }

      virtual public void OnMouseClick(MouseEventArgs e) {
      }

      virtual public void OnMouseMove(MouseEventArgs e) {
         // The position follows the mouse only while the left button drags a draggable graphic.
         if ((graphicState & GraphicStateFlags.Draggable) != 0)
            if (e.Button == MouseButtons.Left) {
               graphicPosition = e.Location;
               downPoint = e.Location;
            }
      }

      virtual public void OnMouseDown(MouseEventArgs e) {
         // The position and down point are recorded only for a left-button press on a draggable
         // graphic; any other press is ignored.
         if ((graphicState & GraphicStateFlags.Draggable) != 0)
            if (e.Button == MouseButtons.Left) {
               graphicPosition = e.Location;
               downPoint = e.Location;
            }
      }

      /// <summary>
      /// Abstract method for performing hit testing for the graphic.
      /// </summary>
      /// <param name="pt">The coordinates to perform the hit test at.</param>
      /// <returns>True if the coordinates are within the object, else false.</returns>
      abstract public bool HitTest(Point pt);
      
      abstract public void Invalidate(Graphics g);
      abstract public void Invalidate(Graphics g, float zoom);
      abstract public void Invalidate(Graphics g, float zoom, bool bDrawBorder);
      /// <summary>
      /// The default draws nothing, and the collection always calls this overload, so a derived
      /// graphic must override it to appear in DrawObjects.
      /// </summary>
      virtual public void Invalidate(Graphics g, float zoom, bool bDrawBorder, bool bDrawMacroSymbol) { }

      abstract public void XmlSave(XmlDocument doc);
      abstract public void XmlLoad(XmlElement el);
      abstract public RectangleF GetBoundingBox();
      /// <summary>
      /// This clears only the cached box; the MacroCached state flag is left unchanged.
      /// </summary>
      public void ClearCachedMacro() {
         macroBoundingBox = Rectangle.Empty;
      }

      /// <summary>
      /// When overriden in derived calsses, returns an identical copy of this instance.
      /// </summary>
      abstract public object Clone();

      protected void _OnGraphicStateChanged(GraphicStateFlags flags) {
         if (GraphicStateChanged != null) {
            GraphicStateChanged(this, flags);
         }
      }
   }

}
