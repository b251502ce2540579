namespace XTXTR39
{
    partial class XTRFIrSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.xtRs232PortSettings = new SelvaRa.XTRs232PortSettings();
            this.nameId = new SelvaRa.XTNameId();
            this.SuspendLayout();
            // 
            // xtRs232PortSettings
            // 
            this.xtRs232PortSettings.eBaudRate = telvato.ManagedEnums.RS232BaudRateType.Baud_9600;
            this.xtRs232PortSettings.eDataBits = telvato.ManagedEnums.RS232DataBitsType.Data_8;
            this.xtRs232PortSettings.eParity = telvato.ManagedEnums.RS232ParityType.None;
            this.xtRs232PortSettings.eStopBits = telvato.ManagedEnums.RS232StopBitsType.Stop_1;
            this.xtRs232PortSettings.Location = new System.Drawing.Point(5, 77);
            this.xtRs232PortSettings.Name = "xtRs232PortSettings";
            this.xtRs232PortSettings.Size = new System.Drawing.Size(238, 171);
            this.xtRs232PortSettings.SupportedBaudRates = new telvato.ManagedEnums.RS232BaudRateType[] {
        telvato.ManagedEnums.RS232BaudRateType.Baud_110,
        telvato.ManagedEnums.RS232BaudRateType.Baud_300,
        telvato.ManagedEnums.RS232BaudRateType.Baud_1200,
        telvato.ManagedEnums.RS232BaudRateType.Baud_2400,
        telvato.ManagedEnums.RS232BaudRateType.Baud_4800,
        telvato.ManagedEnums.RS232BaudRateType.Baud_9600,
        telvato.ManagedEnums.RS232BaudRateType.Baud_19200,
        telvato.ManagedEnums.RS232BaudRateType.Baud_38400,
        telvato.ManagedEnums.RS232BaudRateType.Baud_57600,
        telvato.ManagedEnums.RS232BaudRateType.Baud_115200};
            this.xtRs232PortSettings.SupportedDataBits = new telvato.ManagedEnums.RS232DataBitsType[] {
        telvato.ManagedEnums.RS232DataBitsType.Data_1,
        telvato.ManagedEnums.RS232DataBitsType.Data_2,
        telvato.ManagedEnums.RS232DataBitsType.Data_4,
        telvato.ManagedEnums.RS232DataBitsType.Data_8};
            this.xtRs232PortSettings.SupportedParities = new telvato.ManagedEnums.RS232ParityType[] {
        telvato.ManagedEnums.RS232ParityType.None,
        telvato.ManagedEnums.RS232ParityType.Odd,
        telvato.ManagedEnums.RS232ParityType.Even};
            this.xtRs232PortSettings.SupportedStopBits = new telvato.ManagedEnums.RS232StopBitsType[] {
        telvato.ManagedEnums.RS232StopBitsType.Stop_1,
        telvato.ManagedEnums.RS232StopBitsType.Stop_1_5,
        telvato.ManagedEnums.RS232StopBitsType.Stop_2};
            this.xtRs232PortSettings.TabIndex = 28;
            this.xtRs232PortSettings.Load += new System.EventHandler(this.xtRs232PortSettings_Load);
            // 
            // nameId
            // 
            this.nameId.CurrentID = ((uint)(1u));
            this.nameId.CurrentIDName = "";
            this.nameId.IDLabel = "Network ID:";
            this.nameId.Location = new System.Drawing.Point(5, 3);
            this.nameId.MaxID = ((uint)(254u));
            this.nameId.MinID = ((uint)(1u));
            this.nameId.Name = "nameId";
            this.nameId.ReadOnly = false;
            this.nameId.Size = new System.Drawing.Size(238, 68);
            this.nameId.TabIndex = 29;
            this.nameId.IDChangedEvent += new SelvaRa.XTNameId.Delegate_IDChanged(this.nameId_IDChangedEvent);
            // 
            // XTRFIrSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtRs232PortSettings);
            this.Controls.Add(this.nameId);
            this.Name = "XTRFIrSettings";
            this.Size = new System.Drawing.Size(248, 256);
            this.ResumeLayout(false);
        }

        #endregion

        private SelvaRa.XTNameId nameId;
        private SelvaRa.XTRs232PortSettings xtRs232PortSettings;
    }
}
