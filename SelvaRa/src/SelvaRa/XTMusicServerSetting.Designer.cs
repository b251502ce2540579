namespace SelvaRa
{
    partial class XTMusicServerSetting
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
            if (disposing && (components != null))
            {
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
            this.grpXMSOutput = new System.Windows.Forms.GroupBox();
            this.cmbXMSOutputZoneAudio = new System.Windows.Forms.ComboBox();
            this.chkXMSOutputZoneAudioInput = new System.Windows.Forms.CheckBox();
            this.cmbXMSOutputSource = new System.Windows.Forms.ComboBox();
            this.chkXMSOutputSource = new System.Windows.Forms.CheckBox();
            this.grpXMSOutput.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpXMSOutput
            // 
            this.grpXMSOutput.Controls.Add(this.cmbXMSOutputZoneAudio);
            this.grpXMSOutput.Controls.Add(this.chkXMSOutputZoneAudioInput);
            this.grpXMSOutput.Controls.Add(this.cmbXMSOutputSource);
            this.grpXMSOutput.Controls.Add(this.chkXMSOutputSource);
            this.grpXMSOutput.Location = new System.Drawing.Point(3, 3);
            this.grpXMSOutput.Name = "grpXMSOutput";
            this.grpXMSOutput.Size = new System.Drawing.Size(173, 120);
            this.grpXMSOutput.TabIndex = 3;
            this.grpXMSOutput.TabStop = false;
            this.grpXMSOutput.Text = "Output ";
            // 
            // cmbXMSOutputZoneAudio
            // 
            this.cmbXMSOutputZoneAudio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbXMSOutputZoneAudio.Enabled = false;
            this.cmbXMSOutputZoneAudio.FormattingEnabled = true;
            this.cmbXMSOutputZoneAudio.Location = new System.Drawing.Point(27, 92);
            this.cmbXMSOutputZoneAudio.Name = "cmbXMSOutputZoneAudio";
            this.cmbXMSOutputZoneAudio.Size = new System.Drawing.Size(121, 21);
            this.cmbXMSOutputZoneAudio.TabIndex = 3;
            // 
            // chkXMSOutputZoneAudioInput
            // 
            this.chkXMSOutputZoneAudioInput.AutoSize = true;
            this.chkXMSOutputZoneAudioInput.Location = new System.Drawing.Point(6, 69);
            this.chkXMSOutputZoneAudioInput.Name = "chkXMSOutputZoneAudioInput";
            this.chkXMSOutputZoneAudioInput.Size = new System.Drawing.Size(163, 17);
            this.chkXMSOutputZoneAudioInput.TabIndex = 2;
            this.chkXMSOutputZoneAudioInput.Text = "Connect to Zone Audio Input";
            this.chkXMSOutputZoneAudioInput.UseVisualStyleBackColor = true;
            this.chkXMSOutputZoneAudioInput.CheckedChanged += new System.EventHandler(this.chkXMSOutputZoneAudioInput_CheckedChanged);
            // 
            // cmbXMSOutputSource
            // 
            this.cmbXMSOutputSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbXMSOutputSource.Enabled = false;
            this.cmbXMSOutputSource.FormattingEnabled = true;
            this.cmbXMSOutputSource.Location = new System.Drawing.Point(27, 42);
            this.cmbXMSOutputSource.Name = "cmbXMSOutputSource";
            this.cmbXMSOutputSource.Size = new System.Drawing.Size(121, 21);
            this.cmbXMSOutputSource.TabIndex = 1;
            // 
            // chkXMSOutputSource
            // 
            this.chkXMSOutputSource.AutoSize = true;
            this.chkXMSOutputSource.Location = new System.Drawing.Point(6, 19);
            this.chkXMSOutputSource.Name = "chkXMSOutputSource";
            this.chkXMSOutputSource.Size = new System.Drawing.Size(142, 17);
            this.chkXMSOutputSource.TabIndex = 0;
            this.chkXMSOutputSource.Text = "Connect to Source Input";
            this.chkXMSOutputSource.UseVisualStyleBackColor = true;
            this.chkXMSOutputSource.CheckedChanged += new System.EventHandler(this.chkXMSOutputSource_CheckedChanged);
            // 
            // XTMusicServerSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpXMSOutput);
            this.Name = "XTMusicServerSetting";
            this.Size = new System.Drawing.Size(182, 130);
            this.grpXMSOutput.ResumeLayout(false);
            this.grpXMSOutput.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox grpXMSOutput;
        private System.Windows.Forms.ComboBox cmbXMSOutputZoneAudio;
        private System.Windows.Forms.CheckBox chkXMSOutputZoneAudioInput;
        private System.Windows.Forms.ComboBox cmbXMSOutputSource;
        private System.Windows.Forms.CheckBox chkXMSOutputSource;
    }
}
