namespace DragonGUI.BCI {
    partial class BCI {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BCI));
            tabStrip = new DevComponents.DotNetBar.TabStrip();
            splitContainer1 = new System.Windows.Forms.SplitContainer();
            tvBCI = new System.Windows.Forms.TreeView();
            ctxMnuBCI = new System.Windows.Forms.ContextMenuStrip(components);
            mnuItemCopyBCI = new System.Windows.Forms.ToolStripMenuItem();
            mnuItemPasteBCI = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            mnuItemAddBrand = new System.Windows.Forms.ToolStripMenuItem();
            mnuItemRenameBrand = new System.Windows.Forms.ToolStripMenuItem();
            mnuItemDeleteBrand = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            mnuItemAddComponent = new System.Windows.Forms.ToolStripMenuItem();
            mnuItemRenameComponent = new System.Windows.Forms.ToolStripMenuItem();
            mnuItemDeleteComponent = new System.Windows.Forms.ToolStripMenuItem();
            splitContainer2 = new System.Windows.Forms.SplitContainer();
            lvCommands = new System.Windows.Forms.ListView();
            ctxMnuCommands = new System.Windows.Forms.ContextMenuStrip(components);
            mnuItemCopyCmds = new System.Windows.Forms.ToolStripMenuItem();
            mnuItemPasteCmds = new System.Windows.Forms.ToolStripMenuItem();
            toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            mnuItemAddCommand = new System.Windows.Forms.ToolStripMenuItem();
            mnuItemRenameCommand = new System.Windows.Forms.ToolStripMenuItem();
            mnuItemDeleteCommand = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            mnuItemRecord = new System.Windows.Forms.ToolStripMenuItem();
            mnuItemTest = new System.Windows.Forms.ToolStripMenuItem();
            ilBci = new System.Windows.Forms.ImageList(components);
            txtCommand = new System.Windows.Forms.TextBox();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            ctxMnuBCI.SuspendLayout();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            ctxMnuCommands.SuspendLayout();
            SuspendLayout();
            // 
            // tabStrip
            // 
            tabStrip.AutoSelectAttachedControl = true;
            tabStrip.CanReorderTabs = true;
            tabStrip.CloseButtonVisible = true;
            tabStrip.Dock = System.Windows.Forms.DockStyle.Right;
            tabStrip.Location = new System.Drawing.Point(454, 0);
            tabStrip.Name = "tabStrip";
            tabStrip.SelectedTab = null;
            tabStrip.SelectedTabFont = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            tabStrip.Size = new System.Drawing.Size(33, 332);
            tabStrip.Style = DevComponents.DotNetBar.eTabStripStyle.Office2007Document;
            tabStrip.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Right;
            tabStrip.TabIndex = 0;
            tabStrip.TabLayoutType = DevComponents.DotNetBar.eTabLayoutType.SingleLinePhysical;
            tabStrip.Text = "tsCommands";
            tabStrip.ThemeAware = true;
            tabStrip.TabItemClose += new DevComponents.DotNetBar.TabStrip.UserActionEventHandler(tabStrip_TabItemClose);
            tabStrip.SelectedTabChanged += new DevComponents.DotNetBar.TabStrip.SelectedTabChangedEventHandler(tabStrip_SelectedTabChanged);
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer1.Location = new System.Drawing.Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            splitContainer1.Panel1.Controls.Add(tvBCI);
            // 
            // splitContainer1.Panel2
            // 
            splitContainer1.Panel2.Controls.Add(splitContainer2);
            splitContainer1.Size = new System.Drawing.Size(454, 332);
            splitContainer1.SplitterDistance = 168;
            splitContainer1.TabIndex = 1;
            // 
            // tvBCI
            // 
            tvBCI.ContextMenuStrip = ctxMnuBCI;
            tvBCI.Dock = System.Windows.Forms.DockStyle.Fill;
            tvBCI.Location = new System.Drawing.Point(0, 0);
            tvBCI.Name = "tvBCI";
            tvBCI.Size = new System.Drawing.Size(168, 332);
            tvBCI.TabIndex = 0;
            tvBCI.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(tvBCI_AfterLabelEdit);
            tvBCI.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(tvBCI_BeforeExpand);
            tvBCI.MouseUp += new System.Windows.Forms.MouseEventHandler(tvBCI_MouseUp);
            tvBCI.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(tvBCI_AfterSelect);
            tvBCI.MouseMove += new System.Windows.Forms.MouseEventHandler(tvBCI_MouseMove);
            tvBCI.MouseDown += new System.Windows.Forms.MouseEventHandler(tvBCI_MouseDown);
            tvBCI.KeyUp += new System.Windows.Forms.KeyEventHandler(tvBCI_KeyUp);
            tvBCI.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(tvBCI_BeforeLabelEdit);
            // 
            // ctxMnuBCI
            // 
            ctxMnuBCI.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuItemCopyBCI, mnuItemPasteBCI, toolStripMenuItem3, mnuItemAddBrand, mnuItemRenameBrand, mnuItemDeleteBrand, toolStripMenuItem2, mnuItemAddComponent, mnuItemRenameComponent, mnuItemDeleteComponent });
            ctxMnuBCI.Name = "ctxMnuBCI";
            ctxMnuBCI.Size = new System.Drawing.Size(183, 214);
            // 
            // mnuItemCopyBCI
            // 
            mnuItemCopyBCI.Image = DragonGUI.Properties.Resources.copy16;
            mnuItemCopyBCI.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            mnuItemCopyBCI.Name = "mnuItemCopyBCI";
            mnuItemCopyBCI.Size = new System.Drawing.Size(182, 22);
            mnuItemCopyBCI.Text = "Copy";
            mnuItemCopyBCI.Click += new System.EventHandler(mnuItemCopyBCI_Click);
            // 
            // mnuItemPasteBCI
            // 
            mnuItemPasteBCI.Image = DragonGUI.Properties.Resources.paste16;
            mnuItemPasteBCI.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            mnuItemPasteBCI.Name = "mnuItemPasteBCI";
            mnuItemPasteBCI.Size = new System.Drawing.Size(182, 22);
            mnuItemPasteBCI.Text = "Paste";
            mnuItemPasteBCI.Click += new System.EventHandler(mnuItemPasteBCI_Click);
            // 
            // toolStripMenuItem3
            // 
            toolStripMenuItem3.Name = "toolStripMenuItem3";
            toolStripMenuItem3.Size = new System.Drawing.Size(179, 6);
            // 
            // mnuItemAddBrand
            // 
            mnuItemAddBrand.Name = "mnuItemAddBrand";
            mnuItemAddBrand.Size = new System.Drawing.Size(182, 22);
            mnuItemAddBrand.Text = "Add Brand";
            mnuItemAddBrand.Click += new System.EventHandler(ModifyBciTree_Click);
            // 
            // mnuItemRenameBrand
            // 
            mnuItemRenameBrand.Name = "mnuItemRenameBrand";
            mnuItemRenameBrand.Size = new System.Drawing.Size(182, 22);
            mnuItemRenameBrand.Text = "Rename Brand";
            mnuItemRenameBrand.Click += new System.EventHandler(ModifyBciTree_Click);
            // 
            // mnuItemDeleteBrand
            // 
            mnuItemDeleteBrand.Image = DragonGUI.Properties.Resources.delete16;
            mnuItemDeleteBrand.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            mnuItemDeleteBrand.Name = "mnuItemDeleteBrand";
            mnuItemDeleteBrand.Size = new System.Drawing.Size(182, 22);
            mnuItemDeleteBrand.Text = "Delete Brand";
            mnuItemDeleteBrand.Click += new System.EventHandler(ModifyBciTree_Click);
            // 
            // toolStripMenuItem2
            // 
            toolStripMenuItem2.Name = "toolStripMenuItem2";
            toolStripMenuItem2.Size = new System.Drawing.Size(179, 6);
            // 
            // mnuItemAddComponent
            // 
            mnuItemAddComponent.Name = "mnuItemAddComponent";
            mnuItemAddComponent.Size = new System.Drawing.Size(182, 22);
            mnuItemAddComponent.Text = "Add Component";
            mnuItemAddComponent.Click += new System.EventHandler(ModifyBciTree_Click);
            // 
            // mnuItemRenameComponent
            // 
            mnuItemRenameComponent.Name = "mnuItemRenameComponent";
            mnuItemRenameComponent.Size = new System.Drawing.Size(182, 22);
            mnuItemRenameComponent.Text = "Rename Component";
            mnuItemRenameComponent.Click += new System.EventHandler(ModifyBciTree_Click);
            // 
            // mnuItemDeleteComponent
            // 
            mnuItemDeleteComponent.Image = DragonGUI.Properties.Resources.delete16;
            mnuItemDeleteComponent.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            mnuItemDeleteComponent.Name = "mnuItemDeleteComponent";
            mnuItemDeleteComponent.Size = new System.Drawing.Size(182, 22);
            mnuItemDeleteComponent.Text = "Delete Component";
            mnuItemDeleteComponent.Click += new System.EventHandler(ModifyBciTree_Click);
            // 
            // splitContainer2
            // 
            splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            splitContainer2.Location = new System.Drawing.Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            splitContainer2.Panel1.Controls.Add(lvCommands);
            // 
            // splitContainer2.Panel2
            // 
            splitContainer2.Panel2.Controls.Add(txtCommand);
            splitContainer2.Size = new System.Drawing.Size(282, 332);
            splitContainer2.SplitterDistance = 263;
            splitContainer2.TabIndex = 1;
            // 
            // lvCommands
            // 
            lvCommands.ContextMenuStrip = ctxMnuCommands;
            lvCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            lvCommands.Location = new System.Drawing.Point(0, 0);
            lvCommands.Name = "lvCommands";
            lvCommands.Size = new System.Drawing.Size(282, 263);
            lvCommands.SmallImageList = ilBci;
            lvCommands.TabIndex = 0;
            lvCommands.UseCompatibleStateImageBehavior = false;
            lvCommands.View = System.Windows.Forms.View.List;
            lvCommands.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(lvCommands_AfterLabelEdit);
            lvCommands.MouseUp += new System.Windows.Forms.MouseEventHandler(lvCommands_MouseUp);
            lvCommands.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(lvCommands_ItemSelectionChanged);
            lvCommands.KeyUp += new System.Windows.Forms.KeyEventHandler(lvCommands_KeyUp);
            lvCommands.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(lvCommands_BeforeLabelEdit);
            // 
            // ctxMnuCommands
            // 
            ctxMnuCommands.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { mnuItemCopyCmds, mnuItemPasteCmds, toolStripMenuItem1, mnuItemAddCommand, mnuItemRenameCommand, mnuItemDeleteCommand, toolStripSeparator1, mnuItemRecord, mnuItemTest });
            ctxMnuCommands.Name = "ctxMnuCommands";
            ctxMnuCommands.Size = new System.Drawing.Size(175, 170);
            // 
            // mnuItemCopyCmds
            // 
            mnuItemCopyCmds.Image = DragonGUI.Properties.Resources.copy16;
            mnuItemCopyCmds.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            mnuItemCopyCmds.Name = "mnuItemCopyCmds";
            mnuItemCopyCmds.Size = new System.Drawing.Size(174, 22);
            mnuItemCopyCmds.Text = "Copy";
            mnuItemCopyCmds.Click += new System.EventHandler(mnuItemCopy_Click);
            // 
            // mnuItemPasteCmds
            // 
            mnuItemPasteCmds.Image = DragonGUI.Properties.Resources.paste16;
            mnuItemPasteCmds.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            mnuItemPasteCmds.Name = "mnuItemPasteCmds";
            mnuItemPasteCmds.Size = new System.Drawing.Size(174, 22);
            mnuItemPasteCmds.Text = "Paste";
            mnuItemPasteCmds.Click += new System.EventHandler(mnuItemPaste_Click);
            // 
            // toolStripMenuItem1
            // 
            toolStripMenuItem1.Name = "toolStripMenuItem1";
            toolStripMenuItem1.Size = new System.Drawing.Size(171, 6);
            // 
            // mnuItemAddCommand
            // 
            mnuItemAddCommand.Name = "mnuItemAddCommand";
            mnuItemAddCommand.Size = new System.Drawing.Size(174, 22);
            mnuItemAddCommand.Text = "Add Command";
            mnuItemAddCommand.Click += new System.EventHandler(ModifyCommand_Click);
            // 
            // mnuItemRenameCommand
            // 
            mnuItemRenameCommand.Name = "mnuItemRenameCommand";
            mnuItemRenameCommand.Size = new System.Drawing.Size(174, 22);
            mnuItemRenameCommand.Text = "Rename Command";
            mnuItemRenameCommand.Click += new System.EventHandler(ModifyCommand_Click);
            // 
            // mnuItemDeleteCommand
            // 
            mnuItemDeleteCommand.Image = DragonGUI.Properties.Resources.delete16;
            mnuItemDeleteCommand.ImageTransparentColor = System.Drawing.Color.Fuchsia;
            mnuItemDeleteCommand.Name = "mnuItemDeleteCommand";
            mnuItemDeleteCommand.Size = new System.Drawing.Size(174, 22);
            mnuItemDeleteCommand.Text = "Delete Command";
            mnuItemDeleteCommand.Click += new System.EventHandler(ModifyCommand_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(171, 6);
            // 
            // mnuItemRecord
            // 
            mnuItemRecord.Image = DragonGUI.Properties.Resources.record_blue16b;
            mnuItemRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            mnuItemRecord.Name = "mnuItemRecord";
            mnuItemRecord.Size = new System.Drawing.Size(174, 22);
            mnuItemRecord.Text = "Record Command";
            mnuItemRecord.Click += new System.EventHandler(ModifyCommand_Click);
            // 
            // mnuItemTest
            // 
            mnuItemTest.Name = "mnuItemTest";
            mnuItemTest.Size = new System.Drawing.Size(174, 22);
            mnuItemTest.Text = "Test Command";
            mnuItemTest.Click += new System.EventHandler(ModifyCommand_Click);
            // 
            // ilBci
            // 
            ilBci.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("ilBci.ImageStream");
            ilBci.TransparentColor = System.Drawing.Color.Magenta;
            ilBci.Images.SetKeyName(0, "");
            ilBci.Images.SetKeyName(1, "");
            ilBci.Images.SetKeyName(2, "");
            ilBci.Images.SetKeyName(3, "");
            ilBci.Images.SetKeyName(4, "");
            ilBci.Images.SetKeyName(5, "");
            // 
            // txtCommand
            // 
            txtCommand.Dock = System.Windows.Forms.DockStyle.Fill;
            txtCommand.Location = new System.Drawing.Point(0, 0);
            txtCommand.Multiline = true;
            txtCommand.Name = "txtCommand";
            txtCommand.ReadOnly = true;
            txtCommand.Size = new System.Drawing.Size(282, 65);
            txtCommand.TabIndex = 0;
            // 
            // BCI
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Controls.Add(tabStrip);
            Name = "BCI";
            Size = new System.Drawing.Size(487, 332);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            ctxMnuBCI.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            splitContainer2.Panel2.PerformLayout();
            splitContainer2.ResumeLayout(false);
            ctxMnuCommands.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion

        private DevComponents.DotNetBar.TabStrip tabStrip;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TreeView tvBCI;
        private System.Windows.Forms.ListView lvCommands;
        private System.Windows.Forms.ContextMenuStrip ctxMnuBCI;
        private System.Windows.Forms.ToolStripMenuItem mnuItemAddBrand;
        private System.Windows.Forms.ToolStripMenuItem mnuItemRenameBrand;
        private System.Windows.Forms.ToolStripMenuItem mnuItemDeleteBrand;
        private System.Windows.Forms.ToolStripMenuItem mnuItemAddComponent;
        private System.Windows.Forms.ToolStripMenuItem mnuItemRenameComponent;
        private System.Windows.Forms.ToolStripMenuItem mnuItemDeleteComponent;
        private System.Windows.Forms.ContextMenuStrip ctxMnuCommands;
        private System.Windows.Forms.ToolStripMenuItem mnuItemAddCommand;
        private System.Windows.Forms.ToolStripMenuItem mnuItemRenameCommand;
        private System.Windows.Forms.ToolStripMenuItem mnuItemDeleteCommand;
        private System.Windows.Forms.ToolStripMenuItem mnuItemRecord;
        private System.Windows.Forms.ToolStripMenuItem mnuItemTest;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TextBox txtCommand;
        private System.Windows.Forms.ImageList ilBci;
        private System.Windows.Forms.ToolStripMenuItem mnuItemCopyCmds;
        private System.Windows.Forms.ToolStripMenuItem mnuItemPasteCmds;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem mnuItemCopyBCI;
        private System.Windows.Forms.ToolStripMenuItem mnuItemPasteBCI;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
    }
}
