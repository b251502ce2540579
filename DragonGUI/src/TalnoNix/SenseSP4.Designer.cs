namespace TalnoNix
{
    partial class SenseSP4
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (m_senseObject != null)
                {
                    m_senseObject = null;
                }
                if (m_powerObject != null)
                {
                    m_powerObject = null;
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbSense = new System.Windows.Forms.GroupBox();
            this.optPowerMgt = new System.Windows.Forms.RadioButton();
            this.optTriggerOff = new System.Windows.Forms.RadioButton();
            this.optTriggerOn = new System.Windows.Forms.RadioButton();
            this.lblTriggers = new System.Windows.Forms.Label();
            this.gbSense.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSense
            // 
            this.gbSense.Controls.Add(this.optPowerMgt);
            this.gbSense.Controls.Add(this.optTriggerOff);
            this.gbSense.Controls.Add(this.optTriggerOn);
            this.gbSense.Controls.Add(this.lblTriggers);
            this.gbSense.Location = new System.Drawing.Point(0, 0);
            this.gbSense.Name = "gbSense";
            this.gbSense.Size = new System.Drawing.Size(280, 179);
            this.gbSense.TabIndex = 0;
            this.gbSense.TabStop = false;
            this.gbSense.Text = "Sense Setup";
            // 
            // optPowerMgt
            // 
            this.optPowerMgt.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.optPowerMgt.Appearance = System.Windows.Forms.Appearance.Button;
            this.optPowerMgt.Location = new System.Drawing.Point(80, 110);
            this.optPowerMgt.Name = "optPowerMgt";
            this.optPowerMgt.Size = new System.Drawing.Size(120, 40);
            this.optPowerMgt.TabIndex = 3;
            this.optPowerMgt.Text = "Intelligent Power Management";
            this.optPowerMgt.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.optPowerMgt.CheckedChanged += new System.EventHandler(this.optSenses_CheckedChanged);
            // 
            // optTriggerOff
            // 
            this.optTriggerOff.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.optTriggerOff.Appearance = System.Windows.Forms.Appearance.Button;
            this.optTriggerOff.Location = new System.Drawing.Point(152, 58);
            this.optTriggerOff.Name = "optTriggerOff";
            this.optTriggerOff.Size = new System.Drawing.Size(104, 32);
            this.optTriggerOff.TabIndex = 2;
            this.optTriggerOff.Text = "Trigger Off";
            this.optTriggerOff.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.optTriggerOff.CheckedChanged += new System.EventHandler(this.optSenses_CheckedChanged);
            // 
            // optTriggerOn
            // 
            this.optTriggerOn.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.optTriggerOn.Appearance = System.Windows.Forms.Appearance.Button;
            this.optTriggerOn.Location = new System.Drawing.Point(24, 58);
            this.optTriggerOn.Name = "optTriggerOn";
            this.optTriggerOn.Size = new System.Drawing.Size(104, 32);
            this.optTriggerOn.TabIndex = 1;
            this.optTriggerOn.Text = "Trigger On";
            this.optTriggerOn.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.optTriggerOn.CheckedChanged += new System.EventHandler(this.optSenses_CheckedChanged);
            // 
            // lblTriggers
            // 
            this.lblTriggers.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.lblTriggers.Location = new System.Drawing.Point(48, 28);
            this.lblTriggers.Name = "lblTriggers";
            this.lblTriggers.Size = new System.Drawing.Size(192, 16);
            this.lblTriggers.TabIndex = 0;
            this.lblTriggers.Text = "Trigger Macros";
            this.lblTriggers.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SenseSP4
            // 
            this.Controls.Add(this.gbSense);
            this.Name = "SenseSP4";
            this.Size = new System.Drawing.Size(283, 181);
            this.gbSense.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox gbSense;
        private System.Windows.Forms.RadioButton optTriggerOn;
        private System.Windows.Forms.RadioButton optTriggerOff;
        private System.Windows.Forms.Label lblTriggers;
        private System.Windows.Forms.RadioButton optPowerMgt;


    }
}
