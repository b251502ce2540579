/*
 * Shows every .bmp and then every .png file of DirectoryName as a grid of fixed-size PictureBox
 * thumbnails, and lets the user pick one and drag it. Setting DirectoryName rebuilds the
 * CImageThumb list and then the boxes; each box keeps its CImageThumb in Tag, where SelectedImage
 * reads it back. OnLayout calls PositionThumbs, which moves the boxes only when the column count
 * changes, so m_prevMaxNumCols is reset to force a fresh layout. Pressing the mouse on a box
 * selects it, swaps in its Down variant and raises SelectedImageChangedEvent. Moving outside the
 * drag box with the left button then starts a copy drag of the selected CImageThumb.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace FenvoDor 
{
    /// <summary>
    /// Control for displaying thumbnails of images.
    /// </summary>
    public class XTThumbNailViewer : System.Windows.Forms.UserControl
    {
        #region constants
        /// <summary>
        /// Cell size of each PictureBox. UpdateImageList builds its thumbnails with the same 87x85
        /// box.
        /// </summary>
        const int PICWIDTH = 87;
        const int PICHEIGHT = 85;
        /// <summary>
        /// Gap in pixels before the first column and row, and between cells.
        /// </summary>
        const int BORDER = 5;
        #endregion
        #region member_variables
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Column count used by the last layout pass. Zero makes the next PositionThumbs reposition
        /// unless the new count is also zero.
        /// </summary>
        private int m_prevMaxNumCols;
        private PictureBox m_selectedPicture;
        private System.Windows.Forms.ToolTip toolTip1;
        private ImageType m_eImageType;
        /// <summary>
        /// Area around the last mouse-down point, in PictureBox coordinates. Rectangle.Empty means
        /// no drag is armed.
        /// </summary>
        private Rectangle m_dragBoxFromMouseDown;
        #endregion
        #region events 
        /// <summary>
        /// Event that gets fired when the user has selected a new image.
        /// this event was created so that the host application could have an event to handle changing of the image
        /// in its day to day business, making imports of this control easier.
        /// </summary>
        [ Browsable(true) ]
        public event EventHandler SelectedImageChangedEvent;
        #endregion
        #region events_handlers
        #endregion
        #region properties
        /// <summary>
        /// Gets or sets the type of the image.
        /// </summary>
        /// <value>The type of the image.</value>
        public ImageType ImageType
        {
            get{ return m_eImageType;} 
            // Read only when UpdateImageList builds thumbnails, so a change takes effect after the
            // next directory change.
            set{ m_eImageType = value;}
        }

        /// <summary>
        /// The directory we will be displaying
        /// </summary>
        public string DirectoryName
        {
            get {return m_directory;}
            set
            {
                // Assigning the same path again does nothing, so it cannot be used to refresh the
                // view.
                if(m_directory != value)
                {
                    m_directory = value;
                    m_prevMaxNumCols = 0; // update the thumb nails positions since the directory has changed.
                    UpdateImageList();
                    UpdateDisplay();
                }
            }
        }

        /// <summary>
        /// Determines if the specified directory contains images with a certain 
        /// image type
        /// </summary>
        /// <value></value>
        public bool DirContainsImages
        {
            get{ return PathContainsImages(this.DirectoryName); }
        }

        #region DirContainsImages
        /// <summary>
        /// Determines if the specified path contains images of the specified type
        /// </summary>
        /// <param name="path">Path to the directory that we are going to view.</param>
        /// <returns>
        /// 	<c>true</c> if the path contains images of the specified type; otherwise, <c>false</c>.
        /// </returns>
        private bool PathContainsImages(string path)
        {
            bool containsImages = false;
            // Checks .bmp files first and .png only when there are none. Other extensions are
            // ignored.
            if(path != null && path.Length > 0 && Directory.Exists(path))
            {
                DirectoryInfo dInfo = new DirectoryInfo(path);
                FileInfo[] files = dInfo.GetFiles("*.bmp");
                if(files != null && files.Length > 0)
                {
                    containsImages = true;
                }
                else
                {
                    // check for PNG's if the are not Bitmaps
                    files = dInfo.GetFiles("*.png");
                    if(files != null && files.Length > 0)
                    {
                        containsImages = true;
                    }
                }
            }

            return containsImages;
        }
        #endregion
        /// <summary>
        /// Gets the currently selected image.
        /// </summary>
        /// <value>The selected image.</value>
        public CImageThumb SelectedImage
        {
            get
            {
                CImageThumb img = null;
                if(m_selectedPicture != null)
                {
                    // Every box built by UpdateDisplay holds its CImageThumb in Tag.
                    img = (CImageThumb)m_selectedPicture.Tag;
                }
                return img;
            }
        }
        #endregion
        #region methods
        /// <summary>
        /// Updates the image list.
        /// </summary>
        private void UpdateImageList()
        {
            // The list is emptied first, so an empty path or a failed read leaves at most the
            // thumbs added before the failure.
            m_imageList.Clear();

            try
            {
                if(this.DirectoryName != string.Empty)
                {
                        DirectoryInfo dInfo = new DirectoryInfo(this.DirectoryName);

                        FileInfo[] fileInfo = dInfo.GetFiles("*.bmp");
                        foreach(FileInfo fInfo in fileInfo)
                        {
                            CImageThumb thumb = new CImageThumb(fInfo.FullName,new Size(87,85),this.m_eImageType);
                            m_imageList.Add(thumb);
                        }

                        fileInfo = dInfo.GetFiles("*.png");
                        foreach(FileInfo fInfo in fileInfo)
                        {
                            CImageThumb thumb = new CImageThumb(fInfo.FullName,new Size(87,85),this.m_eImageType);
                            m_imageList.Add(thumb);
                        }
                }
            }
            catch(Exception e)
            {
                // An exception, such as a missing directory, is only written to the console.
                Console.WriteLine(e.Message);
            }
        }

        /// <summary>
        /// Positions the thumbs.
        /// </summary>
        private void PositionThumbs()
        {
            // With a 264-pixel client width, 264 / 92 = 2 columns, so boxes go to (5,5), (97,5),
            // (5,95), (97,95). A width under 92 gives 0 columns, which puts each box alone on its
            // row at x = 5.
            int maxNumCols = this.ClientSize.Width/(PICWIDTH+BORDER);
            if(maxNumCols != m_prevMaxNumCols)
            {
                this.SuspendLayout();
                // Scrolls back to the origin first so the computed locations are relative to the
                // unscrolled area.
                this.AutoScrollPosition = Point.Empty;

                m_prevMaxNumCols = maxNumCols;
                int iCounter = 1;
                int iXPos = BORDER;
                int iYPos = BORDER;
                // Relies on every child being a PictureBox, as UpdateDisplay builds them.
                foreach(PictureBox pic in this.Controls)
                {
                    pic.Location = new Point(iXPos,iYPos);
                    ++iCounter;
                    if(iCounter > maxNumCols)
                    {
                        iXPos = BORDER;
                        iYPos += (PICHEIGHT + BORDER);
                        iCounter = 1;
                    }
                    else
                    {
                        iXPos += (PICWIDTH+BORDER);
                    }
                }
                this.ResumeLayout();
            }
        }
        /// <summary>
        /// Updates the image display.
        /// </summary>
        private void UpdateDisplay()
        {
            this.SuspendLayout();
            // The new boxes are added in one AddRange, and ResumeLayout(true) then runs OnLayout
            // to place them.
            this.Controls.Clear();
            Control[] ctrlArray = new Control[m_imageList.Count];
            int i = 0;
            foreach(CImageThumb thumb in m_imageList)
            {
                PictureBox pic = new PictureBox();
                pic.SizeMode = PictureBoxSizeMode.CenterImage;
                pic.Image = thumb.ThumbNailImage; 
                pic.Tag = thumb;
                pic.Size = new Size(PICWIDTH,PICHEIGHT);
                pic.BorderStyle = BorderStyle.FixedSingle;
                // Drops the last four characters, which are the ".bmp" or ".png" extension of the
                // files UpdateImageList gathered.
                string s = thumb.ImageFileName.Substring(0,thumb.ImageFileName.Length-4); // remove the extension
                toolTip1.SetToolTip(pic,s);
                // Each box forwards its mouse events so the control's own overrides handle
                // dragging.
                pic.MouseDown += new MouseEventHandler(pic_MouseDown);
                pic.MouseMove += new MouseEventHandler(pic_MouseMove);
                pic.MouseUp += new MouseEventHandler(pic_MouseUp);
                ctrlArray[i] = pic;
                ++i;
            }
            this.Controls.AddRange(ctrlArray);
            this.ResumeLayout(true);
        }
        #endregion

        private void pic_MouseUp(object sender, MouseEventArgs e)
        {
            // Passes the PictureBox's event args on unchanged.
            OnMouseUp(e);
        }

        private void pic_MouseMove(object sender, MouseEventArgs e)
        {
            // Coordinates stay in the box's space, the same space in which pic_MouseDown built
            // m_dragBoxFromMouseDown.
            OnMouseMove(e);
        }

        #region overriden_methods
        /// <summary>
        /// Called when [layout].
        /// </summary>
        /// <param name="levent">The levent.</param>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            // Positions the boxes before the base layout runs.
            PositionThumbs();
            base.OnLayout (levent);
        }
        #endregion

        #region member_variables
        string m_directory = string.Empty;
        private ArrayList m_imageList = new ArrayList();
        #endregion

        public XTThumbNailViewer()
        {
            // This call is required by the Windows.Forms Form Designer.
            InitializeComponent();
        }	
        protected override void Dispose( bool disposing )
        {
            if(disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
                m_imageList = null;
                m_selectedPicture = null;
            }
            base.Dispose(disposing);
        }

        private void pic_MouseDown(object sender, MouseEventArgs e)
        {
            PictureBox picBox = sender as PictureBox;
            // Clicking the box that is already selected changes nothing here, but it still re-arms
            // the drag box below.
            if(picBox != m_selectedPicture)
            {
                if(m_selectedPicture != null)
                {
                    CImageThumb oldThumb = (CImageThumb)m_selectedPicture.Tag;
                    if(oldThumb != null)
                    {
                        // Restores the plain thumbnail of the previously selected box, and its
                        // border goes back to flat.
                        Bitmap bmp =oldThumb.ThumbNailImage;
                        if(bmp != null)
                        {
                            m_selectedPicture.Image = bmp;
                        }
                    }
                    m_selectedPicture.BorderStyle = BorderStyle.FixedSingle;
                }
                if(picBox != null)
                {
                    CImageThumb newThumb = (CImageThumb)(picBox.Tag);
                    // Shows the Down variant only if that file exists and loads; otherwise the
                    // normal thumbnail stays. The 3D border marks the selection either way.
                    CImageThumb down = newThumb.DownImage;
                    if(down != null)
                    {
                        Bitmap bmp = down.ThumbNailImage;
                        if(bmp != null)
                        {
                            picBox.Image = bmp;

                        }
                    }

                    picBox.BorderStyle = BorderStyle.Fixed3D;
                }
                m_selectedPicture = picBox;

                if(SelectedImageChangedEvent != null)
                {
                    SelectedImageChangedEvent(this,new EventArgs());
                }
            }

            // Centers a system drag-size rectangle on the press point. A drag starts only once the
            // pointer leaves it.
            m_dragBoxFromMouseDown = new Rectangle(new Point(e.X - (SystemInformation.DragSize.Width / 2), e.Y - 
                (SystemInformation.DragSize.Height / 2)), 
                SystemInformation.DragSize);
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (m_dragBoxFromMouseDown != Rectangle.Empty &&
                    !m_dragBoxFromMouseDown.Contains(e.X, e.Y))
                {
                    CImageThumb sItem = SelectedImage;
                    if (sItem != null)
                    {
                        // Cleared before DoDragDrop so that one press starts at most one drag. The
                        // CImageThumb itself is the drag data, offered as Copy.
                        m_dragBoxFromMouseDown = Rectangle.Empty;

                        DoDragDrop(sItem, DragDropEffects.Copy);
                    }
                }
            }

            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Releasing the button disarms the drag.
            m_dragBoxFromMouseDown = Rectangle.Empty;
            base.OnMouseUp(e);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // XTThumbNailViewer
            // 
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "XTThumbNailViewer";
            this.Size = new System.Drawing.Size(264, 271);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
