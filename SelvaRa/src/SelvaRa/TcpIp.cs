/*
 * Shows a group box titled IP Address with four small centered text boxes, one per octet,
 * prefilled left to right with 192, 168, 8 and 200; only the first box limits input to three
 * characters.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaRa
{
    public class TcpIp : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.GroupBox gbIpAddress;
        private System.Windows.Forms.TextBox tb4;
        private System.Windows.Forms.TextBox tb3;
        private System.Windows.Forms.TextBox tb2;
        private System.Windows.Forms.TextBox tb1;
        private System.ComponentModel.Container components = null;

        public TcpIp()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.gbIpAddress = new System.Windows.Forms.GroupBox();
            this.tb4 = new System.Windows.Forms.TextBox();
            this.tb3 = new System.Windows.Forms.TextBox();
            this.tb2 = new System.Windows.Forms.TextBox();
            this.tb1 = new System.Windows.Forms.TextBox();
            this.gbIpAddress.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbIpAddress
            // 
            this.gbIpAddress.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gbIpAddress.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                      this.tb4,
                                                                                      this.tb3,
                                                                                      this.tb2,
                                                                                      this.tb1});
            this.gbIpAddress.Location = new System.Drawing.Point(7, 7);
            this.gbIpAddress.Name = "gbIpAddress";
            this.gbIpAddress.Size = new System.Drawing.Size(152, 50);
            this.gbIpAddress.TabIndex = 4;
            this.gbIpAddress.TabStop = false;
            this.gbIpAddress.Text = "IP Address";
            // 
            // tb4
            // 
            this.tb4.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tb4.Location = new System.Drawing.Point(116, 17);
            this.tb4.Name = "tb4";
            this.tb4.Size = new System.Drawing.Size(25, 20);
            this.tb4.TabIndex = 7;
            this.tb4.Text = "200";
            this.tb4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tb3
            // 
            this.tb3.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tb3.Location = new System.Drawing.Point(81, 17);
            this.tb3.Name = "tb3";
            this.tb3.Size = new System.Drawing.Size(25, 20);
            this.tb3.TabIndex = 6;
            this.tb3.Text = "8";
            this.tb3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tb2
            // 
            this.tb2.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tb2.Location = new System.Drawing.Point(46, 17);
            this.tb2.Name = "tb2";
            this.tb2.Size = new System.Drawing.Size(25, 20);
            this.tb2.TabIndex = 5;
            this.tb2.Text = "168";
            this.tb2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tb1
            // 
            this.tb1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.tb1.Location = new System.Drawing.Point(11, 17);
            this.tb1.MaxLength = 3;
            this.tb1.Name = "tb1";
            this.tb1.Size = new System.Drawing.Size(25, 20);
            this.tb1.TabIndex = 4;
            this.tb1.Text = "192";
            this.tb1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TcpIp
            // 
            this.Controls.Add(this.gbIpAddress);
            this.Name = "TcpIp";
            this.Size = new System.Drawing.Size(167, 64);
            this.gbIpAddress.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
