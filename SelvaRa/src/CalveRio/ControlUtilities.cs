using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection	;
using System.Windows.Forms;


namespace  CalveRio
{

    /// <summary>
    /// General set of functions for controls.
    /// </summary>
    public sealed class ControlUtilities
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ControlUtilities"/> class.
        /// </summary>
        public ControlUtilities()
        {
        }

        /// <summary>
        /// Gets the data from resource.
        /// 
        /// Example name. "BinaryEditor.Resources.file.ico"
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        public static Stream GetDataFromResource(string name)
        {
            // GetExecutingAssembly is this library's assembly, so resources embedded in the
            // calling application are not found. An unknown name gives null.
            Stream data = null;
            try
            {
                Assembly assem = Assembly.GetExecutingAssembly();
                data = assem.GetManifestResourceStream(name);
            }
            catch
            {
            }

            return data;
        }

        public static Bitmap GetBitmapFromResource(string name)
        {
            Bitmap bmp = null;
            try
            {
                Stream s = GetDataFromResource(name);
                if(s != null)
                {
                    // A bitmap built from a stream needs that stream to stay open, so it is not
                    // disposed here.
                    bmp = new Bitmap(s);
                }
            }
            catch
            {
                bmp = null;
            }
            return bmp;
        }

        /// <summary>
        /// Destroys the control.
        /// </summary>
        /// <param name="ctrl">The control.</param>
        /// <param name="controlList">The control list.</param>
        public static void DestroyControl(System.Windows.Forms.Control ctrl, System.Windows.Forms.Control.ControlCollection controlList)
        {
            // controlList must be non-null whenever ctrl is. The control is removed from the list
            // before it is disposed.
            if(ctrl != null)
            {
                controlList.Remove(ctrl);
                ctrl.Dispose();
            }
        }

        /// <summary>
        /// Gets the size from a container.
        /// </summary>
        /// <param name="containerSize">Size of the container.</param>
        /// <param name="childSize">Size of the child.</param>
        /// <returns>The child size scaled to fit the container, keeping its aspect ratio.</returns>
        public static Size GetSizeFromContainer(Size containerSize,Size childSize)
        {
            Size sizeTarget = Size.Empty;

            // Any zero dimension returns Size.Empty, which avoids dividing by zero. The factor can
            // exceed 1, so small children are enlarged. For example, container 87x85 and child
            // 174x100 give scales 0.5 and 0.85; the smaller, 0.5, yields 87x50.
            if( (0 != containerSize.Width && 0 != containerSize.Height) &&
                (0 != childSize.Height && 0 != childSize.Width) )
            {
                decimal scaleImage = Math.Min( 
                                          decimal.Divide(containerSize.Width, childSize.Width), 
                                          decimal.Divide(containerSize.Height,childSize.Height) 
                                       );
                // Convert.ToInt32 on a decimal rounds halves to the even number, so 43.5 becomes
                // 44.
                sizeTarget.Width  = Convert.ToInt32(decimal.Multiply(scaleImage,childSize.Width));
                sizeTarget.Height = Convert.ToInt32(decimal.Multiply(scaleImage,childSize.Height));
            }
            return sizeTarget;
        }

        /// <summary>
        /// Enables the controls.
        /// </summary>
        /// <param name="controlList">The control list.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        public static void EnableControls(System.Windows.Forms.Control.ControlCollection controlList, bool enabled)
        {
            // Recurses so every nested descendant gets the same Enabled value, not just the direct
            // children.
            foreach(System.Windows.Forms.Control ctrl in controlList)
            {
                ctrl.Enabled = enabled;
                if(ctrl.HasChildren)
                {
                    EnableControls(ctrl.Controls, enabled);
                }
            }
        }

        /// <summary>
        /// Centers the control into the middle of the parent in the x direction.
        /// </summary>
        /// <param name="child">The child.</param>
        /// <param name="parent">The parent.</param>
        public static void CenterControlX(System.Windows.Forms.Control child, 
                                          System.Windows.Forms.Control parent)
        {
            if(child != null && parent != null)
            {
                Point loc = child.Location;	
                // Integer division drops the odd pixel. A child wider than the parent ends up at a
                // negative X.
                loc.X = (parent.ClientSize.Width - child.Width)/2;
                child.Location = loc;
            }
        }

        /// <summary>
		/// Centers the control into the middle of the parent in the y direction.
		/// </summary>
		/// <param name="child">The child.</param>
		/// <param name="parent">The parent.</param>
        public static void CenterControlY(System.Windows.Forms.Control child, 
                                          System.Windows.Forms.Control parent)
        {
            if(child != null && parent != null)
            {
                Point loc = child.Location;	
                loc.Y = (parent.ClientSize.Height - child.Height)/2;
                child.Location = loc;
            }
        }

        /// <summary>
        /// Centers the control into the middle of the parent
        /// </summary>
        /// <param name="child">The child.</param>
        /// <param name="parent">The parent.</param>
        public static void CenterControl(System.Windows.Forms.Control child,
                                         System.Windows.Forms.Control parent)
        {
            if(child != null && parent != null)
            {
                CenterControlX(child,parent);
                CenterControlY(child,parent);
            }
        }

        /// <summary>
        /// Finds the control of the specified name. It will search the child controls recursively.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="control">The control.</param>
        /// <returns></returns>
        public static Control FindControl(string name, Control control)
        {
            Control item = null;
            if(control != null && control.HasChildren)
            {
                IEnumerator enumerator = control.Controls.GetEnumerator();
                // Depth-first search in collection order that stops at the first match. The
                // control passed in is never tested itself, and names are compared
                // case-sensitively.
                while(enumerator.MoveNext() && item == null)
                {
                    Control tmpCtrl = enumerator.Current as Control;
                    if(tmpCtrl != null)
                    {
                        if(tmpCtrl.Name == name)
                        {
                            item = tmpCtrl;
                        }
                        else if(tmpCtrl.HasChildren)
                        {
                            item = FindControl(name, tmpCtrl);
                        }
                    }
                }
            }
            return item;
        }

    }

}
