namespace WelraVo {
    partial class XTXIS100OptionsMrc88m {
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
        private void InitializeComponent()
        {
            this.pnlOptions = new System.Windows.Forms.Panel();
            this.grpSource = new System.Windows.Forms.GroupBox();
            this.chkSourceConnected = new System.Windows.Forms.CheckBox();
            this.cmbSource = new System.Windows.Forms.ComboBox();
            this.grpZoneAudioInputExpanded = new System.Windows.Forms.GroupBox();
            this.chkZoneAudioInput9 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput10 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput11 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput12 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput13 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput14 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput15 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput16 = new System.Windows.Forms.CheckBox();
            this.grpZoneAudioInputs = new System.Windows.Forms.GroupBox();
            this.chkZoneAudioInput1 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput2 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput3 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput4 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput5 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput6 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput7 = new System.Windows.Forms.CheckBox();
            this.chkZoneAudioInput8 = new System.Windows.Forms.CheckBox();
            this.cmbPorts = new System.Windows.Forms.ComboBox();
            this.lblPorts = new System.Windows.Forms.Label();
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.pnlOptions.SuspendLayout();
            this.grpSource.SuspendLayout();
            this.grpZoneAudioInputExpanded.SuspendLayout();
            this.grpZoneAudioInputs.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlOptions
            // 
            this.pnlOptions.Controls.Add(this.grpSource);
            this.pnlOptions.Controls.Add(this.grpZoneAudioInputExpanded);
            this.pnlOptions.Controls.Add(this.grpZoneAudioInputs);
            this.pnlOptions.Controls.Add(this.cmbPorts);
            this.pnlOptions.Controls.Add(this.lblPorts);
            this.pnlOptions.Enabled = false;
            this.pnlOptions.Location = new System.Drawing.Point(7, 26);
            this.pnlOptions.Name = "pnlOptions";
            this.pnlOptions.Size = new System.Drawing.Size(300, 243);
            this.pnlOptions.TabIndex = 4;
            // 
            // grpSource
            // 
            this.grpSource.Controls.Add(this.chkSourceConnected);
            this.grpSource.Controls.Add(this.cmbSource);
            this.grpSource.Location = new System.Drawing.Point(7, 30);
            this.grpSource.Name = "grpSource";
            this.grpSource.Size = new System.Drawing.Size(284, 57);
            this.grpSource.TabIndex = 6;
            this.grpSource.TabStop = false;
            this.grpSource.Text = "Source Input";
            // 
            // chkSourceConnected
            // 
            this.chkSourceConnected.AutoSize = true;
            this.chkSourceConnected.Location = new System.Drawing.Point(15, 22);
            this.chkSourceConnected.Name = "chkSourceConnected";
            this.chkSourceConnected.Size = new System.Drawing.Size(142, 17);
            this.chkSourceConnected.TabIndex = 3;
            this.chkSourceConnected.Text = "Connect to Source Input";
            this.chkSourceConnected.UseVisualStyleBackColor = true;
            this.chkSourceConnected.CheckedChanged += new System.EventHandler(this.chkSourceConnected_CheckedChanged);
            // 
            // cmbSource
            // 
            this.cmbSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSource.Enabled = false;
            this.cmbSource.FormattingEnabled = true;
            this.cmbSource.Location = new System.Drawing.Point(163, 20);
            this.cmbSource.Name = "cmbSource";
            this.cmbSource.Size = new System.Drawing.Size(106, 21);
            this.cmbSource.TabIndex = 2;
            this.cmbSource.SelectedIndexChanged += new System.EventHandler(this.cmbSource_SelectedIndexChanged);
            // 
            // grpZoneAudioInputExpanded
            // 
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput9);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput10);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput11);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput12);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput13);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput14);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput15);
            this.grpZoneAudioInputExpanded.Controls.Add(this.chkZoneAudioInput16);
            this.grpZoneAudioInputExpanded.Enabled = false;
            this.grpZoneAudioInputExpanded.Location = new System.Drawing.Point(7, 168);
            this.grpZoneAudioInputExpanded.Name = "grpZoneAudioInputExpanded";
            this.grpZoneAudioInputExpanded.Size = new System.Drawing.Size(284, 67);
            this.grpZoneAudioInputExpanded.TabIndex = 5;
            this.grpZoneAudioInputExpanded.TabStop = false;
            this.grpZoneAudioInputExpanded.Text = "Zone Audio Input (Expanded System)";
            // 
            // chkZoneAudioInput9
            // 
            this.chkZoneAudioInput9.AutoSize = true;
            this.chkZoneAudioInput9.Location = new System.Drawing.Point(15, 19);
            this.chkZoneAudioInput9.Name = "chkZoneAudioInput9";
            this.chkZoneAudioInput9.Size = new System.Drawing.Size(59, 17);
            this.chkZoneAudioInput9.TabIndex = 0;
            this.chkZoneAudioInput9.Tag = "9";
            this.chkZoneAudioInput9.Text = "Input 9";
            this.chkZoneAudioInput9.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput9.Click += new System.EventHandler(this.chkZoneAudioInput9_Click);
            // 
            // chkZoneAudioInput10
            // 
            this.chkZoneAudioInput10.AutoSize = true;
            this.chkZoneAudioInput10.Location = new System.Drawing.Point(80, 19);
            this.chkZoneAudioInput10.Name = "chkZoneAudioInput10";
            this.chkZoneAudioInput10.Size = new System.Drawing.Size(65, 17);
            this.chkZoneAudioInput10.TabIndex = 1;
            this.chkZoneAudioInput10.Tag = "10";
            this.chkZoneAudioInput10.Text = "Input 10";
            this.chkZoneAudioInput10.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput10.Click += new System.EventHandler(this.chkZoneAudioInput10_Click);
            // 
            // chkZoneAudioInput11
            // 
            this.chkZoneAudioInput11.AutoSize = true;
            this.chkZoneAudioInput11.Location = new System.Drawing.Point(145, 19);
            this.chkZoneAudioInput11.Name = "chkZoneAudioInput11";
            this.chkZoneAudioInput11.Size = new System.Drawing.Size(65, 17);
            this.chkZoneAudioInput11.TabIndex = 2;
            this.chkZoneAudioInput11.Tag = "11";
            this.chkZoneAudioInput11.Text = "Input 11";
            this.chkZoneAudioInput11.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput11.Click += new System.EventHandler(this.chkZoneAudioInput11_Click);
            // 
            // chkZoneAudioInput12
            // 
            this.chkZoneAudioInput12.AutoSize = true;
            this.chkZoneAudioInput12.Location = new System.Drawing.Point(210, 19);
            this.chkZoneAudioInput12.Name = "chkZoneAudioInput12";
            this.chkZoneAudioInput12.Size = new System.Drawing.Size(65, 17);
            this.chkZoneAudioInput12.TabIndex = 3;
            this.chkZoneAudioInput12.Tag = "12";
            this.chkZoneAudioInput12.Text = "Input 12";
            this.chkZoneAudioInput12.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput12.Click += new System.EventHandler(this.chkZoneAudioInput12_Click);
            // 
            // chkZoneAudioInput13
            // 
            this.chkZoneAudioInput13.AutoSize = true;
            this.chkZoneAudioInput13.Location = new System.Drawing.Point(15, 42);
            this.chkZoneAudioInput13.Name = "chkZoneAudioInput13";
            this.chkZoneAudioInput13.Size = new System.Drawing.Size(65, 17);
            this.chkZoneAudioInput13.TabIndex = 4;
            this.chkZoneAudioInput13.Tag = "13";
            this.chkZoneAudioInput13.Text = "Input 13";
            this.chkZoneAudioInput13.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput13.Click += new System.EventHandler(this.chkZoneAudioInput13_Click);
            // 
            // chkZoneAudioInput14
            // 
            this.chkZoneAudioInput14.AutoSize = true;
            this.chkZoneAudioInput14.Location = new System.Drawing.Point(80, 42);
            this.chkZoneAudioInput14.Name = "chkZoneAudioInput14";
            this.chkZoneAudioInput14.Size = new System.Drawing.Size(65, 17);
            this.chkZoneAudioInput14.TabIndex = 5;
            this.chkZoneAudioInput14.Tag = "14";
            this.chkZoneAudioInput14.Text = "Input 14";
            this.chkZoneAudioInput14.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput14.Click += new System.EventHandler(this.chkZoneAudioInput14_Click);
            // 
            // chkZoneAudioInput15
            // 
            this.chkZoneAudioInput15.AutoSize = true;
            this.chkZoneAudioInput15.Location = new System.Drawing.Point(145, 42);
            this.chkZoneAudioInput15.Name = "chkZoneAudioInput15";
            this.chkZoneAudioInput15.Size = new System.Drawing.Size(65, 17);
            this.chkZoneAudioInput15.TabIndex = 6;
            this.chkZoneAudioInput15.Tag = "15";
            this.chkZoneAudioInput15.Text = "Input 15";
            this.chkZoneAudioInput15.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput15.Click += new System.EventHandler(this.chkZoneAudioInput15_Click);
            // 
            // chkZoneAudioInput16
            // 
            this.chkZoneAudioInput16.AutoSize = true;
            this.chkZoneAudioInput16.Location = new System.Drawing.Point(210, 42);
            this.chkZoneAudioInput16.Name = "chkZoneAudioInput16";
            this.chkZoneAudioInput16.Size = new System.Drawing.Size(65, 17);
            this.chkZoneAudioInput16.TabIndex = 7;
            this.chkZoneAudioInput16.Tag = "16";
            this.chkZoneAudioInput16.Text = "Input 16";
            this.chkZoneAudioInput16.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput16.Click += new System.EventHandler(this.chkZoneAudioInput16_Click);
            // 
            // grpZoneAudioInputs
            // 
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput1);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput2);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput3);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput4);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput5);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput6);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput7);
            this.grpZoneAudioInputs.Controls.Add(this.chkZoneAudioInput8);
            this.grpZoneAudioInputs.Location = new System.Drawing.Point(7, 93);
            this.grpZoneAudioInputs.Name = "grpZoneAudioInputs";
            this.grpZoneAudioInputs.Size = new System.Drawing.Size(284, 69);
            this.grpZoneAudioInputs.TabIndex = 4;
            this.grpZoneAudioInputs.TabStop = false;
            this.grpZoneAudioInputs.Text = "Zone Audio Input";
            // 
            // chkZoneAudioInput1
            // 
            this.chkZoneAudioInput1.AutoSize = true;
            this.chkZoneAudioInput1.Location = new System.Drawing.Point(15, 19);
            this.chkZoneAudioInput1.Name = "chkZoneAudioInput1";
            this.chkZoneAudioInput1.Size = new System.Drawing.Size(59, 17);
            this.chkZoneAudioInput1.TabIndex = 0;
            this.chkZoneAudioInput1.Tag = "1";
            this.chkZoneAudioInput1.Text = "Input 1";
            this.chkZoneAudioInput1.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput1.Click += new System.EventHandler(this.chkZoneAudioInput1_Click);
            // 
            // chkZoneAudioInput2
            // 
            this.chkZoneAudioInput2.AutoSize = true;
            this.chkZoneAudioInput2.Location = new System.Drawing.Point(80, 19);
            this.chkZoneAudioInput2.Name = "chkZoneAudioInput2";
            this.chkZoneAudioInput2.Size = new System.Drawing.Size(59, 17);
            this.chkZoneAudioInput2.TabIndex = 1;
            this.chkZoneAudioInput2.Tag = "2";
            this.chkZoneAudioInput2.Text = "Input 2";
            this.chkZoneAudioInput2.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput2.Click += new System.EventHandler(this.chkZoneAudioInput2_Click);
            // 
            // chkZoneAudioInput3
            // 
            this.chkZoneAudioInput3.AutoSize = true;
            this.chkZoneAudioInput3.Location = new System.Drawing.Point(145, 19);
            this.chkZoneAudioInput3.Name = "chkZoneAudioInput3";
            this.chkZoneAudioInput3.Size = new System.Drawing.Size(59, 17);
            this.chkZoneAudioInput3.TabIndex = 2;
            this.chkZoneAudioInput3.Tag = "3";
            this.chkZoneAudioInput3.Text = "Input 3";
            this.chkZoneAudioInput3.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput3.Click += new System.EventHandler(this.chkZoneAudioInput3_Click);
            // 
            // chkZoneAudioInput4
            // 
            this.chkZoneAudioInput4.AutoSize = true;
            this.chkZoneAudioInput4.Location = new System.Drawing.Point(210, 19);
            this.chkZoneAudioInput4.Name = "chkZoneAudioInput4";
            this.chkZoneAudioInput4.Size = new System.Drawing.Size(59, 17);
            this.chkZoneAudioInput4.TabIndex = 3;
            this.chkZoneAudioInput4.Tag = "4";
            this.chkZoneAudioInput4.Text = "Input 4";
            this.chkZoneAudioInput4.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput4.Click += new System.EventHandler(this.chkZoneAudioInput4_Click);
            // 
            // chkZoneAudioInput5
            // 
            this.chkZoneAudioInput5.AutoSize = true;
            this.chkZoneAudioInput5.Location = new System.Drawing.Point(15, 42);
            this.chkZoneAudioInput5.Name = "chkZoneAudioInput5";
            this.chkZoneAudioInput5.Size = new System.Drawing.Size(59, 17);
            this.chkZoneAudioInput5.TabIndex = 4;
            this.chkZoneAudioInput5.Tag = "5";
            this.chkZoneAudioInput5.Text = "Input 5";
            this.chkZoneAudioInput5.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput5.Click += new System.EventHandler(this.chkZoneAudioInput5_Click);
            // 
            // chkZoneAudioInput6
            // 
            this.chkZoneAudioInput6.AutoSize = true;
            this.chkZoneAudioInput6.Location = new System.Drawing.Point(80, 42);
            this.chkZoneAudioInput6.Name = "chkZoneAudioInput6";
            this.chkZoneAudioInput6.Size = new System.Drawing.Size(59, 17);
            this.chkZoneAudioInput6.TabIndex = 5;
            this.chkZoneAudioInput6.Tag = "6";
            this.chkZoneAudioInput6.Text = "Input 6";
            this.chkZoneAudioInput6.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput6.Click += new System.EventHandler(this.chkZoneAudioInput6_Click);
            // 
            // chkZoneAudioInput7
            // 
            this.chkZoneAudioInput7.AutoSize = true;
            this.chkZoneAudioInput7.Location = new System.Drawing.Point(145, 42);
            this.chkZoneAudioInput7.Name = "chkZoneAudioInput7";
            this.chkZoneAudioInput7.Size = new System.Drawing.Size(59, 17);
            this.chkZoneAudioInput7.TabIndex = 6;
            this.chkZoneAudioInput7.Tag = "7";
            this.chkZoneAudioInput7.Text = "Input 7";
            this.chkZoneAudioInput7.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput7.Click += new System.EventHandler(this.chkZoneAudioInput7_Click);
            // 
            // chkZoneAudioInput8
            // 
            this.chkZoneAudioInput8.AutoSize = true;
            this.chkZoneAudioInput8.Location = new System.Drawing.Point(210, 42);
            this.chkZoneAudioInput8.Name = "chkZoneAudioInput8";
            this.chkZoneAudioInput8.Size = new System.Drawing.Size(59, 17);
            this.chkZoneAudioInput8.TabIndex = 7;
            this.chkZoneAudioInput8.Tag = "8";
            this.chkZoneAudioInput8.Text = "Input 8";
            this.chkZoneAudioInput8.UseVisualStyleBackColor = true;
            this.chkZoneAudioInput8.Click += new System.EventHandler(this.chkZoneAudioInput8_Click);
            // 
            // cmbPorts
            // 
            this.cmbPorts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPorts.FormattingEnabled = true;
            this.cmbPorts.Location = new System.Drawing.Point(42, 3);
            this.cmbPorts.Name = "cmbPorts";
            this.cmbPorts.Size = new System.Drawing.Size(234, 21);
            this.cmbPorts.TabIndex = 1;
            this.cmbPorts.SelectedIndexChanged += new System.EventHandler(this.cmbPorts_SelectedIndexChanged);
            // 
            // lblPorts
            // 
            this.lblPorts.AutoSize = true;
            this.lblPorts.Location = new System.Drawing.Point(4, 6);
            this.lblPorts.Name = "lblPorts";
            this.lblPorts.Size = new System.Drawing.Size(32, 13);
            this.lblPorts.TabIndex = 0;
            this.lblPorts.Text = "Port :";
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new System.Drawing.Point(14, 3);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.Size = new System.Drawing.Size(65, 17);
            this.chkEnabled.TabIndex = 5;
            this.chkEnabled.Text = "Enabled";
            this.chkEnabled.UseVisualStyleBackColor = true;
            this.chkEnabled.CheckedChanged += new System.EventHandler(this.chkEnabled_CheckedChanged);
            // 
            // XTIPortOptionsMrc88
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.pnlOptions);
            this.Name = "XTIPortOptionsMrc88";
            this.Size = new System.Drawing.Size(313, 275);
            this.pnlOptions.ResumeLayout(false);
            this.pnlOptions.PerformLayout();
            this.grpSource.ResumeLayout(false);
            this.grpSource.PerformLayout();
            this.grpZoneAudioInputExpanded.ResumeLayout(false);
            this.grpZoneAudioInputExpanded.PerformLayout();
            this.grpZoneAudioInputs.ResumeLayout(false);
            this.grpZoneAudioInputs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel pnlOptions;
        private System.Windows.Forms.GroupBox grpSource;
        private System.Windows.Forms.CheckBox chkSourceConnected;
        private System.Windows.Forms.ComboBox cmbSource;
        private System.Windows.Forms.GroupBox grpZoneAudioInputExpanded;
        private System.Windows.Forms.CheckBox chkZoneAudioInput16;
        private System.Windows.Forms.CheckBox chkZoneAudioInput15;
        private System.Windows.Forms.CheckBox chkZoneAudioInput14;
        private System.Windows.Forms.CheckBox chkZoneAudioInput13;
        private System.Windows.Forms.CheckBox chkZoneAudioInput12;
        private System.Windows.Forms.CheckBox chkZoneAudioInput11;
        private System.Windows.Forms.CheckBox chkZoneAudioInput10;
        private System.Windows.Forms.CheckBox chkZoneAudioInput9;
        private System.Windows.Forms.GroupBox grpZoneAudioInputs;
        private System.Windows.Forms.CheckBox chkZoneAudioInput8;
        private System.Windows.Forms.CheckBox chkZoneAudioInput7;
        private System.Windows.Forms.CheckBox chkZoneAudioInput6;
        private System.Windows.Forms.CheckBox chkZoneAudioInput5;
        private System.Windows.Forms.CheckBox chkZoneAudioInput4;
        private System.Windows.Forms.CheckBox chkZoneAudioInput3;
        private System.Windows.Forms.CheckBox chkZoneAudioInput2;
        private System.Windows.Forms.CheckBox chkZoneAudioInput1;
        private System.Windows.Forms.ComboBox cmbPorts;
        private System.Windows.Forms.Label lblPorts;
        private System.Windows.Forms.CheckBox chkEnabled;
    }
}
