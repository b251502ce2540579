/*
 * Extends the inherited debounce panel with four more label and track bar pairs for senses 5 to 8,
 * laid out in two rows of two. Each new slider runs from 1 to 5, starts at 3 and moves by 2 per
 * page step. The panel is enlarged to 212 by 352 to hold them.
 */
namespace GarneTro
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using ZenroRa;
    using BaseUnit;
    
    /// <summary>
    /// Summary description for XTDebounceSettingsMrc88.
    /// </summary>
    public class XTDebounceSettingsMrc88 : ZenroRa.XTDebounceSettings
    {
        /// <summary>
        /// Protected, so subclasses can read or reposition the sliders and labels for senses 5 to
        /// 8.
        /// </summary>
        protected System.Windows.Forms.Label lblDebounce_8;
        protected System.Windows.Forms.TrackBar trkDebounce_8;
        protected System.Windows.Forms.Label lblDebounce_7;
        protected System.Windows.Forms.TrackBar trkDebounce_7;
        protected System.Windows.Forms.Label lblDebounce_6;
        protected System.Windows.Forms.TrackBar trkDebounce_6;
        protected System.Windows.Forms.Label lblDebounce_5;
        protected System.Windows.Forms.TrackBar trkDebounce_5;
        private System.ComponentModel.IContainer components;

        public XTDebounceSettingsMrc88()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // This runs whether or not disposing is set, so the base control still disposes its
            // own children.
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblDebounce_8 = new System.Windows.Forms.Label();
            this.trkDebounce_8 = new System.Windows.Forms.TrackBar();
            this.lblDebounce_7 = new System.Windows.Forms.Label();
            this.trkDebounce_7 = new System.Windows.Forms.TrackBar();
            this.lblDebounce_6 = new System.Windows.Forms.Label();
            this.trkDebounce_6 = new System.Windows.Forms.TrackBar();
            this.lblDebounce_5 = new System.Windows.Forms.Label();
            this.trkDebounce_5 = new System.Windows.Forms.TrackBar();
            this.pnlDebouncesettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_5)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlDebouncesettings
            // 
            this.pnlDebouncesettings.BackColor = System.Drawing.SystemColors.Control;
            this.pnlDebouncesettings.Controls.Add(this.lblDebounce_6);
            this.pnlDebouncesettings.Controls.Add(this.trkDebounce_6);
            this.pnlDebouncesettings.Controls.Add(this.lblDebounce_5);
            this.pnlDebouncesettings.Controls.Add(this.trkDebounce_5);
            this.pnlDebouncesettings.Controls.Add(this.lblDebounce_8);
            this.pnlDebouncesettings.Controls.Add(this.trkDebounce_8);
            this.pnlDebouncesettings.Controls.Add(this.lblDebounce_7);
            this.pnlDebouncesettings.Controls.Add(this.trkDebounce_7);
            this.pnlDebouncesettings.Location = new System.Drawing.Point(5, 5);
            this.pnlDebouncesettings.Size = new System.Drawing.Size(212, 352);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.trkDebounce_1, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.lblDebounce_1, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.trkDebounce_2, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.lblDebounce_2, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.trkDebounce_3, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.lblDebounce_3, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.trkDebounce_4, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.lblDebounce_4, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.trkDebounce_7, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.lblDebounce_7, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.trkDebounce_8, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.lblDebounce_8, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.trkDebounce_5, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.lblDebounce_5, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.trkDebounce_6, 0);
            this.pnlDebouncesettings.Controls.SetChildIndex(this.lblDebounce_6, 0);
            // 
            // lblDebounce_8
            // 
            this.lblDebounce_8.AutoSize = true;
            this.lblDebounce_8.Location = new System.Drawing.Point(136, 272);
            this.lblDebounce_8.Name = "lblDebounce_8";
            this.lblDebounce_8.Size = new System.Drawing.Size(46, 13);
            this.lblDebounce_8.TabIndex = 16;
            this.lblDebounce_8.Text = "Sense 8";
            this.lblDebounce_8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trkDebounce_8
            // 
            this.trkDebounce_8.LargeChange = 2;
            this.trkDebounce_8.Location = new System.Drawing.Point(109, 296);
            this.trkDebounce_8.Maximum = 5;
            this.trkDebounce_8.Minimum = 1;
            this.trkDebounce_8.Name = "trkDebounce_8";
            this.trkDebounce_8.Size = new System.Drawing.Size(100, 45);
            this.trkDebounce_8.TabIndex = 15;
            this.trkDebounce_8.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkDebounce_8.Value = 3;
            // 
            // lblDebounce_7
            // 
            this.lblDebounce_7.AutoSize = true;
            this.lblDebounce_7.Location = new System.Drawing.Point(30, 272);
            this.lblDebounce_7.Name = "lblDebounce_7";
            this.lblDebounce_7.Size = new System.Drawing.Size(46, 13);
            this.lblDebounce_7.TabIndex = 14;
            this.lblDebounce_7.Text = "Sense 7";
            this.lblDebounce_7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trkDebounce_7
            // 
            this.trkDebounce_7.LargeChange = 2;
            this.trkDebounce_7.Location = new System.Drawing.Point(3, 296);
            this.trkDebounce_7.Maximum = 5;
            this.trkDebounce_7.Minimum = 1;
            this.trkDebounce_7.Name = "trkDebounce_7";
            this.trkDebounce_7.Size = new System.Drawing.Size(100, 45);
            this.trkDebounce_7.TabIndex = 13;
            this.trkDebounce_7.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkDebounce_7.Value = 3;
            // 
            // lblDebounce_6
            // 
            this.lblDebounce_6.AutoSize = true;
            this.lblDebounce_6.Location = new System.Drawing.Point(136, 176);
            this.lblDebounce_6.Name = "lblDebounce_6";
            this.lblDebounce_6.Size = new System.Drawing.Size(46, 13);
            this.lblDebounce_6.TabIndex = 20;
            this.lblDebounce_6.Text = "Sense 6";
            this.lblDebounce_6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trkDebounce_6
            // 
            this.trkDebounce_6.LargeChange = 2;
            this.trkDebounce_6.Location = new System.Drawing.Point(109, 208);
            this.trkDebounce_6.Maximum = 5;
            this.trkDebounce_6.Minimum = 1;
            this.trkDebounce_6.Name = "trkDebounce_6";
            this.trkDebounce_6.Size = new System.Drawing.Size(100, 45);
            this.trkDebounce_6.TabIndex = 19;
            this.trkDebounce_6.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkDebounce_6.Value = 3;
            // 
            // lblDebounce_5
            // 
            this.lblDebounce_5.AutoSize = true;
            this.lblDebounce_5.Location = new System.Drawing.Point(30, 176);
            this.lblDebounce_5.Name = "lblDebounce_5";
            this.lblDebounce_5.Size = new System.Drawing.Size(46, 13);
            this.lblDebounce_5.TabIndex = 18;
            this.lblDebounce_5.Text = "Sense 5";
            this.lblDebounce_5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // trkDebounce_5
            // 
            this.trkDebounce_5.LargeChange = 2;
            this.trkDebounce_5.Location = new System.Drawing.Point(3, 208);
            this.trkDebounce_5.Maximum = 5;
            this.trkDebounce_5.Minimum = 1;
            this.trkDebounce_5.Name = "trkDebounce_5";
            this.trkDebounce_5.Size = new System.Drawing.Size(100, 45);
            this.trkDebounce_5.TabIndex = 17;
            this.trkDebounce_5.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trkDebounce_5.Value = 3;
            // 
            // XTDebounceSettingsMrc88
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "XTDebounceSettingsMrc88";
            this.Size = new System.Drawing.Size(222, 363);
            this.pnlDebouncesettings.ResumeLayout(false);
            this.pnlDebouncesettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trkDebounce_5)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
