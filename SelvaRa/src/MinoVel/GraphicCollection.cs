namespace MinoVel {
   using System;
   using System.Windows.Forms;
   using System.Drawing;
   using System.Drawing.Drawing2D;
   using System.Collections.Generic;

   public class GraphicCollection : System.Collections.CollectionBase {

      protected int m_horizRes = 96;
      protected int m_vertRes = 96;

      public GraphicCollection() {
      }

      /// <summary>
      /// Adds an individual graphic object to the collection.
      /// </summary>
      /// <param name="graphic">The graphic to add.</param>
      public int Add(Graphic graphic) {
         // Assigning the container also copies the collection's DPI into the graphic. A null
         // graphic throws here, before anything is added to the list.
         graphic.Container = this;
         return List.Add(graphic);
      }

      /// <summary>
      /// Adds an array of graphic objects to the collection.
      /// </summary>
      public void AddRange(Graphic[] graphics) {
         // Unlike Add, this neither sets Container nor copies DPI, so these graphics miss the
         // collection-wide MacroCached clears triggered by MacroSize and MacroColor.
         foreach(Graphic g in graphics)
            List.Add(g);
      }

      /// <summary>
      /// Get a graphic from the collection by it's ordinal position.
      /// </summary>
      public Graphic this[int index] {
         get {
            // An index out of range returns null instead of throwing.
            if (index < 0 || index >= List.Count)
               return null;
            return List[index] as Graphic;
         }
         set{
            // A negative index passes this check and reaches the list. Assigning null removes the
            // item at that index, which shifts later items down by one.
            if (index < List.Count){
               if (value != null){
                  List[index] = (Graphic)value;
               } else {
                  List.RemoveAt(index);
               }
            }
         }
      }

      public int VerticalResolution {
         get { return m_vertRes; }
         set { m_vertRes = value; }
      }


      public int HorizontalResolution {
         get { return m_horizRes; }
         set { m_horizRes = value; }
      }


      public bool Contains(Graphic g) {
         return List.Contains(g);
      }

      /// <summary>
      /// Sorts graphics according to their state which determines their draw order.
      /// </summary>
      public void SortByState() {
         InnerList.Sort(new SortByStateFlags());
      }

      private class SortByStateFlags : System.Collections.IComparer  {
         public virtual int Compare(object x, object y)  {
            // The sort orders by the raw flag value, ascending. For example, Enabled (1) sorts
            // before Enabled|Selected (3), so selected graphics come later in the list, draw on
            // top, and are hit-tested first.
            return (int)((Graphic)x).StateFlags - (int)((Graphic)y).StateFlags;
         }
      }

      /// <summary>
      /// Sets the specified graphic state.
      /// </summary>
      public void SetState(Graphic g, Graphic.GraphicStateFlags state) {
         g.set_State(state, true);
      }

      /// <summary>
      /// Clears the specified graphic state.
      /// </summary>
      public void ClearState(Graphic g, Graphic.GraphicStateFlags state) {
         g.set_State(state, false);
      }

      /// <summary>
      /// Sets the specified state for all contained graphics.
      /// </summary>
      public void SetStateAll(Graphic.GraphicStateFlags state) {
         foreach (Graphic g in InnerList)
            g.set_State(state, true);
      }

      /// <summary>
      /// Clears the specified state for all contained graphics.
      /// </summary>
      public void ClearStateAll(Graphic.GraphicStateFlags state) {
         foreach (Graphic g in InnerList)
            g.set_State(state, false);
      }

      public void ResetState(Graphic g) {
         // This replaces every flag with Enabled only. If the graphic was selected, that counts as
         // deselecting it and raises GraphicStateChanged.
         g.StateFlags = Graphic.GraphicStateFlags.Enabled;
      }

      /// <summary>
      /// Retrieves a graphic from the collection by it's unique key.
      /// </summary>
      /// <param name="key">The key of the graphic.</param>
      /// <returns>The first matching graphic, or null.</returns>
      public Graphic Find(uint key) {
         Graphic g = null;
         foreach (Graphic p in InnerList) {
            // Keys are not checked for uniqueness, so only the earliest graphic in list order with
            // a matching key is returned.
            if (p.Key == key) {
               g = p;
               break;
            }
         }
         return g;
      }


      public GraphicCollection Find(uint[] keys) {
         GraphicCollection graphics = new GraphicCollection();
         // The result follows the order of keys. A key with no match is skipped, and a repeated
         // key adds the same graphic again. Add also sets each graphic's Container to the new
         // collection.
         for (int i = 0; i < keys.Length; i++) {
            foreach (Graphic g in InnerList) {
               if (g.Key == keys[i]) {
                  graphics.Add(g);
                  break;
               }
            }
         }
         return graphics;
      }

      /// <summary>
      /// Replaces one graphic with another.
      /// </summary>
      public void Replace(Graphic oldGraphic, Graphic newGraphic) {
         // Every occurrence of oldGraphic is replaced. The new graphic's Container is not set
         // here. A null entry in the list would throw at Equals.
         for (int i = 0; i < List.Count; i++)
            if (List[i].Equals(oldGraphic))
               List[i] = newGraphic;
      }

      public void Remove(Graphic g) {
         if (List.Contains(g))
            List.Remove(g);
      }



      /// <summary>
      /// Performs hit testing against each graphic and returns a reference to the first match, or else null.
      /// </summary>
      /// <param name="pt">Coordinates to perform hit test at.</param>
      public Graphic FindObjectAtPoint(Point pt) {
         // Search from the end of the list
         for (int i = InnerList.Count - 1; i >= 0; i--) {
            Graphic g = (Graphic)InnerList[i];
            if (g.HitTest(pt))
               return g;
         }
         return null;
      }


      /// <summary>
      /// Draws all objectes contained in the collection.
      /// </summary>
      /// <param name="g">The graphics surface to draw on.</param>
      /// <param name="scale">The zoom factor.</param>
      /// <param name="bDrawBorder">True to draw borders.</param>
      /// <param name="bDrawMacroSymbol">True to draw macro symbols.</param>
      public void DrawObjects(Graphics g, float scale, bool bDrawBorder, bool bDrawMacroSymbol) {
         // The transform is saved and restored around a graphics container, so the zoom and pixel
         // units applied here do not leak to the caller's Graphics.
         System.Drawing.Drawing2D.Matrix m = g.Transform;
         System.Drawing.Drawing2D.GraphicsContainer container = g.BeginContainer();
         g.PageUnit = GraphicsUnit.Pixel;
         // Drawing coordinates are in pixels multiplied by the scale; for example, scale 2 draws a
         // point at (10, 10) at (20, 20).
         g.ScaleTransform(scale, scale);
         foreach (Graphic p in InnerList) {
            p.Invalidate(g, scale, bDrawBorder, bDrawMacroSymbol);
         }
         g.EndContainer(container);
         g.Transform = m;
      }

   }

}
