/*
 * Hosts a bitmap icon editor in which a toolbar (New, Open, Save, Save As, Font and a text box)
 * drives an IconEditorCanvas, while a status bar shows the current file and the hovered cell.
 * Opening goes through GetBitmap, whose dialog's FileOk handler rejects any file that does not
 * load as a bitmap of exactly ImageSize; the canvas then loads the chosen path. Saving writes to
 * the stored filename, or falls back to a Save As dialog when none is set. Every filename change
 * goes through the Filename setter, which updates the status bar and raises FileNameChangedEvent
 * for non-empty names.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Imaging;

namespace SelvaRa
{
	public class IconEditor : System.Windows.Forms.UserControl
	{
        public delegate void delegate_FileNameChanged(string filename);
        /// <summary>
        /// Raised with the new path whenever Filename is set to a non-empty value; it is not raised
        /// when Filename is cleared.
        /// </summary>
        public event delegate_FileNameChanged FileNameChangedEvent;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

        private IconEditorCanvas iconEditorCanvas;
        private System.Windows.Forms.StatusBar status;
        private System.Windows.Forms.StatusBarPanel sbPanelCurrCell;
        private System.Windows.Forms.StatusBarPanel sbPanelLocation;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.ToolStrip m_toolbar;
        private System.Windows.Forms.ToolStripButton tsBtnNew;
        private System.Windows.Forms.ToolStripButton tsBtnOpen;
        private System.Windows.Forms.ToolStripButton tsBtnSave;
        private System.Windows.Forms.ToolStripButton tsBtnSaveAs;
        private System.Windows.Forms.ToolStripButton tsBtnFont;
        private System.Windows.Forms.ToolStripTextBox tsTxtText;
        /// <summary>
        /// Empty means the bitmap has never been saved or opened, which SaveBitmap uses to choose
        /// Save As.
        /// </summary>
        private string           m_filename = string.Empty;
        /// <summary>
        /// Used only as the starting folder of the open and save dialogs.
        /// </summary>
        private string           m_iconDirectory = string.Empty;

        public IconEditor()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

        /// <summary>
        /// Passes straight through to the canvas; the open dialog also checks chosen files against
        /// it, so with the designer default 31x9 only 31x9 bitmaps can be opened.
        /// </summary>
        public System.Drawing.Size ImageSize
        {
            get
            {
                return iconEditorCanvas.CanvasSize;
            }
            set
            {
                iconEditorCanvas.CanvasSize = value;
            }
        }
        public string Directory
        {
            set
            {
                m_iconDirectory = value;
            }
            get
            {
                return m_iconDirectory;
            }
        }
        /// <summary>
        /// Assigning here, rather than to m_filename, is what keeps the status bar and listeners in
        /// step.
        /// </summary>
        public string Filename
        {
            set
            {
                m_filename = value;
                FilenameChanged();
            }
            get
            {
                return m_filename;
            }
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IconEditor));
            this.status = new System.Windows.Forms.StatusBar();
            this.sbPanelLocation = new System.Windows.Forms.StatusBarPanel();
            this.sbPanelCurrCell = new System.Windows.Forms.StatusBarPanel();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.m_toolbar = new System.Windows.Forms.ToolStrip();
            this.tsBtnNew = new System.Windows.Forms.ToolStripButton();
            this.tsBtnOpen = new System.Windows.Forms.ToolStripButton();
            this.tsBtnSave = new System.Windows.Forms.ToolStripButton();
            this.tsBtnSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tsBtnFont = new System.Windows.Forms.ToolStripButton();
            this.tsTxtText = new System.Windows.Forms.ToolStripTextBox();
            this.iconEditorCanvas = new SelvaRa.IconEditorCanvas();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelCurrCell)).BeginInit();
            this.m_toolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // status
            // 
            this.status.Location = new System.Drawing.Point(0, 266);
            this.status.Name = "status";
            this.status.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.sbPanelLocation,
            this.sbPanelCurrCell});
            this.status.ShowPanels = true;
            this.status.Size = new System.Drawing.Size(480, 22);
            this.status.SizingGrip = false;
            this.status.TabIndex = 5;
            this.status.Text = "statusBar1";
            // 
            // sbPanelLocation
            // 
            this.sbPanelLocation.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.sbPanelLocation.Name = "sbPanelLocation";
            this.sbPanelLocation.Width = 445;
            // 
            // sbPanelCurrCell
            // 
            this.sbPanelCurrCell.Name = "sbPanelCurrCell";
            this.sbPanelCurrCell.Width = 35;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog_FileOk);
            // 
            // m_toolbar
            // 
            this.m_toolbar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnNew,
            this.tsBtnOpen,
            this.tsBtnSave,
            this.tsBtnSaveAs,
            this.tsBtnFont,
            this.tsTxtText});
            this.m_toolbar.Location = new System.Drawing.Point(0, 0);
            this.m_toolbar.Name = "m_toolbar";
            this.m_toolbar.Size = new System.Drawing.Size(480, 25);
            this.m_toolbar.TabIndex = 6;
            this.m_toolbar.Text = "toolStrip1";
            // 
            // tsBtnNew
            // 
            this.tsBtnNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnNew.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnNew.Image")));
            this.tsBtnNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnNew.Name = "tsBtnNew";
            this.tsBtnNew.Size = new System.Drawing.Size(32, 22);
            this.tsBtnNew.Text = "New";
            this.tsBtnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // tsBtnOpen
            // 
            this.tsBtnOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnOpen.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnOpen.Image")));
            this.tsBtnOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnOpen.Name = "tsBtnOpen";
            this.tsBtnOpen.Size = new System.Drawing.Size(37, 22);
            this.tsBtnOpen.Text = "Open";
            this.tsBtnOpen.Click += new System.EventHandler(this.btnOpen_Click);
            // 
            // tsBtnSave
            // 
            this.tsBtnSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnSave.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnSave.Image")));
            this.tsBtnSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnSave.Name = "tsBtnSave";
            this.tsBtnSave.Size = new System.Drawing.Size(35, 22);
            this.tsBtnSave.Text = "Save";
            this.tsBtnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // tsBtnSaveAs
            // 
            this.tsBtnSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnSaveAs.Image")));
            this.tsBtnSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnSaveAs.Name = "tsBtnSaveAs";
            this.tsBtnSaveAs.Size = new System.Drawing.Size(50, 22);
            this.tsBtnSaveAs.Text = "Save As";
            this.tsBtnSaveAs.Click += new System.EventHandler(this.btnSaveAs_Click);
            // 
            // tsBtnFont
            // 
            this.tsBtnFont.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsBtnFont.Image = ((System.Drawing.Image)(resources.GetObject("tsBtnFont.Image")));
            this.tsBtnFont.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsBtnFont.Name = "tsBtnFont";
            this.tsBtnFont.Size = new System.Drawing.Size(33, 22);
            this.tsBtnFont.Text = "Font";
            this.tsBtnFont.Click += new System.EventHandler(this.btnFont_Click);
            // 
            // tsTxtText
            // 
            this.tsTxtText.Name = "tsTxtText";
            this.tsTxtText.Size = new System.Drawing.Size(100, 25);
            this.tsTxtText.TextChanged += new System.EventHandler(this.tsTxtText_TextChanged);
            // 
            // iconEditorCanvas
            // 
            this.iconEditorCanvas.CanvasSize = new System.Drawing.Size(31, 9);
            this.iconEditorCanvas.Font = new System.Drawing.Font("Telvato", 6F);
            this.iconEditorCanvas.Location = new System.Drawing.Point(8, 32);
            this.iconEditorCanvas.Name = "iconEditorCanvas";
            this.iconEditorCanvas.Size = new System.Drawing.Size(465, 135);
            this.iconEditorCanvas.TabIndex = 4;
            this.iconEditorCanvas.CurrCellChanged += new SelvaRa.IconEditorCanvas.UpdateHoverOverCellHandler(this.iconEditorCanvas_CurrCellChanged);
            // 
            // IconEditor
            // 
            this.Controls.Add(this.status);
            this.Controls.Add(this.iconEditorCanvas);
            this.Controls.Add(this.m_toolbar);
            this.Name = "IconEditor";
            this.Size = new System.Drawing.Size(480, 288);
            this.Layout += new System.Windows.Forms.LayoutEventHandler(this.IconEditor_Layout);
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbPanelCurrCell)).EndInit();
            this.m_toolbar.ResumeLayout(false);
            this.m_toolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private void FilenameChanged()
        {
            sbPanelLocation.Text = m_filename;

            // notify the parent that the filename has been changed
            if (FileNameChangedEvent != null && m_filename != null && m_filename.Length > 0)
            {
                // Listeners get the full path as chosen in the dialog.
                FileNameChangedEvent(m_filename);
            }
        }

        private void NewBitmap()
        {
            // Clearing the name first makes the next Save prompt for a path instead of overwriting
            // the previous file.
            Filename = string.Empty;
            iconEditorCanvas.NewBitmap();
        }
        
        /// <summary>
        /// Returns the chosen path and sets bSucceded only when the dialog closes with OK; on
        /// cancel it returns an empty string with bSucceded false.
        /// </summary>
        public string GetBitmap(ref bool bSucceded)
        {
            string strFilename = string.Empty;
            bSucceded = false;

            openFileDialog.DefaultExt = "bmp";
            openFileDialog.Filter = "Bitmap files (*.bmp)|*.bmp";
            openFileDialog.InitialDirectory = Directory;
            // ShowDialog only returns OK after openFileDialog_FileOk accepts the file, so a
            // returned path already has the right size.
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                strFilename = openFileDialog.FileName;
                bSucceded = true;
            }

            return strFilename;
        }

        private bool OpenBitmap()
        {
            bool bSucceeded = false;

            string strFilepath = GetBitmap(ref bSucceeded);
            if(bSucceeded)
            {
                // Filename is updated only if the canvas reports a successful load, so a failed
                // load keeps the old name.
                bSucceeded = iconEditorCanvas.LoadBitmap(strFilepath);
                if (bSucceeded == true)
                {
                    Filename = strFilepath;
                }
            }
            return bSucceeded;
        }

        private bool SaveBitmap()
        {
            bool bSucceeded = false;
            // With no known path, saving turns into Save As so the user picks one.
            if (Filename == string.Empty)
            {
                // no filename create a new one
                bSucceeded = SaveAsBitmap();
            }
            else
            {
                bSucceeded = iconEditorCanvas.SaveBitmap(m_filename);
            }
            return bSucceeded;
        }

        private bool SaveAsBitmap()
        {
            bool bSucceeded = false;
            SaveFileDialog saveFile = new SaveFileDialog();
            saveFile.DefaultExt = "bmp";
            saveFile.Filter = "Bitmap files (*.bmp)|*.bmp";
            saveFile.InitialDirectory = Directory;
           
            if (saveFile.ShowDialog() == DialogResult.OK)
            {
                // The new name is recorded only after a successful write; on failure or cancel the
                // old name stays.
                bSucceeded = iconEditorCanvas.SaveBitmap(saveFile.FileName);
                if (bSucceeded)
                {
                    Filename = saveFile.FileName;
                }
            }
            // The dialog is created per call and released here.
            saveFile.Dispose();
            return bSucceeded;
        }

        private void DrawText(string text)
        {
            iconEditorCanvas.DrawText(text);
        }

        private void ChangeFont()
        {
            System.Windows.Forms.FontDialog fontDlg = new FontDialog();

            fontDlg.Font = iconEditorCanvas.Font;
            
            // The dialog result is not checked, so whatever Font the dialog holds afterwards is
            // assigned.
            fontDlg.ShowDialog();
            
            // Any exception from setting the canvas font is swallowed, leaving the previous font
            // in place.
            try
            {
                iconEditorCanvas.Font = fontDlg.Font;
            }
            catch(Exception)
            {
            }
            fontDlg.Dispose();
        }
        
        #region Events

        private void btnNew_Click(object sender, System.EventArgs e)
        {
            NewBitmap();
        }
        private void btnOpen_Click(object sender, System.EventArgs e)
        {
            OpenBitmap();
        }
        private void btnSave_Click(object sender, System.EventArgs e)
        {
            SaveBitmap();
        }
        private void btnSaveAs_Click(object sender, System.EventArgs e)
        {
            SaveAsBitmap();
        }
        private void iconEditorCanvas_CurrCellChanged(Point hoverCell)
        {
            // Shows the hovered cell as "X, Y", for example "3, 5".
            sbPanelCurrCell.Text = hoverCell.X + ", " + hoverCell.Y;
        }
        private void btnFont_Click(object sender, EventArgs e)
        {
            ChangeFont();
        }

        private void IconEditor_Layout(object sender, LayoutEventArgs e)
        {
            // Re-centres the canvas inside the control on every layout pass, such as after a
            // resize.
            CalveRio.ControlUtilities.CenterControl(iconEditorCanvas, this);
        }

        /// <summary>
        /// Validate the bitmap the user chose is of the correct size
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void openFileDialog_FileOk(object sender, CancelEventArgs e)
        {
            // Runs when the user presses OK in the open dialog, before ShowDialog returns.
            OpenFileDialog ofd = sender as OpenFileDialog;
            if (ofd != null)
            {
                bool invalidFile = false;
                // check to see this is a bitmap
                try
                {
                    // A file that cannot be read as an image throws here and is treated the same
                    // as a wrong-sized bitmap.
                    using (Bitmap bitmap = new Bitmap(ofd.FileName))
                    {
                        // check the size of the file
                        if (bitmap == null || bitmap.Size != ImageSize)
                        {
                            invalidFile = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.Message);
                    invalidFile = true;
                }
                if (invalidFile)
                {
                    // With the default 31x9 canvas this reads "Bitmap must be 31 pixels in width
                    // and 9 pixels in height."
                    string strMessage = "This is not a valid bitmap.\n" +
                                        "Bitmap must be " + ImageSize.Width.ToString() + " pixels in width and " +
                                        ImageSize.Height.ToString() + " pixels in height.";
                    MessageBox.Show(this, strMessage, "Icon Editor", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Cancelling keeps the dialog open so the user can pick another file.
                    e.Cancel = true;
                }
            }
        }
        
        private void tsTxtText_TextChanged(object sender, EventArgs e)
        {
            ToolStripTextBox tsTxtBox = sender as ToolStripTextBox;
            if (tsTxtBox != null)
            {
                // Redraws on every keystroke, so the canvas always shows the box's current text.
                DrawText(tsTxtBox.Text);
            }
        }
        #endregion
    }
}
