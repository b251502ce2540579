namespace DragonGUI.BCI
{
    partial class FrmBCI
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
            this.ClientEngine.ProjectOpenedEvent -= new telvato.CDEGlobalEngine.__Delegate_ProjectOpenedEvent(this.ClientEngine_ProjectCreation);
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmBCI));
            telvato.marshal.GUIRs232Settings rs232Settings1 = new telvato.marshal.GUIRs232Settings();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.btnMode = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnModePalette = new System.Windows.Forms.ToolStripMenuItem();
            this.btnModeEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDevice = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnAdd = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnAddBrand = new System.Windows.Forms.ToolStripMenuItem();
            this.btnAddComponent = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.btnRecord = new System.Windows.Forms.ToolStripButton();
            this.btnTest = new System.Windows.Forms.ToolStripButton();
            this.btnToggleMode = new System.Windows.Forms.ToolStripDropDownButton();
            this.btnToggleModeOff = new System.Windows.Forms.ToolStripMenuItem();
            this.btnToggleModeManual = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.btnImport = new System.Windows.Forms.ToolStripButton();
            this.btnExport = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.btnSettings = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.btnShowUEI = new System.Windows.Forms.ToolStripButton();
            this.bci = new DragonGUI.BCI.BCI();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnMode,
            this.toolStripSeparator1,
            this.btnDevice,
            this.toolStripSeparator2,
            this.btnAdd,
            this.toolStripSeparator3,
            this.btnRecord,
            this.btnTest,
            this.btnToggleMode,
            this.toolStripSeparator4,
            this.btnImport,
            this.btnExport,
            this.toolStripSeparator5,
            this.btnSettings,
            this.toolStripSeparator6,
            this.btnShowUEI});
            this.toolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(598, 23);
            this.toolStrip.TabIndex = 0;
            this.toolStrip.Text = "toolStrip1";
            // 
            // btnMode
            // 
            this.btnMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnModePalette,
            this.btnModeEdit});
            this.btnMode.Image = ((System.Drawing.Image)(resources.GetObject("btnMode.Image")));
            this.btnMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnMode.Name = "btnMode";
            this.btnMode.Size = new System.Drawing.Size(50, 17);
            this.btnMode.Text = "Mode:";
            // 
            // btnModePalette
            // 
            this.btnModePalette.Name = "btnModePalette";
            this.btnModePalette.Size = new System.Drawing.Size(108, 22);
            this.btnModePalette.Text = "Palette";
            this.btnModePalette.Click += new System.EventHandler(this.btnMode_Click);
            // 
            // btnModeEdit
            // 
            this.btnModeEdit.Name = "btnModeEdit";
            this.btnModeEdit.Size = new System.Drawing.Size(108, 22);
            this.btnModeEdit.Text = "Edit";
            this.btnModeEdit.Click += new System.EventHandler(this.btnMode_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            // 
            // btnDevice
            // 
            this.btnDevice.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnDevice.Image = ((System.Drawing.Image)(resources.GetObject("btnDevice.Image")));
            this.btnDevice.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDevice.Name = "btnDevice";
            this.btnDevice.Size = new System.Drawing.Size(100, 17);
            this.btnDevice.Text = "Learning Device:";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 23);
            // 
            // btnAdd
            // 
            this.btnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnAdd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnAddBrand,
            this.btnAddComponent});
            this.btnAdd.Image = ((System.Drawing.Image)(resources.GetObject("btnAdd.Image")));
            this.btnAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(39, 17);
            this.btnAdd.Text = "Add";
            // 
            // btnAddBrand
            // 
            this.btnAddBrand.Name = "btnAddBrand";
            this.btnAddBrand.Size = new System.Drawing.Size(129, 22);
            this.btnAddBrand.Text = "Brand";
            this.btnAddBrand.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnAddComponent
            // 
            this.btnAddComponent.Name = "btnAddComponent";
            this.btnAddComponent.Size = new System.Drawing.Size(129, 22);
            this.btnAddComponent.Text = "Component";
            this.btnAddComponent.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 23);
            // 
            // btnRecord
            // 
            this.btnRecord.CheckOnClick = true;
            this.btnRecord.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnRecord.Image = ((System.Drawing.Image)(resources.GetObject("btnRecord.Image")));
            this.btnRecord.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnRecord.Name = "btnRecord";
            this.btnRecord.Size = new System.Drawing.Size(31, 17);
            this.btnRecord.Text = "REC";
            this.btnRecord.Click += new System.EventHandler(this.ClickButton);
            // 
            // btnTest
            // 
            this.btnTest.CheckOnClick = true;
            this.btnTest.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnTest.Image = ((System.Drawing.Image)(resources.GetObject("btnTest.Image")));
            this.btnTest.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(35, 17);
            this.btnTest.Text = "TEST";
            this.btnTest.Click += new System.EventHandler(this.ClickButton);
            // 
            // btnToggleMode
            // 
            this.btnToggleMode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnToggleMode.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnToggleModeOff,
            this.btnToggleModeManual});
            this.btnToggleMode.Image = ((System.Drawing.Image)(resources.GetObject("btnToggleMode.Image")));
            this.btnToggleMode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnToggleMode.Name = "btnToggleMode";
            this.btnToggleMode.Size = new System.Drawing.Size(81, 17);
            this.btnToggleMode.Text = "Toggle Mode";
            // 
            // btnToggleModeOff
            // 
            this.btnToggleModeOff.Name = "btnToggleModeOff";
            this.btnToggleModeOff.Size = new System.Drawing.Size(108, 22);
            this.btnToggleModeOff.Text = "Off";
            this.btnToggleModeOff.Click += new System.EventHandler(this.btnToggleMode_Click);
            // 
            // btnToggleModeManual
            // 
            this.btnToggleModeManual.Name = "btnToggleModeManual";
            this.btnToggleModeManual.Size = new System.Drawing.Size(108, 22);
            this.btnToggleModeManual.Text = "Manual";
            this.btnToggleModeManual.Click += new System.EventHandler(this.btnToggleMode_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 23);
            // 
            // btnImport
            // 
            this.btnImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnImport.Image = global::DragonGUI.Properties.Resources.import16;
            this.btnImport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(23, 20);
            this.btnImport.Text = "Import";
            this.btnImport.Click += new System.EventHandler(this.btnImport_Click);
            // 
            // btnExport
            // 
            this.btnExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnExport.Image = global::DragonGUI.Properties.Resources.export16;
            this.btnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(23, 20);
            this.btnExport.Text = "Export";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 23);
            // 
            // btnSettings
            // 
            this.btnSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSettings.Image = global::DragonGUI.Properties.Resources.ftp_disconnect16;
            this.btnSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnSettings.Name = "btnSettings";
            this.btnSettings.Size = new System.Drawing.Size(23, 20);
            this.btnSettings.Text = "Settings";
            this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 23);
            // 
            // btnShowUEI
            // 
            this.btnShowUEI.CheckOnClick = true;
            this.btnShowUEI.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btnShowUEI.Image = ((System.Drawing.Image)(resources.GetObject("btnShowUEI.Image")));
            this.btnShowUEI.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnShowUEI.Name = "btnShowUEI";
            this.btnShowUEI.Size = new System.Drawing.Size(87, 17);
            this.btnShowUEI.Text = "Show IR Library";
            this.btnShowUEI.Click += new System.EventHandler(this.btnShowUEI_Click);
            // 
            // bci
            // 
            this.bci.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bci.Location = new System.Drawing.Point(0, 23);
            this.bci.Mode = DragonGUI.BCI.BCI.ModeType.evNone;
            this.bci.Name = "bci";
            this.bci.PaletteMode = true;
            rs232Settings1.BaudRate = telvato.ManagedEnums.RS232BaudRateType.Baud9600;
            rs232Settings1.DataBits = telvato.ManagedEnums.RS232DataBitsType.Eight;
            rs232Settings1.Parity = telvato.ManagedEnums.RS232ParityType.None;
            rs232Settings1.Port = 0;
            rs232Settings1.PortDriverType = telvato.ManagedEnums.DriverType.Monk;
            rs232Settings1.StopBits = telvato.ManagedEnums.RS232StopBitsType.One;
            this.bci.RS232TestSettings = rs232Settings1;
            this.bci.ShowIRLib = true;
            this.bci.Size = new System.Drawing.Size(598, 317);
            this.bci.TabIndex = 1;
            this.bci.ToggleMode = telvato.ManagedEnums.BciToggleRecordType.None;
            // 
            // FrmBCI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(598, 340);
            this.ControlBox = false;
            this.Controls.Add(this.bci);
            this.Controls.Add(this.toolStrip);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmBCI";
            this.Text = "Palette Editor";
            this.Load += new System.EventHandler(this.FrmBCI_Load);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// For managing commands delgate passing back to top level command set for base unit.
        /// </summary>
        public event telvato.AddCommandsEventDelegate AddCommandToBaseUnit;

        #endregion

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripDropDownButton btnMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripDropDownButton btnDevice;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripDropDownButton btnAdd;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton btnRecord;
        private System.Windows.Forms.ToolStripButton btnTest;
        private System.Windows.Forms.ToolStripDropDownButton btnToggleMode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripButton btnExport;
        private System.Windows.Forms.ToolStripButton btnImport;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem btnModePalette;
        private System.Windows.Forms.ToolStripMenuItem btnModeEdit;
        private System.Windows.Forms.ToolStripButton btnSettings;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripButton btnShowUEI;
        private BCI bci;
        private System.Windows.Forms.ToolStripMenuItem btnAddBrand;
        private System.Windows.Forms.ToolStripMenuItem btnAddComponent;
        private System.Windows.Forms.ToolStripMenuItem btnToggleModeOff;
        private System.Windows.Forms.ToolStripMenuItem btnToggleModeManual;
    }
}
