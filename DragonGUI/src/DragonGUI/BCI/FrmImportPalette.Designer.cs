namespace DragonGUI.BCI
{
    partial class FrmImportPalette
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (m_bci != null)
                {
                    m_bci.ImportBCIProgressEvent -= new telvato.CDEBCI.__Delegate_ImportBCIProgressEvent(m_bci_ImportBCIProgressEvent);
                    m_bci.ImportedComponentEvent -= new telvato.CDEBCI.__Delegate_ImportedComponentEvent(m_bci_ImportedComponentEvent);
                    m_bci.ImportBCIFinishEvent -= new telvato.CDEBCI.__Delegate_ImportBCIFinishEvent(m_bci_ImportBCIFinishEvent);
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmImportPalette));
            this.lblMessage = new System.Windows.Forms.Label();
            this.pbImport = new System.Windows.Forms.ProgressBar();
            this.btnOK = new System.Windows.Forms.Button();
            this.tvImportedItems = new System.Windows.Forms.TreeView();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new System.Drawing.Point(12, 21);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(50, 13);
            this.lblMessage.TabIndex = 0;
            this.lblMessage.Text = "Message";
            this.lblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbImport
            // 
            this.pbImport.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pbImport.Location = new System.Drawing.Point(12, 46);
            this.pbImport.Name = "pbImport";
            this.pbImport.Size = new System.Drawing.Size(375, 23);
            this.pbImport.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnOK.Location = new System.Drawing.Point(162, 251);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // tvImportedItems
            // 
            this.tvImportedItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tvImportedItems.Location = new System.Drawing.Point(12, 81);
            this.tvImportedItems.Name = "tvImportedItems";
            this.tvImportedItems.Size = new System.Drawing.Size(374, 158);
            this.tvImportedItems.TabIndex = 4;
            // 
            // FrmImportPalette
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(399, 286);
            this.Controls.Add(this.tvImportedItems);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.pbImport);
            this.Controls.Add(this.lblMessage);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmImportPalette";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Palette";
            this.Load += new System.EventHandler(this.FrmImportPalette_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lblMessage;
        private System.Windows.Forms.ProgressBar pbImport;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.TreeView tvImportedItems;
    }
}
