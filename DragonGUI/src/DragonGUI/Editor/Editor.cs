/*
 * Sizes an SP4-based editor's canvas to the current background image and passes new background
 * bitmaps to the engine's universal page; the designer setup hides three tabs and positions the
 * sense panel and canvas.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using telvato;
using TalnoNix;

namespace DragonGUI.Editor {
    public class Editor : SP4 {

        #region construction

        private System.ComponentModel.IContainer components;
        public Editor() {
            this.InitializeComponent();
        }

        #endregion

        #region Event Overloads

        protected override void m_txnEngine_OnSetCanvasRect(object sender, CanvasRectArgs args) {
            // Fallback used when there is no engine or background image; a 640x480 background
            // instead gives a 640x480 canvas and work rect.
            Size canvasSize = new Size(480, 400);
            if (TxnEngine != null && CurrentBackgroundImage != null) {
                canvasSize = CurrentBackgroundImage.Size;
            }
            Canvas.Size = canvasSize;
            Canvas.OriginalSize = canvasSize;
            Canvas.WorkRect = new Rectangle(new Point(0, 0), canvasSize);
            SetClientSize();
            CenterControl(Canvas);
            // Anchoring all four edges after centering makes the canvas stretch with the form from
            // its centered position.
            Canvas.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        }

        #endregion

        #region Background management

        protected override void UpdateBackground(Bitmap bg) {
            // Does nothing if the engine, its page or the bitmap is null.
            if (TxnEngineSP4 != null && TxnEngineSP4.UniversalPage != null && bg != null) {
                TxnEngineSP4.UniversalPage.SetBackground(bg, bg.Size);
                TxnEngineSP4.RaiseBackgroundDisplayEvent();
                TxnEngineSP4.CalculateMemory();
            }
        }

        #endregion

        #region IDisposable Members
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // tabRc68
            // 
            this.tabRc68.Visible = false;
            // 
            // tabRs232
            // 
            this.tabRs232.Visible = false;
            // 
            // tabSense
            // 
            this.tabSense.Visible = false;
            // 
            // xtSenseSP4
            // 
            this.xtSenseSP4.Location = new System.Drawing.Point(40, 77);
            // 
            // tabCtrl
            // 
            this.tabCtrl.SelectedTab = this.tabSense;
            // 
            // m_canvas
            // 
            this.m_canvas.Location = new System.Drawing.Point(112, 125);
            // 
            // Editor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Editor";
            this.Controls.SetChildIndex(this.tabCtrl, 0);
            this.Controls.SetChildIndex(this.xtRs232Commands, 0);
            this.Controls.SetChildIndex(this.xtSenseSP4, 0);
            this.Controls.SetChildIndex(this.m_canvas, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
