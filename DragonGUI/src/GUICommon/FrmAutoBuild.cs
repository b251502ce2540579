/*
 * Runs a page-by-page dialog that fills the transaction engine's current page from a graphic
 * template, using device commands taken from the BCI engine. The user picks a manufacturer, a
 * device and a template. If the store already holds command buckets for that pair, the user
 * chooses and tests a command group; otherwise commands are added, named and recorded on the
 * learning page. WizardPageChanging stores each page's choice and reroutes navigation, while
 * WizardPageChanged fills the page just entered. The choices meet in the Manufacturer, Device,
 * Template, CommandType and CodeGroup properties that the finish handler reads, and ClientEngine
 * must be set before navigation because most loaders use the engines it supplies without a null
 * check.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using telvato;
using telvato.ManagedEnums;
using telvato.marshal;
using CalveRio;
using telvato.ManagedEnums;


namespace GUICommon
 {
    public class FrmAutoBuild : System.Windows.Forms.Form
    {
        #region Image Index Constants
        
        /// <summary>
        /// Indices into the ilWizard image list, used as ListViewItem.ImageIndex for commands in
        /// the learning list; -1 is the ListView value for no image. GetCommandTypeImage is the
        /// only place these are chosen.
        /// </summary>
        private const int IMG_INDEX_IR     = 0;
		private const int IMG_INDEX_RS232 = 1;
        private const int IMG_INDEX_XIR_1  = 2;
        private const int IMG_INDEX_XIR_2  = 3;
        private const int IMG_INDEX_NOIMG  = -1;
        
        #endregion

        #region Designer Variables

        private System.ComponentModel.IContainer components;
        private SelvaRa.Wizard wizard;
        private SelvaRa.WizardPage wizardPageWelcome;
        private SelvaRa.WizardPage wizardPageManufacture;
        private System.Windows.Forms.Label lblWelcome;
        private SelvaRa.WizardPage wizardPageDevice;
        private System.Windows.Forms.ComboBox cmbManufactures;
        private System.Windows.Forms.Label lblManufacturer;
        private SelvaRa.WizardPage wizardPageTemplate;
        private System.Windows.Forms.ComboBox cmbDevices;
        private System.Windows.Forms.Label lblDevice;
        private SelvaRa.WizardPage wizardPagePalette;
        private System.Windows.Forms.Button btnTest;
        private SelvaRa.WizardPage wizardPageFinish;
        private System.Windows.Forms.ComboBox cmbCommands;
        private System.Windows.Forms.Label lblCommands;
        private System.Windows.Forms.CheckBox chkNoCodes;
        private System.Windows.Forms.Label lblFinish1;
        private SelvaRa.WizardPage wizardPageLearning;
        private System.Windows.Forms.GroupBox grpLearning;
        private System.Windows.Forms.ComboBox cmbCmdType;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Button btnLearn;
        private System.Windows.Forms.Button btnTestLearning;
        private System.Windows.Forms.TextBox txbDeviceModel;
        private System.Windows.Forms.Label lblDeviceModel;
        private System.Windows.Forms.Button btnAddLearning;
        private System.Windows.Forms.Button btnDeleteLearning;
        /// <summary>
        /// Each item's Tag holds its GUIBCICommand, and learn, test, rename, delete and save all
        /// read the command back from there.
        /// </summary>
        private System.Windows.Forms.ListView lsvLearningCmds;
        private System.Windows.Forms.ImageList ilWizard;
        private System.Windows.Forms.Button btnRenameLearning;
        private System.Windows.Forms.GroupBox grpCodeGroup;
        private System.Windows.Forms.ListBox lsbCmdGroups;
        private SelvaRa.FilePreview filePreview;

        #endregion
        
		#region Member Variables

		/// <summary>
		/// Client Engine
		/// </summary>
		private CDEGlobalEngine m_clientEngine = null;

		/// <summary>
		/// Manufacturer name
		/// </summary>
		private string m_manufacture;

		/// <summary>
		/// Device name
		/// </summary>
		private string m_device;

        /// <summary>
        /// Command type
        /// </summary>
		private CommandDataType m_cmdType;

		/// <summary>
		/// Code Group
		/// </summary>
		private uint m_codeGroup;

        /// <summary>
        /// Template name
        /// </summary>
		private string m_template;

		/// <summary>
		/// Base unit control interface
		/// </summary>
		private BaseUnit.BaseUnitCtrl m_baseUnitControl;			

		#endregion
		
        #region NestedClasses
        
		/// <summary>
		/// One row of the command group list: the display name built in LoadPalettePage, plus the
		/// data type and code group that lsbCmdGroups_SelectedIndexChanged and the Next handler
		/// copy into CommandType and CodeGroup.
		/// </summary>
		private class CommandGroup
		{
			#region Member Variables
			private string m_name;
			private CommandDataType m_type;
			private uint m_codeGroup;
			#endregion
			
			#region Constructors
			public CommandGroup(string name, CommandDataType type, uint codeGroup)
			{
				m_name = name;
				m_type = type;
				m_codeGroup = codeGroup;
			}
			#endregion

			#region Methods
            
			/// <summary>
			/// A ListBox displays items through ToString, so this makes the list show the built
			/// name, such as "RS232" or "2 (9)".
			/// </summary>
			public override string ToString()
			{
				return Name;
			}

			#endregion

			#region Properties
			public string Name { get { return m_name; }}
			public uint CodeGroup { get {return m_codeGroup;}}
			public CommandDataType Type { get {return m_type;}}
			#endregion
		}
		#endregion


		#region Properties
				
		/// <summary>
		/// Get/Set Client Engine
		/// </summary>
		public CDEGlobalEngine ClientEngine
		{ 		
			// Must be assigned before the wizard navigates; BCIEngine, TxnEngine and the template
			// folder are all derived from it.
			get{ return m_clientEngine; }
			set{ m_clientEngine = value; }
		}

		/// <summary>
		/// Get/Set  BaseUnitControl
		/// </summary>
		public BaseUnit.BaseUnitCtrl BaseUnitControl
		{ 		
			get{ return m_baseUnitControl; }
			set{ m_baseUnitControl = value; }
		}			

		/// <summary>
		/// Get BCIEngine.
		/// </summary>
		private CDEBCI BCIEngine
		{
			// Yields null until ClientEngine is set; callers such as LoadManufacturePage and
			// HasValidCommands use the result without checking it.
			get
			{
				CDEBCI engine = null;
				if (ClientEngine != null)
					engine = ClientEngine.BciEngine;
				return engine;
			}
		}

		/// <summary>
		/// Get TxnEngine.
		/// </summary>
		private CBaseTxnEngine TxnEngine
		{
			get
			{
				CBaseTxnEngine engine = null;
				if (ClientEngine != null)
					engine = ClientEngine.TxnEngine;
				return engine;
			}
		}

        /// <summary>
        /// Gets the default templates folder for the current base unit.
        /// </summary>
        private string DefaultTemplatesFolder
        {
            // Path.Combine adds no trailing separator, so one is appended here to let
            // GetTemplatesFolder concatenate a subfolder name; without ClientEngine the result is
            // empty.
            get
            {
                string folder = string.Empty;

                if (ClientEngine != null)
                    folder = System.IO.Path.Combine(ClientEngine.GUIAppDirectories.AppDirectory, "Templates") + System.IO.Path.DirectorySeparatorChar;

                return folder;
            }
        }

		/// <summary>
		/// Get/Set Manufacturer
		/// </summary>
		public string Manufacturer
		{
			get{ return m_manufacture; }
			set{ m_manufacture = value; }
		}

		/// <summary>
		/// Get/Set Device
		/// </summary>
		public string Device
		{
			get{ return m_device; }
			set{ m_device = value; }
		}

		/// <summary>
		/// Get/Set CommandType
		/// </summary>
		public CommandDataType CommandType
		{
			get{ return m_cmdType; }
			set{ m_cmdType = value; }
		}

		/// <summary>
		/// Get/Set CodeGroup
		/// </summary>
		public uint CodeGroup
		{
			// Zero is written on entering and on leaving the learning page, so commands there are
			// fetched, and used at finish, under code group 0.
			get{ return m_codeGroup; }
			set{ m_codeGroup = value; }
		}

        /// <summary>
        /// Get/Set Template
        /// </summary>
        public string Template
        {
            // Holds filePreview.SelectedFile as captured when leaving the template page; the
            // finish handler imports it.
            get { return m_template; }
            set { m_template = value; }
        }

		#endregion

        /// <summary>
        /// True until the template page is first entered; LoadTemplatePage then runs once, and
        /// later entries only re-check whether a file is still selected.
        /// </summary>
        private bool m_bNeedInitTemplatePage = true;

		#region Constructor
		public FrmAutoBuild()
		{
			InitializeComponent();
		}
		#endregion

        #region Designer Code

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAutoBuild));
            this.ilWizard = new System.Windows.Forms.ImageList(this.components);
            this.wizard = new SelvaRa.Wizard();
            this.wizardPageWelcome = new SelvaRa.WizardPage();
            this.lblWelcome = new System.Windows.Forms.Label();
            this.wizardPageManufacture = new SelvaRa.WizardPage();
            this.cmbManufactures = new System.Windows.Forms.ComboBox();
            this.lblManufacturer = new System.Windows.Forms.Label();
            this.wizardPageDevice = new SelvaRa.WizardPage();
            this.filePreview = new SelvaRa.FilePreview();
            this.cmbDevices = new System.Windows.Forms.ComboBox();
            this.lblDevice = new System.Windows.Forms.Label();
            this.wizardPageTemplate = new SelvaRa.WizardPage();
            this.wizardPageLearning = new SelvaRa.WizardPage();
            this.txbDeviceModel = new System.Windows.Forms.TextBox();
            this.lblDeviceModel = new System.Windows.Forms.Label();
            this.grpLearning = new System.Windows.Forms.GroupBox();
            this.btnRenameLearning = new System.Windows.Forms.Button();
            this.lsvLearningCmds = new System.Windows.Forms.ListView();
            this.btnAddLearning = new System.Windows.Forms.Button();
            this.btnDeleteLearning = new System.Windows.Forms.Button();
            this.btnLearn = new System.Windows.Forms.Button();
            this.btnTestLearning = new System.Windows.Forms.Button();
            this.lblType = new System.Windows.Forms.Label();
            this.cmbCmdType = new System.Windows.Forms.ComboBox();
            this.wizardPageFinish = new SelvaRa.WizardPage();
            this.lblFinish1 = new System.Windows.Forms.Label();
            this.wizardPagePalette = new SelvaRa.WizardPage();
            this.grpCodeGroup = new System.Windows.Forms.GroupBox();
            this.lsbCmdGroups = new System.Windows.Forms.ListBox();
            this.chkNoCodes = new System.Windows.Forms.CheckBox();
            this.lblCommands = new System.Windows.Forms.Label();
            this.cmbCommands = new System.Windows.Forms.ComboBox();
            this.btnTest = new System.Windows.Forms.Button();
            this.wizard.InnerPage.SuspendLayout();
            this.wizardPageWelcome.SuspendLayout();
            this.wizardPageManufacture.SuspendLayout();
            this.wizardPageDevice.SuspendLayout();
            this.wizardPageLearning.SuspendLayout();
            this.grpLearning.SuspendLayout();
            this.wizardPageFinish.SuspendLayout();
            this.wizardPagePalette.SuspendLayout();
            this.grpCodeGroup.SuspendLayout();
            this.SuspendLayout();
            // ilWizard
            this.ilWizard.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilWizard.ImageStream")));
            this.ilWizard.TransparentColor = System.Drawing.Color.Magenta;
            this.ilWizard.Images.SetKeyName(0, "");
            this.ilWizard.Images.SetKeyName(1, "");
            this.ilWizard.Images.SetKeyName(2, "");
            this.ilWizard.Images.SetKeyName(3, "");
            // wizard
            this.wizard.BackButtonCausesValidation = false;
            this.wizard.BackButtonTabIndex = 0;
            this.wizard.BackButtonTabStop = false;
            this.wizard.BackButtonText = null;
            this.wizard.BackButtonWidth = 0;
            this.wizard.BackColor = System.Drawing.SystemColors.Control;
            this.wizard.ButtonFlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.wizard.ButtonHeight = 0;
            this.wizard.CancelButtonCausesValidation = false;
            this.wizard.CancelButtonTabIndex = 0;
            this.wizard.CancelButtonTabStop = false;
            this.wizard.CancelButtonText = null;
            this.wizard.CancelButtonWidth = 0;
            this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizard.FinishButtonAlwaysVisible = false;
            this.wizard.FinishButtonCausesValidation = false;
            this.wizard.FinishButtonTabIndex = 0;
            this.wizard.FinishButtonTabStop = false;
            this.wizard.FinishButtonText = null;
            this.wizard.FinishButtonWidth = 0;
            this.wizard.FooterHeight = 0;
            this.wizard.FormAcceptButton = SelvaRa.Wizard.eWizardFormAcceptButton.FinishAndNext;
            this.wizard.FormCancelButton = SelvaRa.Wizard.eWizardFormCancelButton.Cancel;
            this.wizard.Header.BackColor = System.Drawing.Color.White;
            this.wizard.HeaderDescriptionIndent = 0;
            this.wizard.HeaderHeight = 0;
            this.wizard.HeaderImage = null;
            this.wizard.HeaderImageSize = new System.Drawing.Size(0, 0);
            this.wizard.HeaderImageVisible = false;
            this.wizard.HeaderTitleIndent = 0;
            this.wizard.HelpButtonCausesValidation = false;
            this.wizard.HelpButtonTabIndex = 0;
            this.wizard.HelpButtonTabStop = false;
            this.wizard.HelpButtonText = null;
            this.wizard.HelpButtonVisible = false;
            this.wizard.HelpButtonWidth = 0;
            this.wizard.InnerPage.BackColor = System.Drawing.SystemColors.Control;
            this.wizard.InnerPage.Controls.Add(this.wizardPageDevice);
            this.wizard.InnerPage.Controls.Add(this.wizardPageManufacture);
            this.wizard.InnerPage.Controls.Add(this.wizardPageWelcome);
            this.wizard.InnerPage.Controls.Add(this.wizardPageTemplate);
            this.wizard.InnerPage.Controls.Add(this.wizardPageLearning);
            this.wizard.InnerPage.Controls.Add(this.wizardPageFinish);
            this.wizard.InnerPage.Controls.Add(this.wizardPagePalette);
            this.wizard.Location = new System.Drawing.Point(0, 0);
            this.wizard.Name = "wizard";
            this.wizard.NextButtonCausesValidation = false;
            this.wizard.NextButtonTabIndex = 0;
            this.wizard.NextButtonTabStop = false;
            this.wizard.NextButtonText = null;
            this.wizard.NextButtonWidth = 0;
            this.wizard.PageChangeDisableButtons = false;
            this.wizard.PageChangeWaitCursor = false;
            this.wizard.SelectedPageIndex = 2;
            this.wizard.Size = new System.Drawing.Size(532, 415);
            this.wizard.TabIndex = 0;
            this.wizard.WizardPages.AddRange(new SelvaRa.WizardPage[] {
                this.wizardPageWelcome,
                this.wizardPageManufacture,
                this.wizardPageDevice,
                this.wizardPageTemplate,
                this.wizardPagePalette,
                this.wizardPageFinish,
                this.wizardPageLearning});
            this.wizard.WizardPageChanged += new SelvaRa.Wizard.PageChangedEventHandler(this.Wizard_WizardPageChanged);
            this.wizard.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.Wizard_FinishButtonClick);
            this.wizard.WizardPageChanging += new SelvaRa.Wizard.PageChangingEventHandler(this.Wizard_WizardPageChanging);
            this.wizard.CancelButtonClick += new System.ComponentModel.CancelEventHandler(this.Wizard_CancelButtonClick);
            // wizardPageWelcome
            this.wizardPageWelcome.AntiAlias = false;
            this.wizardPageWelcome.BackButtonEnabled = false;
            this.wizardPageWelcome.BackColor = System.Drawing.SystemColors.Control;
            this.wizardPageWelcome.BackgroundImage = DragonGUI.Properties.Resources.dragonlogo;
            this.wizardPageWelcome.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.wizardPageWelcome.CanvasColor = System.Drawing.Color.Empty;
            this.wizardPageWelcome.ClientTextRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.wizardPageWelcome.Controls.Add(this.lblWelcome);
            this.wizardPageWelcome.DialogResult = System.Windows.Forms.DialogResult.None;
            this.wizardPageWelcome.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageWelcome.FormCaption = null;
            this.wizardPageWelcome.HelpButtonEnabled = false;
            this.wizardPageWelcome.HelpButtonVisible = false;
            this.wizardPageWelcome.InteriorPage = false;
            this.wizardPageWelcome.Location = new System.Drawing.Point(0, 0);
            this.wizardPageWelcome.Name = "wizardPageWelcome";
            this.wizardPageWelcome.PageDescription = null;
            this.wizardPageWelcome.PageHeaderImage = null;
            this.wizardPageWelcome.PageTitle = null;
            this.wizardPageWelcome.ShowFocusRectangle = false;
            this.wizardPageWelcome.Size = new System.Drawing.Size(532, 367);
            this.wizardPageWelcome.TabIndex = 0;
            this.wizardPageWelcome.TextDockConstrained = false;
            this.wizardPageWelcome.ThemeAware = false;
            // lblWelcome
            this.lblWelcome.AutoSize = true;
            this.lblWelcome.BackColor = System.Drawing.Color.Transparent;
            this.lblWelcome.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblWelcome.ForeColor = System.Drawing.Color.Black;
            this.lblWelcome.Location = new System.Drawing.Point(12, 9);
            this.lblWelcome.Name = "lblWelcome";
            this.lblWelcome.Size = new System.Drawing.Size(173, 25);
            this.lblWelcome.TabIndex = 1;
            this.lblWelcome.Text = "AutoBuild Wizard";
            // wizardPageManufacture
            this.wizardPageManufacture.AntiAlias = false;
            this.wizardPageManufacture.BackButtonEnabled = true;
            this.wizardPageManufacture.CanvasColor = System.Drawing.Color.Empty;
            this.wizardPageManufacture.ClientTextRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.wizardPageManufacture.Controls.Add(this.cmbManufactures);
            this.wizardPageManufacture.Controls.Add(this.lblManufacturer);
            this.wizardPageManufacture.DialogResult = System.Windows.Forms.DialogResult.None;
            this.wizardPageManufacture.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageManufacture.FormCaption = null;
            this.wizardPageManufacture.HelpButtonEnabled = false;
            this.wizardPageManufacture.HelpButtonVisible = false;
            this.wizardPageManufacture.InteriorPage = true;
            this.wizardPageManufacture.Location = new System.Drawing.Point(0, 0);
            this.wizardPageManufacture.Name = "wizardPageManufacture";
            this.wizardPageManufacture.PageDescription = "Which Manufacturer would you like to use?";
            this.wizardPageManufacture.PageHeaderImage = null;
            this.wizardPageManufacture.PageTitle = "Manufacturer";
            this.wizardPageManufacture.ShowFocusRectangle = false;
            this.wizardPageManufacture.Size = new System.Drawing.Size(532, 367);
            this.wizardPageManufacture.TabIndex = 1;
            this.wizardPageManufacture.TextDockConstrained = false;
            this.wizardPageManufacture.ThemeAware = false;
            // cmbManufactures
            this.cmbManufactures.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbManufactures.FormattingEnabled = true;
            this.cmbManufactures.Location = new System.Drawing.Point(208, 65);
            this.cmbManufactures.MaxDropDownItems = 15;
            this.cmbManufactures.Name = "cmbManufactures";
            this.cmbManufactures.Size = new System.Drawing.Size(180, 21);
            this.cmbManufactures.TabIndex = 5;
            // lblManufacturer
            this.lblManufacturer.AutoSize = true;
            this.lblManufacturer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblManufacturer.Location = new System.Drawing.Point(114, 67);
            this.lblManufacturer.Name = "lblManufacturer";
            this.lblManufacturer.Size = new System.Drawing.Size(73, 13);
            this.lblManufacturer.TabIndex = 4;
            this.lblManufacturer.Text = "Manufacturer:";
            // wizardPageDevice
            this.wizardPageDevice.AntiAlias = false;
            this.wizardPageDevice.BackButtonEnabled = true;
            this.wizardPageDevice.CanvasColor = System.Drawing.Color.Empty;
            this.wizardPageDevice.ClientTextRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.wizardPageDevice.Controls.Add(this.cmbDevices);
            this.wizardPageDevice.Controls.Add(this.lblDevice);
            this.wizardPageDevice.DialogResult = System.Windows.Forms.DialogResult.None;
            this.wizardPageDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageDevice.FormCaption = null;
            this.wizardPageDevice.HelpButtonEnabled = false;
            this.wizardPageDevice.HelpButtonVisible = false;
            this.wizardPageDevice.InteriorPage = true;
            this.wizardPageDevice.Location = new System.Drawing.Point(0, 0);
            this.wizardPageDevice.Name = "wizardPageDevice";
            this.wizardPageDevice.PageDescription = "Which Device would you like to choose?";
            this.wizardPageDevice.PageHeaderImage = null;
            this.wizardPageDevice.PageTitle = "Device";
            this.wizardPageDevice.ShowFocusRectangle = false;
            this.wizardPageDevice.Size = new System.Drawing.Size(532, 290);
            this.wizardPageDevice.TabIndex = 2;
            this.wizardPageDevice.TextDockConstrained = false;
            this.wizardPageDevice.ThemeAware = false;
            // filePreview
            this.filePreview.ClientEngine = null;
            this.filePreview.Location = new System.Drawing.Point(30, 17);
            this.filePreview.Name = "filePreview";
            this.filePreview.Size = new System.Drawing.Size(472, 257);
            this.filePreview.TabIndex = 0;
            this.filePreview.TemplateItemMouseClick += new System.EventHandler(this.filePreview_TemplateItemMouseClick);
            // cmbDevices
            this.cmbDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDevices.FormattingEnabled = true;
            this.cmbDevices.Location = new System.Drawing.Point(208, 65);
            this.cmbDevices.MaxDropDownItems = 15;
            this.cmbDevices.Name = "cmbDevices";
            this.cmbDevices.Size = new System.Drawing.Size(180, 21);
            this.cmbDevices.TabIndex = 6;
            // lblDevice
            this.lblDevice.AutoSize = true;
            this.lblDevice.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblDevice.Location = new System.Drawing.Point(145, 67);
            this.lblDevice.Name = "lblDevice";
            this.lblDevice.Size = new System.Drawing.Size(44, 13);
            this.lblDevice.TabIndex = 5;
            this.lblDevice.Text = "Device:";
            // wizardPageTemplate
            this.wizardPageTemplate.AntiAlias = false;
            this.wizardPageTemplate.BackButtonEnabled = true;
            this.wizardPageTemplate.CanvasColor = System.Drawing.Color.Empty;
            this.wizardPageTemplate.ClientTextRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.wizardPageTemplate.Controls.Add(this.filePreview);
            this.wizardPageTemplate.DialogResult = System.Windows.Forms.DialogResult.None;
            this.wizardPageTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageTemplate.FormCaption = null;
            this.wizardPageTemplate.HelpButtonEnabled = false;
            this.wizardPageTemplate.HelpButtonVisible = false;
            this.wizardPageTemplate.InteriorPage = true;
            this.wizardPageTemplate.Location = new System.Drawing.Point(0, 0);
            this.wizardPageTemplate.Name = "wizardPageTemplate";
            this.wizardPageTemplate.PageDescription = "Which Template do you want?";
            this.wizardPageTemplate.PageHeaderImage = null;
            this.wizardPageTemplate.PageTitle = "Graphic Template";
            this.wizardPageTemplate.ShowFocusRectangle = false;
            this.wizardPageTemplate.Size = new System.Drawing.Size(532, 290);
            this.wizardPageTemplate.TabIndex = 3;
            this.wizardPageTemplate.TextDockConstrained = false;
            this.wizardPageTemplate.ThemeAware = false;
            // wizardPageLearning
            this.wizardPageLearning.AntiAlias = false;
            this.wizardPageLearning.BackButtonEnabled = true;
            this.wizardPageLearning.CanvasColor = System.Drawing.Color.Empty;
            this.wizardPageLearning.ClientTextRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.wizardPageLearning.Controls.Add(this.txbDeviceModel);
            this.wizardPageLearning.Controls.Add(this.lblDeviceModel);
            this.wizardPageLearning.Controls.Add(this.grpLearning);
            this.wizardPageLearning.Controls.Add(this.lblType);
            this.wizardPageLearning.Controls.Add(this.cmbCmdType);
            this.wizardPageLearning.DialogResult = System.Windows.Forms.DialogResult.None;
            this.wizardPageLearning.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageLearning.FormCaption = null;
            this.wizardPageLearning.HelpButtonEnabled = false;
            this.wizardPageLearning.HelpButtonVisible = false;
            this.wizardPageLearning.InteriorPage = true;
            this.wizardPageLearning.Location = new System.Drawing.Point(0, 0);
            this.wizardPageLearning.Name = "wizardPageLearning";
            this.wizardPageLearning.PageDescription = "Input a model and select a command type that you would like to learn.";
            this.wizardPageLearning.PageHeaderImage = null;
            this.wizardPageLearning.PageTitle = "Learning";
            this.wizardPageLearning.ShowFocusRectangle = false;
            this.wizardPageLearning.Size = new System.Drawing.Size(532, 290);
            this.wizardPageLearning.TabIndex = 6;
            this.wizardPageLearning.TextDockConstrained = false;
            this.wizardPageLearning.ThemeAware = false;
            // txbDeviceModel
            this.txbDeviceModel.Location = new System.Drawing.Point(108, 28);
            this.txbDeviceModel.Name = "txbDeviceModel";
            this.txbDeviceModel.Size = new System.Drawing.Size(148, 20);
            this.txbDeviceModel.TabIndex = 10;
            this.txbDeviceModel.Validating += new System.ComponentModel.CancelEventHandler(this.txbDeviceModel_Validating);
            // lblDeviceModel
            this.lblDeviceModel.AutoSize = true;
            this.lblDeviceModel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblDeviceModel.Location = new System.Drawing.Point(12, 33);
            this.lblDeviceModel.Name = "lblDeviceModel";
            this.lblDeviceModel.Size = new System.Drawing.Size(79, 13);
            this.lblDeviceModel.TabIndex = 9;
            this.lblDeviceModel.Text = "Device Model :";
            // grpLearning
            this.grpLearning.Controls.Add(this.btnRenameLearning);
            this.grpLearning.Controls.Add(this.lsvLearningCmds);
            this.grpLearning.Controls.Add(this.btnAddLearning);
            this.grpLearning.Controls.Add(this.btnDeleteLearning);
            this.grpLearning.Controls.Add(this.btnLearn);
            this.grpLearning.Controls.Add(this.btnTestLearning);
            this.grpLearning.Location = new System.Drawing.Point(23, 66);
            this.grpLearning.Name = "grpLearning";
            this.grpLearning.Size = new System.Drawing.Size(486, 217);
            this.grpLearning.TabIndex = 0;
            this.grpLearning.TabStop = false;
            this.grpLearning.Text = "Commands";
            // btnRenameLearning
            this.btnRenameLearning.Location = new System.Drawing.Point(186, 188);
            this.btnRenameLearning.Name = "btnRenameLearning";
            this.btnRenameLearning.Size = new System.Drawing.Size(67, 23);
            this.btnRenameLearning.TabIndex = 13;
            this.btnRenameLearning.Text = "Rename";
            this.btnRenameLearning.UseVisualStyleBackColor = true;
            this.btnRenameLearning.Click += new System.EventHandler(this.btnRenameLearning_Click);
            // lsvLearningCmds
            this.lsvLearningCmds.LabelEdit = true;
            this.lsvLearningCmds.Location = new System.Drawing.Point(14, 19);
            this.lsvLearningCmds.MultiSelect = false;
            this.lsvLearningCmds.Name = "lsvLearningCmds";
            this.lsvLearningCmds.Size = new System.Drawing.Size(458, 163);
            this.lsvLearningCmds.SmallImageList = this.ilWizard;
            this.lsvLearningCmds.TabIndex = 12;
            this.lsvLearningCmds.UseCompatibleStateImageBehavior = false;
            this.lsvLearningCmds.View = System.Windows.Forms.View.List;
            this.lsvLearningCmds.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.lsvCmds_AfterLabelEdit);
            // btnAddLearning
            this.btnAddLearning.Location = new System.Drawing.Point(113, 188);
            this.btnAddLearning.Name = "btnAddLearning";
            this.btnAddLearning.Size = new System.Drawing.Size(67, 23);
            this.btnAddLearning.TabIndex = 11;
            this.btnAddLearning.Text = "Add";
            this.btnAddLearning.UseVisualStyleBackColor = true;
            this.btnAddLearning.Click += new System.EventHandler(this.btnAddLearning_Click);
            // btnDeleteLearning
            this.btnDeleteLearning.Location = new System.Drawing.Point(259, 188);
            this.btnDeleteLearning.Name = "btnDeleteLearning";
            this.btnDeleteLearning.Size = new System.Drawing.Size(67, 23);
            this.btnDeleteLearning.TabIndex = 10;
            this.btnDeleteLearning.Text = "Delete";
            this.btnDeleteLearning.UseVisualStyleBackColor = true;
            this.btnDeleteLearning.Click += new System.EventHandler(this.btnDeleteLearning_Click);
            // btnLearn
            this.btnLearn.Location = new System.Drawing.Point(332, 188);
            this.btnLearn.Name = "btnLearn";
            this.btnLearn.Size = new System.Drawing.Size(67, 23);
            this.btnLearn.TabIndex = 9;
            this.btnLearn.Text = "Learn";
            this.btnLearn.UseVisualStyleBackColor = true;
            this.btnLearn.Click += new System.EventHandler(this.btnLearn_Click);
            // btnTestLearning
            this.btnTestLearning.Location = new System.Drawing.Point(405, 188);
            this.btnTestLearning.Name = "btnTestLearning";
            this.btnTestLearning.Size = new System.Drawing.Size(67, 23);
            this.btnTestLearning.TabIndex = 8;
            this.btnTestLearning.Text = "Test";
            this.btnTestLearning.UseVisualStyleBackColor = true;
            this.btnTestLearning.Click += new System.EventHandler(this.btnTestLearning_Click);
            // lblType
            this.lblType.AutoSize = true;
            this.lblType.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.lblType.Location = new System.Drawing.Point(279, 29);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(87, 13);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "Command Type :";
            // cmbCmdType
            this.cmbCmdType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCmdType.FormattingEnabled = true;
            this.cmbCmdType.Items.AddRange(new object[] {
                "HEX",
                "RS232",
                "IR"});
            this.cmbCmdType.Location = new System.Drawing.Point(385, 27);
            this.cmbCmdType.Name = "cmbCmdType";
            this.cmbCmdType.Size = new System.Drawing.Size(124, 21);
            this.cmbCmdType.TabIndex = 1;
            this.cmbCmdType.SelectedIndexChanged += new System.EventHandler(this.cmbCmdType_SelectedIndexChanged);
            // wizardPageFinish
            this.wizardPageFinish.AntiAlias = false;
            this.wizardPageFinish.BackButtonEnabled = true;
            this.wizardPageFinish.BackColor = System.Drawing.SystemColors.Control;
            this.wizardPageFinish.BackgroundImage = DragonGUI.Properties.Resources.dragonlogo;
            this.wizardPageFinish.CanvasColor = System.Drawing.Color.Empty;
            this.wizardPageFinish.ClientTextRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.wizardPageFinish.Controls.Add(this.lblFinish1);
            this.wizardPageFinish.DialogResult = System.Windows.Forms.DialogResult.None;
            this.wizardPageFinish.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPageFinish.FinishButtonEnabled = true;
            this.wizardPageFinish.FormCaption = null;
            this.wizardPageFinish.HelpButtonEnabled = false;
            this.wizardPageFinish.HelpButtonVisible = false;
            this.wizardPageFinish.InteriorPage = false;
            this.wizardPageFinish.Location = new System.Drawing.Point(0, 0);
            this.wizardPageFinish.Name = "wizardPageFinish";
            this.wizardPageFinish.NextButtonEnabled = false;
            this.wizardPageFinish.NextButtonVisible = false;
            this.wizardPageFinish.PageDescription = null;
            this.wizardPageFinish.PageHeaderImage = null;
            this.wizardPageFinish.PageTitle = null;
            this.wizardPageFinish.ShowFocusRectangle = false;
            this.wizardPageFinish.Size = new System.Drawing.Size(532, 290);
            this.wizardPageFinish.TabIndex = 5;
            this.wizardPageFinish.TextDockConstrained = false;
            this.wizardPageFinish.ThemeAware = false;
            // lblFinish1
            this.lblFinish1.AutoSize = true;
            this.lblFinish1.BackColor = System.Drawing.Color.Transparent;
            this.lblFinish1.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblFinish1.ForeColor = System.Drawing.Color.Black;
            this.lblFinish1.Location = new System.Drawing.Point(12, 9);
            this.lblFinish1.Name = "lblFinish1";
            this.lblFinish1.Size = new System.Drawing.Size(216, 25);
            this.lblFinish1.TabIndex = 2;
            this.lblFinish1.Text = "AutoBuild Completed!";
            // wizardPagePalette
            this.wizardPagePalette.AntiAlias = false;
            this.wizardPagePalette.BackButtonEnabled = true;
            this.wizardPagePalette.CanvasColor = System.Drawing.Color.Empty;
            this.wizardPagePalette.ClientTextRectangle = new System.Drawing.Rectangle(0, 0, 0, 0);
            this.wizardPagePalette.Controls.Add(this.grpCodeGroup);
            this.wizardPagePalette.Controls.Add(this.chkNoCodes);
            this.wizardPagePalette.Controls.Add(this.lblCommands);
            this.wizardPagePalette.Controls.Add(this.cmbCommands);
            this.wizardPagePalette.Controls.Add(this.btnTest);
            this.wizardPagePalette.DialogResult = System.Windows.Forms.DialogResult.None;
            this.wizardPagePalette.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wizardPagePalette.FormCaption = null;
            this.wizardPagePalette.HelpButtonEnabled = false;
            this.wizardPagePalette.HelpButtonVisible = false;
            this.wizardPagePalette.InteriorPage = true;
            this.wizardPagePalette.Location = new System.Drawing.Point(0, 0);
            this.wizardPagePalette.Name = "wizardPagePalette";
            this.wizardPagePalette.PageDescription = "Choose a commands group which works for your device.";
            this.wizardPagePalette.PageHeaderImage = null;
            this.wizardPagePalette.PageTitle = "Commands and Codes";
            this.wizardPagePalette.ShowFocusRectangle = false;
            this.wizardPagePalette.Size = new System.Drawing.Size(532, 290);
            this.wizardPagePalette.TabIndex = 4;
            this.wizardPagePalette.TextDockConstrained = false;
            this.wizardPagePalette.ThemeAware = false;
            // grpCodeGroup
            this.grpCodeGroup.Controls.Add(this.lsbCmdGroups);
            this.grpCodeGroup.Location = new System.Drawing.Point(131, 46);
            this.grpCodeGroup.Name = "grpCodeGroup";
            this.grpCodeGroup.Size = new System.Drawing.Size(271, 130);
            this.grpCodeGroup.TabIndex = 12;
            this.grpCodeGroup.TabStop = false;
            this.grpCodeGroup.Text = "Command Group";
            // lsbCmdGroups
            this.lsbCmdGroups.FormattingEnabled = true;
            this.lsbCmdGroups.Location = new System.Drawing.Point(18, 18);
            this.lsbCmdGroups.Name = "lsbCmdGroups";
            this.lsbCmdGroups.Size = new System.Drawing.Size(235, 95);
            this.lsbCmdGroups.TabIndex = 0;
            this.lsbCmdGroups.SelectedIndexChanged += new System.EventHandler(this.lsbCmdGroups_SelectedIndexChanged);
            // chkNoCodes
            this.chkNoCodes.AutoSize = true;
            this.chkNoCodes.Location = new System.Drawing.Point(159, 256);
            this.chkNoCodes.Name = "chkNoCodes";
            this.chkNoCodes.Size = new System.Drawing.Size(214, 17);
            this.chkNoCodes.TabIndex = 10;
            this.chkNoCodes.Text = "None of the codes controlled my device";
            this.chkNoCodes.UseVisualStyleBackColor = true;
            // lblCommands
            this.lblCommands.AutoSize = true;
            this.lblCommands.Location = new System.Drawing.Point(128, 199);
            this.lblCommands.Name = "lblCommands";
            this.lblCommands.Size = new System.Drawing.Size(65, 13);
            this.lblCommands.TabIndex = 9;
            this.lblCommands.Text = "Commands :";
            // cmbCommands
            this.cmbCommands.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCommands.FormattingEnabled = true;
            this.cmbCommands.Location = new System.Drawing.Point(211, 191);
            this.cmbCommands.Name = "cmbCommands";
            this.cmbCommands.Size = new System.Drawing.Size(191, 21);
            this.cmbCommands.TabIndex = 8;
            // btnTest
            this.btnTest.Location = new System.Drawing.Point(211, 227);
            this.btnTest.Name = "btnTest";
            this.btnTest.Size = new System.Drawing.Size(94, 23);
            this.btnTest.TabIndex = 7;
            this.btnTest.Text = "TEST";
            this.btnTest.UseVisualStyleBackColor = true;
            this.btnTest.Click += new System.EventHandler(this.btnTest_Click);
            // FrmAutoBuild
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(532, 415);
            this.Controls.Add(this.wizard);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmAutoBuild";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Auto Build";
            this.wizard.InnerPage.ResumeLayout(false);
            this.wizardPageWelcome.ResumeLayout(false);
            this.wizardPageWelcome.PerformLayout();
            this.wizardPageManufacture.ResumeLayout(false);
            this.wizardPageManufacture.PerformLayout();
            this.wizardPageDevice.ResumeLayout(false);
            this.wizardPageDevice.PerformLayout();
            this.wizardPageLearning.ResumeLayout(false);
            this.wizardPageLearning.PerformLayout();
            this.grpLearning.ResumeLayout(false);
            this.wizardPageFinish.ResumeLayout(false);
            this.wizardPageFinish.PerformLayout();
            this.wizardPagePalette.ResumeLayout(false);
            this.wizardPagePalette.PerformLayout();
            this.grpCodeGroup.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
		
        #region EventHandlers
        
        private void Wizard_FinishButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {

			// Only a CDETxnEngineSP4 supports the import and fill; with any other engine the click
			// does nothing and the dialog stays open.
			CDETxnEngineSP4 engine = TxnEngine as CDETxnEngineSP4;
			if (engine != null)
			{
				List<GUIGTL> glist = engine.ImportTemplate(Template, engine.CurrentPage);

				// A null or empty import ends the dialog with Abort before any command is fetched;
				// for a modally shown form, setting DialogResult closes it.
				if (glist == null || glist.Count == 0)
				{
					DialogResult = DialogResult.Abort;
					return;
				}

				// These are the commands chosen on the palette page, or, after the learning page,
				// the commands of the combo's type in code group 0.
				List<GUIBCICommand> cmdList = BCIEngine.GetCommands(Manufacturer, Device, CommandType,
					CodeGroup, false);

				// AutoFill pairs the template's graphic items with the commands; the page is then
				// redrawn, and the base unit control, when present, is asked to refresh it.
				engine.AutoFill(glist, cmdList);

				engine.DisplayPage(engine.CurrentPage);
                
                if (BaseUnitControl != null)
                    BaseUnitControl.RaiseRefreshPageEvent(engine.CurrentPage);

                DialogResult = DialogResult.OK;
				Close();
			}      
        
        }
        
        private void Wizard_CancelButtonClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
        
            // Answering No leaves the wizard open on its current page; Yes ends it with Abort.
            if (System.Windows.Forms.DialogResult.Yes == MessageBox.Show("Are you sure you want to quit?", "Wizard", 
                System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question))
            {
                DialogResult = DialogResult.Abort;
                this.Close();
            }
        }
        
        private void Wizard_WizardPageChanging(SelvaRa.WizardPage prePage, 
			ref SelvaRa.WizardPage nextPage, SelvaRa.Wizard.NavigationType type)
        {
            if (prePage != null)
            {
                /*
                 * To avoid the initialization looping between Device and Learning pages, we separate
                 * the groups of page navigation to Next and Back. When click Next button, the 
                 * new command set for learning device will be created when the new device name is not
                 * existed in learning database or update the command setting with the new device name
                 * if the new device is existed. When click Back button to go back to the device page, 
                 * any new command will not be created in this case ( for fast navigation ).
                 */
				if (type == SelvaRa.Wizard.NavigationType.Next)
				{
					// On Next, each page's selection is copied into the properties before the page
					// is left. nextPage is replaced where the list order Welcome, Manufacture,
					// Device, Template, Palette, Finish, Learning does not fit.
					if (prePage == wizardPageManufacture)
					{
						Manufacturer = cmbManufactures.Text;
					}
					else if (prePage == wizardPageDevice)
					{
						Device = cmbDevices.Text;
					}
					else if (prePage == wizardPageTemplate)
					{
						Template = filePreview.SelectedFile;

						// With no command bucket for the pair there is nothing to choose on the
						// palette page, so the user goes straight to learning.
						if (!HasValidCommands(Manufacturer, Device))
						{
							nextPage = wizardPageLearning;
						}
					}
					else if (prePage == wizardPagePalette)
					{
						// A checked box overrides the selected group and sends the user to
						// learning; otherwise the selected group's type and code group become the
						// ones the finish handler uses.
						if (chkNoCodes.Checked)
						{
							// go to learning page.
							nextPage = wizardPageLearning;
						}
						else
						{
							// set the code group.
							CommandGroup group = lsbCmdGroups.SelectedItem as CommandGroup;
							if (group != null)
							{
								CodeGroup = group.CodeGroup;
								CommandType = group.Type;
							}
						}
					}
					else if (prePage == wizardPageLearning)
					{
						// Learned commands are stored first, then type and code group are set for
						// the finish handler. Finish is forced because Learning comes after Finish
						// in the page list.
						SaveLearnedCommands();
						CodeGroup = 0;
						CommandType = GetCmdTypeFromString(cmbCmdType.Text);
						nextPage = wizardPageFinish;
					}
				}
				else if (type == SelvaRa.Wizard.NavigationType.Back)
				{
					// Saving before the check lets commands just learned count toward
					// HasValidCommands, so Back goes to the palette page once the pair has
					// buckets, and to the template page otherwise.
					if (prePage == wizardPageLearning)
					{
						SaveLearnedCommands();

						if (HasValidCommands(Manufacturer, Device))
						{
							// go to choosing command group page.
							nextPage = wizardPagePalette;
						}
						else
						{
							// there is no command in the retrieved command groups, choose another template.
							nextPage = wizardPageTemplate;
						}
					}
					else if (prePage == wizardPageFinish && chkNoCodes.Checked)
					{
						// When the no-codes box is checked, Back from Finish returns to learning
						// instead of the palette page before it.
						nextPage = wizardPageLearning;
					}
				}
            }
        }
        
        private void Wizard_WizardPageChanged(SelvaRa.WizardPage prePage, 
			SelvaRa.Wizard.NavigationType type)
        {
            if (prePage != null)
            {
				if (type == SelvaRa.Wizard.NavigationType.Next)
				{
					if (wizard.SelectedPage == wizardPageManufacture)
					{
						LoadManufacturePage();
					}
					else if (wizard.SelectedPage == wizardPageDevice)
					{
						LoadDevicePage();
					}
					else if (wizard.SelectedPage == wizardPageTemplate)
					{
                        // The first entry loads the template list and disables Next until a
                        // template is clicked; later entries keep the list and enable Next only if
                        // a file is still selected. Each change to NextButtonEnabled is followed
                        // by wizard.UpdateData().
                        if (m_bNeedInitTemplatePage)
                        {
                            m_bNeedInitTemplatePage = false;
						    LoadTemplatePage();
                            this.wizardPageTemplate.NextButtonEnabled = false;
                            this.wizard.UpdateData();
                        }
                        else
                        {
                            this.wizardPageTemplate.NextButtonEnabled = 
                                ((this.filePreview.SelectedFile != null) && (this.filePreview.SelectedFile.Length > 0));
                            this.wizard.UpdateData();
                        }
					}
					else if (wizard.SelectedPage == wizardPagePalette)
					{
						LoadPalettePage();
					}
					else if (wizard.SelectedPage == wizardPageFinish)
					{
						LoadFinishPage();
					}
					else if (wizard.SelectedPage == wizardPageLearning)
					{
						LoadLearningPage();

						// Next stays disabled until learning yields command buckets for the pair;
						// btnLearn_Click and btnDeleteLearning_Click set it again.
						if (!HasValidCommands(Manufacturer, Device))
						{
							// Could not find valid commands, must learn some before proceeding.
							this.wizardPageLearning.NextButtonEnabled = false;
							this.wizard.UpdateData();

							MessageBox.Show(this, "The currently selected manufacturer and device do not contain working commands.\nPlease add and learn commands as necessary.", 
								this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
				}
				else if (type == SelvaRa.Wizard.NavigationType.Back)
				{
					// Returning from learning reloads the groups, which picks up newly saved
					// commands and clears the no-codes box.
					if (wizard.SelectedPage == wizardPagePalette && prePage == wizardPageLearning)
					{
						LoadPalettePage();
					}
				}
            }
        }

		private void LoadManufacturePage()
		{
			using (WaitCursor cur = new WaitCursor())
			{
				// load wizardPageManufacture page
				cmbManufactures.Items.Clear();

				cmbManufactures.SuspendLayout();
				// Only brands with commands of the engine's supported types are listed. Selecting
				// index 0 means cmbManufactures.Text, read when the page is left, names a brand
				// whenever the list is not empty.
				cmbManufactures.Items.AddRange(BCIEngine.GetBrands(TxnEngine.SupportedCommandTypes, false).ToArray());

				if (cmbManufactures.Items.Count > 0)
					cmbManufactures.SelectedIndex = 0;

				cmbManufactures.ResumeLayout();

				Cursor = Cursors.Default;
			}
		}

		private void LoadDevicePage()
		{
			using (WaitCursor cur = new WaitCursor())
			{
				// load wizardPageDevice page
				cmbDevices.Items.Clear();

				cmbDevices.SuspendLayout();
				// Devices are filtered by the Manufacturer captured on the previous page;
				// txbDeviceModel_Validating also calls this to show a newly added device.
				cmbDevices.Items.AddRange(BCIEngine.GetComponents(Manufacturer, TxnEngine.SupportedCommandTypes, false).ToArray());

				if (cmbDevices.Items.Count > 0)
					cmbDevices.SelectedIndex = 0;

				cmbDevices.ResumeLayout();
			}
		}

        /// <summary>
        /// Appends the subfolder of the base unit family to the templates folder; for example, any
        /// SPLCD64 variant gives &lt;AppDirectory&gt;\Templates\SPLCD64, and other base unit types
        /// get the templates folder itself.
        /// </summary>
        private string GetTemplatesFolder(BaseUnitType baseUnit)
        {
            string folder = DefaultTemplatesFolder;

            switch (baseUnit)
            {
                case BaseUnitType.SPLCD39_NONXTP:
                case BaseUnitType.SPLCD39_NONXTP_XCEL:
                case BaseUnitType.SPLCD39_XTP:
                case BaseUnitType.SPLCD39_XTP_XCEL:
                    folder += "SPLCD39";
                    break;

                case BaseUnitType.SPLCD64_NONXTP:
                case BaseUnitType.SPLCD64_NONXTP_XCEL:
                case BaseUnitType.SPLCD64_XTP:
                case BaseUnitType.SPLCD64_XTP_XCEL:
                    folder += "SPLCD64";
                    break;

                case BaseUnitType.XTR39_NONXTP:
                    folder += "XTR39";
                    break;
            }

            return folder;
        }

		private void LoadTemplatePage()
		{
			// load wizardPageTemplate page
			if (ClientEngine != null)
			{
				filePreview.ClientEngine = ClientEngine;

                // SupportedBaseUnits is refilled in place before the working directory is set.
                GetCompatibleBaseUnits(ClientEngine.TxnEngine.BaseUnit, filePreview.SupportedBaseUnits);
                				
                filePreview.WorkingDirectory = GetTemplatesFolder(ClientEngine.TxnEngine.BaseUnit);
			}
		}
		
		private void LoadPalettePage()
		{
			lsbCmdGroups.Items.Clear();
			cmbCommands.Items.Clear();

			// Use the manager to retrieve command buckets.
			List<GUICommandBucket> cmdBuckets = BCIEngine.GetCommandBuckets(
				Manufacturer, Device, TxnEngine.SupportedCommandTypes, true);

			// Groups are first collected in bucket order, then moved into the list box with serial
			// and HEX groups in front.
			ArrayList list = new ArrayList();
			uint nNum = 1;
			string name = string.Empty;

			foreach (GUICommandBucket bucket in cmdBuckets)
			{
				if (bucket != null)
				{
					if (bucket.DataType == CommandDataType.SERIAL)
					{
						name = "RS232";
					}
					else if (bucket.DataType == CommandDataType.HEXIR)
					{
						name = "HEX";
					}
					else if (bucket.DataType == CommandDataType.IRCODE || bucket.DataType == CommandDataType.TOGGLEIRCODE)
					{
						// IR code buckets are numbered in order of appearance and show their code
						// group, so the first IR bucket with code group 5 becomes "1 (5)". The
						// counter is shared with unmatched types, which show only the number.
						name = nNum.ToString() + " (" + bucket.CodeGroup.ToString() + ")";
						nNum++;
					}
					else
					{
						name = nNum.ToString();
						nNum++;
					}

					CommandGroup group = new CommandGroup(name, bucket.DataType, bucket.CodeGroup);
					
					list.Add(group);				
				}
			}

            lsbCmdGroups.SuspendLayout();

			foreach (CommandGroup item in list)
			{
				if (item != null)
				{
					// Serial and HEX groups are inserted at index 0, so they come first in reverse
					// order of appearance; buckets IRCODE 5, SERIAL, IRCODE 9 list as RS232, 1
					// (5), 2 (9).
					if (item.Type == CommandDataType.SERIAL || item.Type == CommandDataType.HEXIR)
					{
						lsbCmdGroups.Items.Insert(0, item);
					}
					else
					{
						lsbCmdGroups.Items.Add(item);
					}
				}
			}

            if (lsbCmdGroups.Items.Count > 0)
			{
				// Selecting the first group raises SelectedIndexChanged, which fills the command
				// combo and sets CommandType and CodeGroup; an empty list leaves both unchanged
				// and the combo empty.
				lsbCmdGroups.SelectedIndex = 0;
			}

            lsbCmdGroups.ResumeLayout();

            // Set this on every transition into the palette page.
			chkNoCodes.Checked = false;
		}

		private void LoadFinishPage()
		{
		}

		private void LoadLearningPage()
		{
            // The model box starts as the chosen device, so txbDeviceModel_Validating acts only
            // when the user types a different name.
            txbDeviceModel.Text = Device;
            
            // CodeGroup must be zero before the type combo is filled, because selecting its first
            // entry immediately fetches commands with this code group.
            CodeGroup = 0;

            cmbCmdType.SuspendLayout();
			cmbCmdType.Items.Clear();

			// Only types the learning device can record are offered, in the fixed order IR,
			// Learned IR, HEX IR, RS232; each text must match one in GetCmdTypeFromString.
			if (BCIEngine.get_CanDeviceLearnCmdType(BCIEngine.LearningDevice, CommandDataType.IR))
			{
				cmbCmdType.Items.Add("IR");
			}

			if (BCIEngine.get_CanDeviceLearnCmdType(BCIEngine.LearningDevice, CommandDataType.TOGGLEIR))
			{
				cmbCmdType.Items.Add("Learned IR");
			}

			if (BCIEngine.get_CanDeviceLearnCmdType(BCIEngine.LearningDevice, CommandDataType.HEXIR))
			{
				cmbCmdType.Items.Add("HEX IR");
			}

			if (BCIEngine.get_CanDeviceLearnCmdType(BCIEngine.LearningDevice, CommandDataType.SERIAL))
			{
				cmbCmdType.Items.Add("RS232");
			}

			if (cmbCmdType.Items.Count > 0)
			{
				cmbCmdType.SelectedIndex = 0;
			}
            cmbCmdType.ResumeLayout();
		}

		private void lsbCmdGroups_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			
			CommandGroup group = lsbCmdGroups.SelectedItem as CommandGroup;
			if (group != null)
			{
                cmbCommands.SuspendLayout();
				cmbCommands.Items.Clear();

				List<GUIBCICommand> cmds = BCIEngine.GetCommands(Manufacturer, Device, group.Type, group.CodeGroup, false);

				foreach (GUIBCICommand cmd in cmds)
				{
					// Names containing POWER in any case move to the top, so the default test
					// command is a power command. Several such names end up reversed: VOL UP,
					// POWER ON, POWER OFF lists as POWER OFF, POWER ON, VOL UP.
					if (cmd.Name.ToUpper().Contains("POWER"))
					{
						cmbCommands.Items.Insert(0, cmd);
					}
					else
					{
						cmbCommands.Items.Add(cmd);
					}
				}

				if (cmbCommands.Items.Count > 0)
				{
					cmbCommands.SelectedIndex = 0;
				}

                cmbCommands.ResumeLayout();

				// Set here as well as on Next, so the values follow each click in the list.
				CommandType = group.Type;
				CodeGroup = group.CodeGroup;
			}
		}

		private void btnTest_Click(object sender, System.EventArgs e)
		{
			if (cmbCommands.Items.Count > 0 && cmbCommands.SelectedItem != null)
			{
				TestCommand(cmbCommands.SelectedItem as GUIBCICommand);
			}
		}

		private void filePreview_TemplateItemMouseClick(object sender, System.EventArgs e)
		{        
			// Next on the template page is enabled only once filePreview reports a non-empty
			// selected file.
			this.wizardPageTemplate.NextButtonEnabled = ((filePreview.SelectedFile != null) && (filePreview.SelectedFile.Length > 0));
            this.wizard.UpdateData();
		}      
        
        #endregion

		/// <summary>
		/// True when the BCI engine returns at least one command bucket for the current
		/// Manufacturer and Device among the supported command types. The store is queried each
		/// time, so the result reflects only what has been saved.
		/// </summary>
		private bool HasValidCommands(string brand, string component)
		{
			bool bResult = false;

			List<GUICommandBucket> cmdBucketList = BCIEngine.GetCommandBuckets(
				Manufacturer, Device, TxnEngine.SupportedCommandTypes, true);
			if (cmdBucketList != null && cmdBucketList.Count > 0)
			{
				bResult = true;
			}

			return bResult;
		}

		private void TestCommand(GUIBCICommand cmd)
		{
			if (cmd != null)
			{
				using (WaitCursor cur = new WaitCursor())
				{
					BCIEngine.TestCommand(cmd, null, null);
				}
			}
		}

		private void cmbCmdType_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Each type change replaces the list with the store's commands of that type for the
			// current Manufacturer, Device and CodeGroup.
			CommandType = GetCmdTypeFromString(cmbCmdType.Text);
			PopulateLearningCmds(BCIEngine.GetCommands(Manufacturer, Device, CommandType, CodeGroup, true));
		}

		private void txbDeviceModel_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Acts when focus leaves the model box holding a name that differs from Device
			// ignoring case, for example Device TV1 and text tv2; an empty box or the same name
			// does nothing, and validation is never cancelled.
			if (txbDeviceModel.Text != null && txbDeviceModel.Text.Length > 0 && 
				string.Compare(Device, txbDeviceModel.Text, true) != 0)
			{
				// set the new device name.
				string sNewDevice = txbDeviceModel.Text.ToUpper();

				// A new name becomes a component of the manufacturer and receives copies of the
				// current device's commands of the chosen type and code group. Device still holds
				// the old name here, which makes the old device the copy source.
				if (!BCIEngine.DoesComponentExist(Manufacturer, sNewDevice))
				{
					// device is new, add it
					BCIEngine.AddComponent(Manufacturer, sNewDevice);

					List<GUIBCICommand> commands = BCIEngine.GetCommands(
						Manufacturer, Device, CommandType, CodeGroup, true);
					
					if (commands != null)
					{
						foreach(GUIBCICommand cmd in commands)
						{
							cmd.Component = sNewDevice;
							BCIEngine.AddCommand(cmd);
						}
					}
				}

				// Reload the devices in order to reflect the new device in the combo box
				LoadDevicePage();
				// FindString returns the first item beginning with the text, ignoring case; if
				// none is found, the combo keeps the selection LoadDevicePage made.
				int nIndex = cmbDevices.FindString(sNewDevice);
				
				if (nIndex >= 0)
				{
					cmbDevices.SelectedIndex = nIndex;
				}
				
				// From here, the learning list and later store lookups use the new upper-case
				// name.
				Device = sNewDevice;
				PopulateLearningCmds(BCIEngine.GetCommands(Manufacturer, Device, CommandType, CodeGroup, true));

			}
		}

		/// <summary>
		/// Maps the learning combo's texts to command types; any other text, including an empty
		/// one, gives UNKNOWN.
		/// </summary>
		private CommandDataType GetCmdTypeFromString(string strType)
		{
			CommandDataType type = CommandDataType.UNKNOWN;
			
			if (strType == "RS232")
			{
				type = CommandDataType.SERIAL;
			}
			else if (strType == "HEX IR")
			{
				type = CommandDataType.HEXIR;
			}
			else if (strType == "IR")
			{
				type = CommandDataType.IR;
    		}
			else if (strType == "Learned IR")
			{
				type = CommandDataType.TOGGLEIR;
			}

			return type;
		}

		private string GetStringFromCmdType(CommandDataType type)
		{
			string str = "Dammy";

			switch (type)
			{
				case CommandDataType.SERIAL:
					str = "RS232";
					break;
				case CommandDataType.HEXIR:
					str = "Hex IR";
					break;
			}

			return str;
		}

		private void PopulateLearningCmds(List<GUIBCICommand> cmdList)
		{
			lsvLearningCmds.SuspendLayout();
			lsvLearningCmds.Items.Clear();

			if (cmdList != null)
			{
				foreach (GUIBCICommand cmd in cmdList)
				{
					if (cmd != null)
					{
						ListViewItem item = new ListViewItem(cmd.Name);
                        // Only commands that already carry IR data get an icon, so entries not yet
                        // learned show none.
                        if (cmd.IRExists)
                        {
                            item.ImageIndex = GetCommandTypeImage(cmd.Type);
                        }
                        item.Tag = cmd;
						lsvLearningCmds.Items.Add(item);
					}
				}
			}

			lsvLearningCmds.ResumeLayout();
		}

		private void btnAddLearning_Click(object sender, System.EventArgs e)
		{
			// create new command
			GUIBCICommand cmd = BCIEngine.CreateCommand(Manufacturer, Device, "NEW COMMAND", CommandType, (uint)0);
			// New commands start with a placeholder name, the current CommandType and code group
			// 0. SaveLearnedCommands passes them to AddCommand when the page is left.
			if (cmd != null)
			{
				// and then create the list item		
				ListViewItem item = new ListViewItem(cmd.Name);

				item.Tag = cmd;

				// add it and let user edit it
				lsvLearningCmds.Items.Add(item);
				// BeginEdit works because the list view has LabelEdit enabled; the typed name is
				// checked in lsvCmds_AfterLabelEdit.
				item.BeginEdit();
			}
		}

		private void btnDeleteLearning_Click(object sender, System.EventArgs e)
		{
			// Must be at least one in the list to continue.
			if (lsvLearningCmds.Items.Count > 0)
			{
				foreach(ListViewItem item in lsvLearningCmds.SelectedItems)
				{
					if (item != null)
					{
						// The command is removed from the store as well as the list; with
						// MultiSelect off, at most one item is selected.
						BCIEngine.DeleteCommand(item.Tag as GUIBCICommand);
						lsvLearningCmds.Items.Remove(item);
					}
				}
			}

			// Deleting removes items from the list and from the store. SaveLearnedCommands then
			// stores whatever remains.
			this.wizardPageLearning.NextButtonEnabled = (lsvLearningCmds.Items.Count > 0);
			this.wizard.UpdateData();
		}

		private void btnRenameLearning_Click(object sender, System.EventArgs e)
		{
			if (lsvLearningCmds.Items.Count > 0 && lsvLearningCmds.SelectedItems.Count > 0)
			{
				ListViewItem item = lsvLearningCmds.SelectedItems[0];

				if (item != null)
					item.BeginEdit();
			}
		}

		/// <summary>
		/// A name is valid when it is non-null and non-empty and contains none of @ . , ! or
		/// backslash; "VOL UP" passes and "VOL.UP" fails.
		/// </summary>
		private bool IsNameValid(string name)
		{
			char[] invalidChars = { '@', '.', ',', '!', '\\' };
			
			bool bResult = false;
			if (name != null)
			{
				bResult = (name.Length != 0 && (name.IndexOfAny(invalidChars) == -1));		
			}
			
			return bResult;
		}

		private void lsvCmds_AfterLabelEdit(object sender, System.Windows.Forms.LabelEditEventArgs e)
		{
			if (e != null)
			{
				// Have to do it this way to get the new label
				using (WaitCursor cur = new WaitCursor())
				{
					// e.Item is the index of the edited item; the typed text is available only as
					// e.Label in this event.
					ListViewItem item = lsvLearningCmds.Items[e.Item];
					if (item != null)
					{
						GUIBCICommand cmd = item.Tag as GUIBCICommand;
						// An accepted name is stored upper-case on the command; a rejected name
						// shows a message and reopens editing on the same item.
						if (IsNameValid(e.Label) && !DoesCommandExist(e.Label))
						{
							if (cmd != null)
							{
								cmd.Name = e.Label.ToUpper();
								item.Text = cmd.Name;
							}
						}
						else
						{
							MessageBox.Show(this, "Invalid command name. Please input valid command name.", 
								this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);

							item.BeginEdit();
						}

					}
				}
			}
		}

		/// <summary>
		/// Exact, case-sensitive match against the texts currently in the list, not against the
		/// store.
		/// </summary>
		private bool DoesCommandExist(string command)
		{
			bool bResult = false;
			if (lsvLearningCmds.Items.Count > 0)
			{
				foreach(ListViewItem item in lsvLearningCmds.Items)
				{
					if (item != null && item.Text == command)
					{
						bResult = true;
						break;
					}
				}
			}

			return bResult;
		}

		private void btnLearn_Click(object sender, System.EventArgs e)
		{
			bool bSuccess = false;

			ListViewItem item = null;
			// Only the first selected item is learned; with nothing selected, the click does
			// nothing and Next keeps its state.
			if (lsvLearningCmds.Items.Count > 0 && lsvLearningCmds.SelectedItems.Count > 0)
			{
				item = lsvLearningCmds.SelectedItems[0];
			}
			
			if (item != null)
			{
				GUIBCICommand cmd = item.Tag as GUIBCICommand;
				if (cmd != null)
				{
					// Serial and HEX IR data are entered through editor dialogs; any other type is
					// recorded from the learning device, but only if that device can learn the
					// type.
					if (cmd.Type == CommandDataType.SERIAL)
					{
						bSuccess = RecordRs232Command(cmd);
					}
					else if (cmd.Type == CommandDataType.HEXIR)
					{
						bSuccess = RecordHEXIR(cmd);
					}
					else if (BCIEngine.get_CanDeviceLearnCmdType(BCIEngine.LearningDevice, cmd.Type))
					{
						bSuccess = RecordCommand(cmd);
					}
					else
					{
						System.Windows.Forms.MessageBox.Show("The currently selected device does not support this type of command.");
					}

					// The icon is set only when recording succeeded and the command now carries
					// data.
					if (bSuccess && cmd.IRExists)
					{
						item.ImageIndex = GetCommandTypeImage(cmd.Type);
					}
				}

				// based on the retrieved commands to decide whether the next button can be enables or not.
				this.wizardPageLearning.NextButtonEnabled = HasValidCommands(Manufacturer, Device);				
				this.wizard.UpdateData();
			}
		}

		private void btnTestLearning_Click(object sender, System.EventArgs e)
		{
			if (lsvLearningCmds.Items.Count > 0 && lsvLearningCmds.SelectedItems.Count > 0)
			{
				ListViewItem item = lsvLearningCmds.SelectedItems[0];

				if (item != null)
					TestCommand(item.Tag as GUIBCICommand);
			}
		}

		private bool RecordRs232Command(GUIBCICommand cmd)
		{
			bool bSucceed = false;
			
			if (cmd != null)
			{
				DragonGUI.FrmRS232Editor rs232Editor = new DragonGUI.FrmRS232Editor();
				if (cmd.IR != null)
				{
					// The editor starts from a copy of the current bytes, and cmd.IR is replaced
					// only when the dialog returns OK, so Cancel leaves the command unchanged.
					rs232Editor.Data = new List<byte>(cmd.IR);
				}
				
				rs232Editor.Text = cmd.Name;

				if (rs232Editor.ShowDialog(this) == DialogResult.OK)
				{
					cmd.IR = rs232Editor.Data.ToArray();
					bSucceed = true;
				}

				rs232Editor.Dispose();
			}

			return bSucceed;
		}

		private bool RecordCommand(GUIBCICommand cmd)
		{
			bool bSucceed = false;
			
			if (cmd != null)
			{
				DragonGUI.BCI.FrmLearnIR learnFrm = new DragonGUI.BCI.FrmLearnIR();
				learnFrm.BCIEngine = BCIEngine;
				// Toggle recording is off, and success is read from the form after ShowDialog
				// returns rather than from the dialog result.
				learnFrm.ToggleMode = BciToggleRecordType.Off;
				learnFrm.Command = cmd;
				learnFrm.TopLevel = true;
		
				learnFrm.ShowDialog(this);

				bSucceed = learnFrm.LearnIRSuccess;

				learnFrm.Dispose();
			}
			
			return bSucceed;
		}

		private bool RecordHEXIR(GUIBCICommand cmd)
		{
			bool bSucceed = false;
			
			if (cmd != null)
			{
				DragonGUI.FrmCCF ccfFrm = new DragonGUI.FrmCCF();

				if (ccfFrm.ShowDialog() == DialogResult.OK)
				{
					// Success needs both OK and non-empty discrete data; otherwise the command's
					// data is left untouched.
					if (ccfFrm.DiscreteCmd != null && ccfFrm.DiscreteCmd.Length > 0)
					{
						cmd.SetIr(ccfFrm.DiscreteCmd);
						bSucceed = true;
					}
				}

				ccfFrm.Dispose();
			}

			return bSucceed;
		}

		private void SaveLearnedCommands()
		{
			// Called when leaving the learning page in either direction; passes every command in
			// the list to AddCommand, learned or not.
			foreach(ListViewItem lvi in lsvLearningCmds.Items)
			{
				if (lvi != null)
				{
					GUIBCICommand command = lvi.Tag as GUIBCICommand;
					
					if (command != null)
					{
						BCIEngine.AddCommand(command);
					}
				}
			}
		}

		private int GetCommandTypeImage(CommandDataType type)
		{
			// Every case assigns an index and the default falls back to the IR image, so
			// IMG_INDEX_NOIMG is never returned; TOGGLEIR gives 3, and HEXIR falls to the default
			// 0.
			int nIndex = IMG_INDEX_NOIMG;

			switch (type)
			{
				case CommandDataType.SERIAL:
					nIndex = IMG_INDEX_RS232;
					break;
				case CommandDataType.IRCODE:
				case CommandDataType.TOGGLEIRCODE:
					nIndex = IMG_INDEX_IR;
					break;
				case CommandDataType.IR:
					nIndex = IMG_INDEX_XIR_1;
					break;
				case CommandDataType.TOGGLEIR:
				case CommandDataType.LEARNED:
					nIndex = IMG_INDEX_XIR_2;
					break;
				default:
					nIndex = IMG_INDEX_IR;
					break;
			}

			return nIndex;
		}

        private void GetCompatibleBaseUnits(BaseUnitType baseUnit, List<BaseUnitType> compatibleBaseUnits)
        {
            // Replaces the contents of the given list, which LoadTemplatePage passes as
            // filePreview.SupportedBaseUnits; a null list is ignored, and any unlisted base unit
            // leaves the list empty.
            if (compatibleBaseUnits != null)
            {
                compatibleBaseUnits.Clear();

                switch (baseUnit)
                {
                    case BaseUnitType.SPLCD39_NONXTP:
                    case BaseUnitType.SPLCD39_NONXTP_XCEL:
                    case BaseUnitType.SPLCD39_XTP:
                    case BaseUnitType.SPLCD39_XTP_XCEL:
                        compatibleBaseUnits.Add(BaseUnitType.SPLCD39_NONXTP);
                        compatibleBaseUnits.Add(BaseUnitType.SPLCD39_NONXTP_XCEL);
                        compatibleBaseUnits.Add(BaseUnitType.SPLCD39_XTP);
                        compatibleBaseUnits.Add(BaseUnitType.SPLCD39_XTP_XCEL);
                        break;

                    // Non-XTP SPLCD64 units accept only the two non-XTP variants, while XTP units
                    // accept all four SPLCD64 variants; every SPLCD39 unit accepts all four of its
                    // family.
                    case BaseUnitType.SPLCD64_NONXTP:
                    case BaseUnitType.SPLCD64_NONXTP_XCEL:
                        compatibleBaseUnits.Add(BaseUnitType.SPLCD64_NONXTP);
                        compatibleBaseUnits.Add(BaseUnitType.SPLCD64_NONXTP_XCEL);
                        break;

                    case BaseUnitType.SPLCD64_XTP:
                    case BaseUnitType.SPLCD64_XTP_XCEL:
                        compatibleBaseUnits.Add(BaseUnitType.SPLCD64_NONXTP);
                        compatibleBaseUnits.Add(BaseUnitType.SPLCD64_NONXTP_XCEL);
                        compatibleBaseUnits.Add(BaseUnitType.SPLCD64_XTP);
                        compatibleBaseUnits.Add(BaseUnitType.SPLCD64_XTP_XCEL);
                        break;

                    case BaseUnitType.XTR39_NONXTP:
                        compatibleBaseUnits.Add(BaseUnitType.XTR39_NONXTP);
                        break;
                }
            }
        }
	}

}
