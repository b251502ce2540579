namespace WelraVo {
    partial class XTGenericButtonTree {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if ( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XTGenericButtonTree));
            this.tvButtonID = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // tvButtonID
            // 
            this.tvButtonID.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvButtonID.FullRowSelect = true;
            this.tvButtonID.HideSelection = false;
            this.tvButtonID.Location = new System.Drawing.Point(0, 0);
            this.tvButtonID.Name = "tvButtonID";
            this.tvButtonID.ImageList = imageList1;
            this.tvButtonID.ShowLines = false;
            this.tvButtonID.ShowRootLines = false;
            this.tvButtonID.Size = new System.Drawing.Size(150, 150);
            this.tvButtonID.Scrollable = true;
            this.tvButtonID.TabIndex = 7;
            this.tvButtonID.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvButtonID_AfterSelect);
            this.tvButtonID.GotFocus += new System.EventHandler(this.tvButtonID_GotFocus);
            this.tvButtonID.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvButtonID_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList1.Images.SetKeyName(0, "blank.bmp");
            this.imageList1.Images.SetKeyName(1, "tick16.bmp");
            // 
            // XTGenericButtonTree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tvButtonID);
            this.Name = "XTGenericButtonTree";
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TreeView tvButtonID;
        private System.Windows.Forms.ImageList imageList1;
    }
}
