/*
 * User control for choosing a file to save to: a label, a text box holding the path and a Browse
 * button that opens a SaveFileDialog. The text box is the only store of the path, so Filename,
 * Directory, ValidFilename and FileExists are computed from its text on each read, while Filter
 * and DefaultExt pass straight through to the dialog. OverwriteFile only asks the user and returns
 * whether they chose Yes.
 */
namespace SelvaRa
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class XTBrowseFile : UserControl
    {
        private TextBox tbName;
        private Label lblName;
        private Button btnBrowse;
        private SaveFileDialog saveFileDialog;
        private Container components;

        public XTBrowseFile()
        {
            this.InitializeComponent();
        }

        public bool ValidFilename
        {
            get
            {
                return this.IsValidPath(this.Fullpath);
            }
        }

        public string Filename
        {
            get
            {
                // Forces DefaultExt before taking the name part, e.g. C:\out\data.txt with
                // DefaultExt "bin" gives data.bin.
                return Path.GetFileName(this.AppendExtension(this.Fullpath));
            }
        }

        private bool IsValidPath(string name)
        {
            bool foundGoodEntry = true;
            // An empty name or any character from GetInvalidPathChars makes the path invalid;
            // whether the folder or file exists is not checked.
            int bad = name.IndexOfAny(Path.GetInvalidPathChars());

            if (((name.Length == 0) || (bad >= 0)))
            {
                foundGoodEntry = false;
            }
            return foundGoodEntry;
        }

        public string Filter
        {
            get
            {
                return this.saveFileDialog.Filter;
            }
            set
            {
                this.saveFileDialog.Filter = value;
            }
        }

        public string Directory
        {
            get
            {
                // Taken from the text box, so a bare name with no folder gives an empty string.
                return Path.GetDirectoryName(this.tbName.Text);
            }
        }

        public bool OverwriteFile()
        {
            bool overwriteFile = true;

            // Does not check FileExists itself; any answer other than Yes returns false.
            if (MessageBox.Show(null, Fullpath + " already exists \nDo you want to replace it?", "File Save",
                MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.Yes)
            {
                overwriteFile = false;
            }
            return overwriteFile;
        }

        public String Fullpath
        {
            get
            {
                return (this.tbName.Text);
            }
            set
            {
                this.tbName.Text = value;
            }
        }

        private string AppendExtension(string path)
        {
            string appendedName = path;
            // DefaultExt is held without a dot, so one is added before comparing with the result
            // of GetExtension; the compare is case-sensitive, so "data.BIN" becomes "data.bin".
            string ext = "." + this.DefaultExt;

            // Add extension if required
            if (Path.GetExtension(path) != ext)
            {
                appendedName = Path.ChangeExtension(path, ext);
            }
            return appendedName;
        }

        public string DefaultExt
        {
            get
            {
                return this.saveFileDialog.DefaultExt;
            }
            set
            {
                this.saveFileDialog.DefaultExt = value;
            }
        }

        public bool FileExists
        {
            get
            {
                bool fileFound = false;
                string fullpath = this.Fullpath;

                // Text that is not a valid path is reported as not found without touching the file
                // system.
                if (IsValidPath(fullpath))
                {
                    fileFound = File.Exists(fullpath);
                }
                return fileFound;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            // The dialog opens at the current path and its folder; the text box changes only when
            // the user confirms with OK.
            this.saveFileDialog.FileName = this.Fullpath;
            this.saveFileDialog.InitialDirectory = this.Directory;
            if (this.saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                this.tbName.Text = this.saveFileDialog.FileName;
            }
        }

        /// <summary>
        /// Creates and places the child controls; the text box and button are anchored right so
        /// they follow the control's width, and the text box starts with a prompt instead of a
        /// path.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbName = new TextBox();
            this.lblName = new Label();
            this.btnBrowse = new Button();
            this.saveFileDialog = new SaveFileDialog();
            base.SuspendLayout();
            this.tbName.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
            this.tbName.Location = new Point(0x3e, 4);
            this.tbName.Name = "tbName";
            this.tbName.Size = new Size(0x127, 20);
            this.tbName.TabIndex = 15;
            this.tbName.Text = "<Enter name>";
            this.lblName.AutoSize = true;
            this.lblName.Location = new Point(-1, 8);
            this.lblName.Name = "lblName";
            this.lblName.Size = new Size(0x37, 13);
            this.lblName.TabIndex = 13;
            this.lblName.Text = "File name:";
            this.btnBrowse.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.btnBrowse.Location = new Point(0x16d, 3);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new Size(0x47, 0x16);
            this.btnBrowse.TabIndex = 0x11;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            base.Controls.Add(this.tbName);
            base.Controls.Add(this.lblName);
            base.Controls.Add(this.btnBrowse);
            base.Name = "XTBrowseFile";
            base.Size = new Size(0x1b5, 0x1c);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }

}
