/*
 * Hosts a BCI control under a toolbar and turns toolbar choices into property changes and calls on
 * that control and its engine. On load the form subscribes to the engine's project-opened event,
 * hands the engine to the control, initializes it, forwards the control's add-command event and
 * builds the learning-device menu. UpdateToolbar is the shared refresh point for the device label,
 * the mode text, the edit-only buttons and the settings text, and most handlers end by calling it
 * or part of it. Import, export and settings open modal dialogs and then refresh brands or button
 * text. ClientEngine must be set before the form loads, because Load uses it without a null check.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using telvato;
using telvato.ManagedEnums;

namespace DragonGUI.BCI
{
    public partial class FrmBCI : Form
    {
        public FrmBCI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Entry point for running the editor on its own: the engine is assigned before
        /// Application.Run because FrmBCI_Load dereferences ClientEngine.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();

            FrmBCI frm = new FrmBCI();
            frm.ClientEngine = new telvato.CDEGlobalEngine();
            Application.Run(frm);
        }

        /// <summary>
        /// Engine shared with the hosted control in FrmBCI_Load; Dispose unsubscribes the
        /// project-opened handler from this same instance, so it must still be set when the form is
        /// disposed.
        /// </summary>
        private telvato.CDEGlobalEngine m_globalEngine;
        public telvato.CDEGlobalEngine ClientEngine
        {
            get { return m_globalEngine; }
            set { m_globalEngine = value; }
        }

        public delegate void AddCommandDelegate(telvato.marshal.GUIBCICommand command);

        /// <summary>
        /// Order matters: the control gets the engine and is initialized before UpdateToolbar,
        /// which reads bci.Engine.LearningDevice. InitializeLearningDeviceUI may call
        /// SetLearningDevice, which runs UpdateToolbar and UpdateBrands again for the current
        /// device.
        /// </summary>
        private void FrmBCI_Load(object sender, EventArgs e)
        {
            ClientEngine.ProjectOpenedEvent += new telvato.CDEGlobalEngine.__Delegate_ProjectOpenedEvent(ClientEngine_ProjectCreation);

            bci.ClientEngine = m_globalEngine;
            bci.Initialize();

            bci.AddCommandToBaseUnit += new telvato.AddCommandsEventDelegate(bci_AddCommandToBaseUnit);

            UpdateToolbar();
            InitializeLearningDeviceUI();

            bci.UpdateBrands();
            btnShowUEI.Checked = bci.ShowIRLib;
        }

        /// <summary>
        /// Re-raises the control's event to this form's subscribers with the original sender and
        /// arguments; the null check covers the case where nobody has subscribed.
        /// </summary>
        private void bci_AddCommandToBaseUnit(object sender, telvato.AddCommandsEventArgs e)
        {
            if (null != AddCommandToBaseUnit)
                AddCommandToBaseUnit(sender, e);
        }

        /// <summary>
        /// After a successful project open, maps the base unit to its learning device and checks
        /// only the matching menu item. The foreach cast holds because InitializeLearningDeviceUI
        /// adds only ToolStripMenuItem entries whose Tag is a ConnectedDeviceType. Brands are
        /// always refreshed here, unlike a manual pick; if no item matches, every item ends
        /// unchecked and the device is left as it was.
        /// </summary>
        private void ClientEngine_ProjectCreation(bool bSuccess, BaseUnitType eBaseUnit)
        {
            if (bSuccess)
            {
                ConnectedDeviceType eLearningDevice = bci.Engine.GetLearningDeviceFromBaseUnit(eBaseUnit);
                ToolStripItemCollection items = this.btnDevice.DropDownItems;
                foreach (ToolStripMenuItem item in items)
                {
                    item.Checked = false;
                    if (eLearningDevice == (ConnectedDeviceType)item.Tag)
                    {
                        item.Checked = true;
                        SetLearningDevice(eLearningDevice, true);
                    }
                }
            }
        }

        /// <summary>
        /// Palette and Edit share this handler: any sender other than btnModePalette means edit
        /// mode. The toolbar is refreshed only when the mode actually changes.
        /// </summary>
        private void btnMode_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem btn = sender as ToolStripMenuItem;
            bool bPalette = false;
            if (btn == btnModePalette)
                bPalette = true;

            if (bPalette != bci.PaletteMode)
            {
                bci.PaletteMode = bPalette;
                UpdateToolbar();
            }
        }

        /// <summary>
        /// Palette mode disables Add Brand, Add Component and REC, and edit mode enables them; for
        /// example palette mode gives the label "Mode: Palette". REC's checked state and bci.Mode
        /// are not touched here.
        /// </summary>
        private void UpdateToolbar()
        {
            UpdateToolBarLearningDevice(bci.Engine.LearningDevice);

            string modeTxt = "Mode: ";
            if (bci.PaletteMode)
            {
                btnAddBrand.Enabled = false;
                btnAddComponent.Enabled = false;
                btnRecord.Enabled = false;
                modeTxt += "Palette";
            }
            else
            {
                btnAddBrand.Enabled = true;
                btnAddComponent.Enabled = true;
                btnRecord.Enabled = true;
                modeTxt += "Edit";
            }
            btnMode.Text = modeTxt;

            UpdateToolBarToggle();
            UpdateRs232ButtonText();
        }



        private void UpdateToolBarToggle()
        {

        }

        /// <summary>
        /// Gives the device items radio-style behaviour: every item is unchecked, then the clicked
        /// one is checked and applied. Brands are reloaded only in edit mode.
        /// </summary>
        private void btnDevice_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;
            foreach (ToolStripMenuItem item in this.btnDevice.DropDownItems)
            {
                item.Checked = false;
                if (item == menu)
                {
                    item.Checked = true;
                    SetLearningDevice((ConnectedDeviceType)item.Tag, !bci.PaletteMode);
                }
            }
        }

        /// <summary>
        /// Does nothing when the control has no engine, even though the caller has already moved
        /// the check mark. Passing false for refreshBrands skips UpdateBrands but still refreshes
        /// the toolbar.
        /// </summary>
        private void SetLearningDevice(ConnectedDeviceType device, bool refreshBrands)
        {
            if (null != bci.Engine)
            {
                bci.Engine.LearningDevice = device;
                UpdateToolbar();
                if (refreshBrands)
                    bci.UpdateBrands();
            }
        }

        /// <summary>
        /// Returns an empty string for None or any value not listed, so the toolbar then reads
        /// "Learning Device: " with nothing after it.
        /// </summary>
        private string GetDeviceName(ConnectedDeviceType eDevice)
        {
            string strDevice = string.Empty;

            switch (eDevice)
            {
                case ConnectedDeviceType.PCIR:
                    strDevice = "PCIR";
                    break;
                case ConnectedDeviceType.SPLCD:
                    strDevice = "SPLCD";
                    break;
                case ConnectedDeviceType.PM110:
                    strDevice = "PM110";
                    break;
                case ConnectedDeviceType.MRC44:
                    strDevice = "MRC44";
                    break;
                case ConnectedDeviceType.MRC88:
                    strDevice = "MRC88";
                    break;
                case ConnectedDeviceType.URC2:
                    strDevice = "URC2";
                    break;
                case ConnectedDeviceType.XTR39:
                    strDevice = "XTR39";
                    break;
                case ConnectedDeviceType.MRC88m:
                    strDevice = "MRC88m";
                    break;
                default:
                    break;
            }
            return strDevice;
        }

        private void UpdateToolBarLearningDevice(ConnectedDeviceType device)
        {
            btnDevice.Text = "Learning Device: " + GetDeviceName(device);
        }

        /// <summary>
        /// Rebuilds the device menu from every ConnectedDeviceType value except None; Clear first
        /// keeps repeated calls from duplicating entries. Each item's Tag holds its enum value,
        /// which btnDevice_Click and ClientEngine_ProjectCreation read back. The item for the
        /// engine's current device is checked and applied with a brand refresh.
        /// </summary>
        private void InitializeLearningDeviceUI()
        {
            if (null != bci && null != bci.Engine)
            {
                ConnectedDeviceType[] devices =
                    (ConnectedDeviceType[])Enum.GetValues(typeof(ConnectedDeviceType));
                if (devices.Length > 0 && null != btnDevice)
                {
                    this.btnDevice.DropDownItems.Clear();
                    foreach (ConnectedDeviceType device in devices)
                    {
                        if (ConnectedDeviceType.None == device)
                            continue; // don't list 'none' in the menu

                        ToolStripMenuItem item = new ToolStripMenuItem();
                        item.Text = GetDeviceName(device);
                        item.Tag = device;
                        item.Click += new EventHandler(btnDevice_Click);
                        this.btnDevice.DropDownItems.Add(item);

                        if (device == bci.Engine.LearningDevice)
                        {
                            item.Checked = true;
                            SetLearningDevice(device, true);
                        }
                    }

                }
            }
        }

        #region Button handlers
        /// <summary>
        /// REC and TEST are CheckOnClick, so Checked has already flipped when Click fires. They
        /// exclude each other: with REC checked, clicking TEST unchecks REC and sets evTest;
        /// clicking TEST again sets evNone.
        /// </summary>
        private void ClickButton(object sender, EventArgs e)
        {
            ToolStripButton btn = sender as ToolStripButton;

            if (null != btn)
            {
                if (btn == btnTest)
                {
                    btnRecord.Checked = false;
                    bci.Mode = btn.Checked ? BCI.ModeType.evTest : BCI.ModeType.evNone;
                }
                else if (btn == btnRecord)
                {
                    btnTest.Checked = false;
                    bci.Mode = btn.Checked ? BCI.ModeType.evLearn : BCI.ModeType.evNone;
                }
            }
        }

        /// <summary>
        /// Shared by the Brand and Component items; any other sender is ignored.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem btn = sender as ToolStripMenuItem;
            if (null != btn)
            {
                if (btn == btnAddBrand)
                    bci.AddBrand();
                else if (btn == btnAddComponent)
                    bci.AddComponent();
            }
        }

        /// <summary>
        /// Several files can be chosen at once; a cancelled dialog imports nothing. Inside this
        /// method the name bci is the local filter string, not the control field.
        /// </summary>
        private void btnImport_Click(object sender, EventArgs e)
        {
            OpenFileDialog io = new OpenFileDialog();
            io.RestoreDirectory = false;
            io.AddExtension = true;
            io.DefaultExt = ".xml";
            io.Multiselect = true;

            string bci = "Imported BCI files (*.xml)|*.xml";
            string pal = "Legacy Palette files (*.pal;*.rsl)|*.pal;*.rsl";
            string bcilegacy = "Legacy BCI files (*.bci)|*.bci";

            io.Filter = bci + "|" + pal + "|" + bcilegacy;

            if (io.ShowDialog() == DialogResult.OK)
            {
                string[] FileNames = io.FileNames;
                this.Import(FileNames);
            }
            io.Dispose();
        }

        /// <summary>
        /// Runs the import dialog modally over this form with the control's engine, then reloads
        /// brands whatever the dialog's result.
        /// </summary>
        private void Import(string[] files)
        {
            FrmImportPalette io = new FrmImportPalette();
            io.Engine = bci.Engine;
            io.Files = files;
            io.TopLevel = true;
            io.ShowDialog(this);
            io.Dispose();
            bci.UpdateBrands();
        }

        /// <summary>
        /// Exports from ClientEngine.BciEngine rather than bci.Engine, passing the current palette
        /// mode as ExportCmdWithIROnly and always turning ExportUEI off.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            FrmExportPalette io = new FrmExportPalette(ClientEngine.BciEngine);
            io.PalettePath = ClientEngine.GUIAppDirectories.GetDirectoryName(AppDirectoryType.PALETTE_FILES);
            io.StartupDirectory = ClientEngine.GUIAppDirectories.AppDirectory;
            io.ExportCmdWithIROnly = bci.PaletteMode;
            io.ExportUEI = false;
            io.ShowDialog();
            io.Dispose();
        }
        #endregion

        /// <summary>
        /// Senders other than the Off and Manual items leave ToggleMode unchanged.
        /// </summary>
        private void btnToggleMode_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem btn = sender as ToolStripMenuItem;
            if (btn == btnToggleModeOff)
                bci.ToggleMode = BciToggleRecordType.None;
            else if (btn == btnToggleModeManual)
                bci.ToggleMode = BciToggleRecordType.ToggleCommand;

            UpdateToolBarToggle();
        }

        /// <summary>
        /// The XTR39 device gets the RF-to-IR settings dialog; every other device gets the RS232
        /// dialog.
        /// </summary>
        private void btnSettings_Click(object sender, EventArgs e)
        {
            if (ConnectedDeviceType.XTR39 == bci.Engine.LearningDevice)
                ShowRFIFSettingsForm();
            else
                ShowRS232SettingsForm();
        }

        /// <summary>
        /// Preselects the current RF-to-IR entry if there is one and keeps the new choice only on
        /// OK; the button text is refreshed either way.
        /// </summary>
        private void ShowRFIFSettingsForm()
        {
            GUICommon.FrmRFIrSettings frm = new GUICommon.FrmRFIrSettings();
            frm.Initalize(bci.RFIRList);
            if (null != bci.CurrentRFIR)
                frm.CurrentRFIr = bci.CurrentRFIR;

            if (frm.ShowDialog() == DialogResult.OK)
                bci.CurrentRFIR = frm.CurrentRFIr;

            frm.Dispose();
            UpdateRs232ButtonText();
        }

        private void ShowRS232SettingsForm()
        {
            GUICommon.FrmRs232Settings frm = new GUICommon.FrmRs232Settings();
            frm.Settings = bci.RS232TestSettings;
            if (frm.ShowDialog() == DialogResult.OK)
                bci.RS232TestSettings = frm.Settings;
            frm.Dispose();
            UpdateRs232ButtonText();
        }

        /// <summary>
        /// The text depends on the device: RS232 settings for non-XTR39 devices, the RF-to-IR port
        /// and network id for XTR39. If the needed settings object is null, the previous text
        /// stays.
        /// </summary>
        private void UpdateRs232ButtonText()
        {
            if ((bci.Engine.LearningDevice != ConnectedDeviceType.XTR39) && null != bci.RS232TestSettings)
                btnSettings.Text = "RS232 Settings (" +
                    bci.RS232TestSettings.SettingsString + ")";
            else if (bci.Engine.LearningDevice == ConnectedDeviceType.XTR39 && null != bci.CurrentRFIR)
                btnSettings.Text = "RF2IR RS232 Settings (" +
                    bci.CurrentRFIR.Rs232Settings.SettingsString +
                    ") Net id = " +
                    bci.CurrentRFIR.NetworkId.ToString();
        }

        /// <summary>
        /// Checked already holds the new state because the button is CheckOnClick. The brand list
        /// is reloaded only in palette mode.
        /// </summary>
        private void btnShowUEI_Click(object sender, EventArgs e)
        {
            bci.ShowIRLib = btnShowUEI.Checked;

            if (bci.PaletteMode)
                bci.UpdateBrands();
        }
    }
}
