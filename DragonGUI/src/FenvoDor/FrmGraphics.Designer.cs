namespace FenvoDor
{
    partial class FrmGraphics
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Label lblStyles;
        private System.Windows.Forms.ComboBox cmbStyles;
        private System.Windows.Forms.PropertyGrid propertyGrid;
        private System.Windows.Forms.SplitContainer splitContainer;
        private System.Windows.Forms.TabControl tabGraphics;
        private System.Windows.Forms.TabPage tpBackgrounds;
        private XTThumbNailViewer thumbNailBackgrounds;
        private System.Windows.Forms.TabPage tpSources;
        private XTThumbNailViewer thumbNailSource;
        private System.Windows.Forms.TabPage tpFunctions;
        private XTThumbNailViewer thumbNailButtons;
        private System.Windows.Forms.TabPage tpImages;
        private XTThumbNailViewer thumbNailImages;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblStyles = new System.Windows.Forms.Label();
            this.cmbStyles = new System.Windows.Forms.ComboBox();
            this.splitContainer = new System.Windows.Forms.SplitContainer();
            this.tabGraphics = new System.Windows.Forms.TabControl();
            this.tpBackgrounds = new System.Windows.Forms.TabPage();
            this.thumbNailBackgrounds = new FenvoDor.XTThumbNailViewer();
            this.tpSources = new System.Windows.Forms.TabPage();
            this.thumbNailSource = new FenvoDor.XTThumbNailViewer();
            this.tpFunctions = new System.Windows.Forms.TabPage();
            this.thumbNailButtons = new FenvoDor.XTThumbNailViewer();
            this.tpImages = new System.Windows.Forms.TabPage();
            this.thumbNailImages = new FenvoDor.XTThumbNailViewer();
            this.propertyGrid = new System.Windows.Forms.PropertyGrid();
            this.splitContainer.Panel1.SuspendLayout();
            this.splitContainer.Panel2.SuspendLayout();
            this.splitContainer.SuspendLayout();
            this.tabGraphics.SuspendLayout();
            this.tpBackgrounds.SuspendLayout();
            this.tpSources.SuspendLayout();
            this.tpFunctions.SuspendLayout();
            this.tpImages.SuspendLayout();
            this.SuspendLayout();
                        
            // 
            // lblStyles
            //             
            this.lblStyles.AutoSize = true;
            this.lblStyles.Location = new System.Drawing.Point(6, 15);
            this.lblStyles.Name = "lblStyles";
            this.lblStyles.Size = new System.Drawing.Size(41, 13);
            this.lblStyles.TabIndex = 15;
            this.lblStyles.Text = "Styles :";
            this.lblStyles.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // cmbStyles
            // 
            this.cmbStyles.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
            this.cmbStyles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStyles.Location = new System.Drawing.Point(65, 12);
            this.cmbStyles.Name = "cmbStyles";
            this.cmbStyles.Size = new System.Drawing.Size(178, 21);
            this.cmbStyles.TabIndex = 14;
            this.cmbStyles.SelectedIndexChanged += new System.EventHandler(this.cmbStyles_SelectedIndexChanged);                         
            //             
            // splitContainer
            //             
            this.splitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer.Location = new System.Drawing.Point(6, 38);
            this.splitContainer.Name = "splitContainer";
            this.splitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer.Panel1             
            // 
            this.splitContainer.Panel1.Controls.Add(this.tabGraphics);
            // 
            // splitContainer.Panel2             
            // 
            this.splitContainer.Panel2.Controls.Add(this.propertyGrid);
            this.splitContainer.Size = new System.Drawing.Size(234, 324);
            this.splitContainer.SplitterDistance = 139;
            this.splitContainer.TabIndex = 17;
            // 
            // tabGraphics
            // 
            this.tabGraphics.Controls.Add(this.tpBackgrounds);
            this.tabGraphics.Controls.Add(this.tpSources);
            this.tabGraphics.Controls.Add(this.tpFunctions);
            this.tabGraphics.Controls.Add(this.tpImages);
            this.tabGraphics.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabGraphics.Location = new System.Drawing.Point(0, 0);
            this.tabGraphics.Name = "tabGraphics";
            this.tabGraphics.SelectedIndex = 0;
            this.tabGraphics.Size = new System.Drawing.Size(234, 139);
            this.tabGraphics.TabIndex = 10;
            this.tabGraphics.SelectedIndexChanged += new System.EventHandler(this.tabGraphics_SelectedIndexChanged);                         
            // 
            // tpBackgrounds
            // 
            this.tpBackgrounds.Controls.Add(this.thumbNailBackgrounds);
            this.tpBackgrounds.Location = new System.Drawing.Point(4, 22);
            this.tpBackgrounds.Name = "tpBackgrounds";
            this.tpBackgrounds.Padding = new System.Windows.Forms.Padding(3);
            this.tpBackgrounds.Size = new System.Drawing.Size(226, 113);
            this.tpBackgrounds.TabIndex = 0;
            this.tpBackgrounds.Text = "Backgrounds";
            this.tpBackgrounds.UseVisualStyleBackColor = true;                         
            // 
            // thumbNailBackgrounds
            // 
            this.thumbNailBackgrounds.AutoScroll = true;
            this.thumbNailBackgrounds.BackColor = System.Drawing.SystemColors.Control;
            this.thumbNailBackgrounds.DirectoryName = "";
            this.thumbNailBackgrounds.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thumbNailBackgrounds.ImageType = FenvoDor.ImageType.Background;
            this.thumbNailBackgrounds.Location = new System.Drawing.Point(3, 3);
            this.thumbNailBackgrounds.Margin = new System.Windows.Forms.Padding(0);
            this.thumbNailBackgrounds.Name = "thumbNailBackgrounds";
            this.thumbNailBackgrounds.Size = new System.Drawing.Size(220, 107);
            this.thumbNailBackgrounds.TabIndex = 12;
            this.thumbNailBackgrounds.SelectedImageChangedEvent += new System.EventHandler(this.SelectedImageChanged);
                        
            // 
            // tpSources
            // 
            this.tpSources.Controls.Add(this.thumbNailSource);
            this.tpSources.Location = new System.Drawing.Point(4, 22);
            this.tpSources.Name = "tpSources";
            this.tpSources.Padding = new System.Windows.Forms.Padding(3);
            this.tpSources.Size = new System.Drawing.Size(226, 333);
            this.tpSources.TabIndex = 1;
            this.tpSources.Text = "Sources";
            this.tpSources.UseVisualStyleBackColor = true;                         
            // 
            // thumbNailSource
            // 
            this.thumbNailSource.AutoScroll = true;
            this.thumbNailSource.BackColor = System.Drawing.SystemColors.Control;
            this.thumbNailSource.DirectoryName = "";
            this.thumbNailSource.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thumbNailSource.ImageType = FenvoDor.ImageType.Source;
            this.thumbNailSource.Location = new System.Drawing.Point(3, 3);
            this.thumbNailSource.Margin = new System.Windows.Forms.Padding(0);
            this.thumbNailSource.Name = "thumbNailSource";
            this.thumbNailSource.Size = new System.Drawing.Size(220, 327);
            this.thumbNailSource.TabIndex = 14;
            this.thumbNailSource.SelectedImageChangedEvent += new System.EventHandler(this.SelectedImageChanged);
                        
            // 
            // tpFunctions
            // 
            this.tpFunctions.Controls.Add(this.thumbNailButtons);
            this.tpFunctions.Location = new System.Drawing.Point(4, 22);
            this.tpFunctions.Name = "tpFunctions";
            this.tpFunctions.Padding = new System.Windows.Forms.Padding(3);
            this.tpFunctions.Size = new System.Drawing.Size(226, 333);
            this.tpFunctions.TabIndex = 2;
            this.tpFunctions.Text = "Functions";
            this.tpFunctions.UseVisualStyleBackColor = true;                         
            // 
            // thumbNailButtons
            // 
            this.thumbNailButtons.AutoScroll = true;
            this.thumbNailButtons.BackColor = System.Drawing.SystemColors.Control;
            this.thumbNailButtons.DirectoryName = "";
            this.thumbNailButtons.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thumbNailButtons.ImageType = FenvoDor.ImageType.Button;
            this.thumbNailButtons.Location = new System.Drawing.Point(3, 3);
            this.thumbNailButtons.Margin = new System.Windows.Forms.Padding(0);
            this.thumbNailButtons.Name = "thumbNailButtons";
            this.thumbNailButtons.Size = new System.Drawing.Size(220, 327);
            this.thumbNailButtons.TabIndex = 14;
            this.thumbNailButtons.SelectedImageChangedEvent += new System.EventHandler(this.SelectedImageChanged);
                        
            // 
            // tpImages
            // 
            this.tpImages.Controls.Add(this.thumbNailImages);
            this.tpImages.Location = new System.Drawing.Point(4, 22);
            this.tpImages.Name = "tpImages";
            this.tpImages.Padding = new System.Windows.Forms.Padding(3);
            this.tpImages.Size = new System.Drawing.Size(226, 333);
            this.tpImages.TabIndex = 3;
            this.tpImages.Text = "Images";
            this.tpImages.UseVisualStyleBackColor = true;                         
            // 
            // thumbNailImages
            // 
            this.thumbNailImages.AutoScroll = true;
            this.thumbNailImages.BackColor = System.Drawing.SystemColors.Control;
            this.thumbNailImages.DirectoryName = "";
            this.thumbNailImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.thumbNailImages.ImageType = FenvoDor.ImageType.Image;
            this.thumbNailImages.Location = new System.Drawing.Point(3, 3);
            this.thumbNailImages.Margin = new System.Windows.Forms.Padding(0);
            this.thumbNailImages.Name = "thumbNailImages";
            this.thumbNailImages.Size = new System.Drawing.Size(220, 327);
            this.thumbNailImages.TabIndex = 11;
            this.thumbNailImages.SelectedImageChangedEvent += new System.EventHandler(this.SelectedImageChanged);
                        
            // 
            // propertyGrid
            // 
            this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propertyGrid.LineColor = System.Drawing.SystemColors.ActiveBorder;
            this.propertyGrid.Location = new System.Drawing.Point(0, 0);
            this.propertyGrid.Name = "propertyGrid";
            this.propertyGrid.Size = new System.Drawing.Size(234, 181);
            this.propertyGrid.TabIndex = 16;
            this.propertyGrid.ToolbarVisible = false;
            // 
            // FrmGraphics
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(245, 368);
            this.ControlBox = false;
            this.Controls.Add(this.splitContainer);
            this.Controls.Add(this.cmbStyles);
            this.Controls.Add(this.lblStyles);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmGraphics";
            this.ShowInTaskbar = false;
            this.Text = "Graphics Palette";
            this.Load += new System.EventHandler(this.FrmGraphics_Load);
            this.splitContainer.Panel1.ResumeLayout(false);
            this.splitContainer.Panel2.ResumeLayout(false);
            this.splitContainer.ResumeLayout(false);
            this.tabGraphics.ResumeLayout(false);
            this.tpBackgrounds.ResumeLayout(false);
            this.tpSources.ResumeLayout(false);
            this.tpFunctions.ResumeLayout(false);
            this.tpImages.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion        
    }
}
