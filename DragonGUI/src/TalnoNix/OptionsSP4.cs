/*
 * Loads one GUIOptionsSP4 object into a tabbed WinForms panel and writes the edited values back
 * when OK is pressed. The tabs cover display, line role, LED, RC68 group codes, backlight, RS232
 * and router, MRC88 emulation and password. On Load, the captions are set, the RS232 driver list
 * is configured, and then InitializeOptions fills the two timeout combos from their allowed lists
 * and copies every stored value into the controls. m_optionsSP4 is shared by all the read and save
 * helpers, and each of them does nothing while it is null. Router port numbers are stored 0-based
 * and shown 1-based, so they are shifted on every read and every save.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using telvato.ManagedEnums;
using telvato.BaseOptions;

namespace TalnoNix
{
  /// <summary>
  /// Smartpad 4 Options control.
  /// </summary>
  public class OptionsSP4 : BaseUnit.BaseOptions
  {
    #region Public Constructor

    /// <summary>
    /// Design time constructor
    /// </summary>
    [DesignOnly(true)]
    public OptionsSP4()
    {
      InitializeComponent();
      // The designer never raises Load with an engine, so the captions are set here to show at
      // design time.
      InitBankTracking();
    }

    /// <summary>
    /// Initializes control using the specified engine.
    /// </summary>
    /// <param name="engine">Engine to interface with.</param>
    public OptionsSP4(telvato.CDEGlobalEngine engine)
      : base(engine)
    {
      // Stored options are not read here. The Load handler reads them later, after the RS232
      // driver list has been set up.
      InitializeComponent();
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Rebuilds the backlight combo from the allowed settings of m_optionsSP4. BeginUpdate and
    /// EndUpdate keep the list from repainting while it changes. If m_optionsSP4 is null, the combo
    /// keeps the empty item list it got from the designer.
    /// </summary>
    private void InitBackLightGui()
    {
      if (m_optionsSP4 != null)
      {
        cmbBackLight.BeginUpdate();
        cmbBackLight.Items.Clear();

        ArrayList x = m_optionsSP4.GetAllowedBacklightSettings();

        // ToArray(typeof(object)) builds an object[], so the cast succeeds and AddRange receives
        // every allowed setting in the order the list returned them.
        cmbBackLight.Items.AddRange(x.ToArray(typeof(object)) as object[]);

        cmbBackLight.EndUpdate();
      }
    }

    /// <summary>
    /// When Options is null nothing is touched, and the driver list stays hidden because
    /// InitializeComponent sets ShowDriverList to false.
    /// </summary>
    private void InitRs232Control()
    {
      if (Options != null)
      {
        if (TxnEngine != null)
        {
          // The driver list is only offered when an engine can supply its supported drivers.
          xtRs232RouterSettings.SupportedDrivers = TxnEngine.SupportedRs232Drivers;
          xtRs232RouterSettings.ShowDriverList = true;
        }
        else
        {
          xtRs232RouterSettings.ShowDriverList = false;
        }
      }
    }
    /// <summary>
    /// Runs each time the RS232 control reports a driver change. The baud rate list is always taken
    /// from Options, and the remaining lists depend on the driver now selected.
    /// </summary>
    private void UpdatedSupportedRs232Settings()
    {
      xtRs232RouterSettings.SupportedBaudRates = Options.SupportedRs232BaudRates;

      // The SaRs232Driver allows only 38400 baud, 7 data bits, odd parity and 1 stop bit. The
      // lists are narrowed to those values, and the values are then forced, replacing any earlier
      // choice.
      if (xtRs232RouterSettings.CurrentDriver == DriverType.SaRs232Driver)
      {
        xtRs232RouterSettings.SupportedDataBits = new RS232DataBitsType[] { RS232DataBitsType.Seven };
        xtRs232RouterSettings.SupportedParities = new RS232ParityType[] { RS232ParityType.Odd };
        xtRs232RouterSettings.SupportedStopBits = new RS232StopBitsType[] { RS232StopBitsType.One };

        xtRs232RouterSettings.eBaudRate = RS232BaudRateType.BaudRate38400;
        xtRs232RouterSettings.eDataBits = RS232DataBitsType.Seven;
        xtRs232RouterSettings.eParity = RS232ParityType.Odd;
        xtRs232RouterSettings.eStopBits = RS232StopBitsType.One;
      }
      else
      {
        xtRs232RouterSettings.SupportedDataBits = Options.SupportedRs232DataBits;
        xtRs232RouterSettings.SupportedParities = Options.SupportedRs232ParityTypes;
        xtRs232RouterSettings.SupportedStopBits = Options.SupportedRS232StopBits;
        // For the other drivers, the supported lists are widened first. The control's active
        // setting is then copied back so the current selection stays as it was.
        telvato.marshal.GUIRs232Settings settings = xtRs232RouterSettings.GetActiveSetting();
        xtRs232RouterSettings.eBaudRate = settings.BaudRate;
        xtRs232RouterSettings.eDataBits = settings.DataBits;
        xtRs232RouterSettings.eParity = settings.Parity;
        xtRs232RouterSettings.eStopBits = settings.StopBits;
      }      
    }
    /// <summary>
    /// Wired to DriverChangedEvent in InitializeComponent. It rebuilds the allowed RS232 values for
    /// the newly chosen driver.
    /// </summary>
    private void xtRs232RouterSettings_DriverChangedEvent(object sender, EventArgs e)
    {
      UpdatedSupportedRs232Settings();
    }

    private void InitializeOptions()
    {
      // If Options is not a GUIOptionsSP4, m_optionsSP4 stays null and every read and save below
      // does nothing.
      m_optionsSP4 = Options as GUIOptionsSP4;
      
      // Both combo lists must be filled before PopulateOptions runs, because the timeout setters
      // select an item by its display text and find nothing in an empty list.
      InitBackLightGui();
      InitPasswordTimeoutGui();

      // PopulateOptions receives m_optionsSP4 itself, which may be null. In that case the controls
      // keep their designer defaults.
      PopulateOptions(m_optionsSP4);
    }

    /// <summary>
    /// Works like InitBackLightGui but also needs PasswordOptions. Without it the lock timeout
    /// combo stays empty and PasswordLockTimeout reads as 0.
    /// </summary>
    private void InitPasswordTimeoutGui()
    {
      if ((m_optionsSP4 != null) && (m_optionsSP4.PasswordOptions != null))
      {
        cmbPasswordLockTimeout.BeginUpdate();
        cmbPasswordLockTimeout.Items.Clear();

        ArrayList x = m_optionsSP4.PasswordOptions.GetAllowedPasswordLockTimeoutSettings();

        cmbPasswordLockTimeout.Items.AddRange(x.ToArray(typeof(object)) as object[]);

        cmbPasswordLockTimeout.EndUpdate();
      }
    }    
    #endregion

    #region Private Properties

    /// <summary>
    /// Maps the orientation onto two radio buttons in one group box. Because WinForms radio buttons
    /// in the same container uncheck each other, checking one in the setter clears the other.
    /// </summary>
    private DisplayOrientationType DisplayOrientation
    {
      get
      {
        // This reads as Down whenever Up is not checked, including when neither button is checked.
        DisplayOrientationType type = DisplayOrientationType.Down;

        if (rbtnUpView.Checked)
        {
          type = DisplayOrientationType.Up;
        }

        return type;
      }
      set
      {
        DisplayOrientationType type = value;

        // Values other than Down and Up check neither button, so the getter then reports Down.
        switch (type)
        {
          case DisplayOrientationType.Down:
            rbtnDownView.Checked = true;
            break;

          case DisplayOrientationType.Up:
            rbtnUpView.Checked = true;
            break;
        }
      }
    }

    /// <summary>
    /// Maps the status line role onto the Input and Output radio buttons of grpLineInputRole.
    /// </summary>
    private StatusLineRoleType StatusLineRole
    {
      get
      {
        // This reads as Input unless Output is checked.
        StatusLineRoleType type = StatusLineRoleType.Input;

        if (rbtnLineRoleOuput.Checked)
        {
          type = StatusLineRoleType.Output;
        }

        return type;
      }
      set
      {
        StatusLineRoleType type = value;

        // Values other than Output and Input check neither button, so the buttons keep their
        // previous state.
        switch (type)
        {
          case StatusLineRoleType.Output:
            rbtnLineRoleOuput.Checked = true;
            break;

          case StatusLineRoleType.Input:
            rbtnLineRoleInput.Checked = true;
            break;
        }
      }
    }

    /// <summary>
    /// The getter returns the Value of the selected GUITimeSetting. For example, if the selected
    /// item holds 30, the getter returns 30. The setter can only select an entry that is already in
    /// the combo, so the combo must be filled first.
    /// </summary>
    private int BackLightTimeOut
    {
      get
      {
        int min = 0;

        // With nothing selected, or with an item that is not a GUITimeSetting, the timeout reads
        // as 0.
        if (cmbBackLight.SelectedIndex >= 0)
        {
          GUITimeSetting time = cmbBackLight.Items[cmbBackLight.SelectedIndex] as GUITimeSetting;
          
          if (time != null)
          {
            min = time.Value;
          }
        }

        return min;
      }
      set
      {
        GUITimeSetting item = new GUITimeSetting(value);

        if (item != null)
        {
          // The match is made on the display text of a new GUITimeSetting. If the value is not in
          // the allowed list, the previous selection is kept.
          int index = cmbBackLight.FindString(item.ToString());

          if (index >= 0)
          {
            cmbBackLight.SelectedIndex = index;
          }
        }
      }
    }
    /// <summary>
    /// Passes straight through to the group code control captioned "System".
    /// </summary>
    private uint Rc68GroupCode
    {
      get
      {
        return xtGroupCode.GroupCode;
      }
      set
      {
        xtGroupCode.GroupCode = value;
      }
    }
    /// <summary>
    /// Passes straight through to the group code control captioned "Bank Tracking".
    /// </summary>
    private uint Rc68BankTrackGroupCode
    {
      get
      {
        return xtRc68BankTrack.GroupCode;
      }
      set
      {
        xtRc68BankTrack.GroupCode = value;
      }
    }
    private bool TrackLED
    {
      get
      {
        return cbTrackLed.Checked;
      }
      set
      {
        cbTrackLed.Checked = value;
      }
    }

    /// <summary>
    /// Copies every control back into m_optionsSP4. The order is the general settings, the zone 1
    /// RC68 codes, the password, the RS232 and router settings, and last the MRC88 emulation
    /// panel's own save.
    /// </summary>
    private void SaveOptions()
    {
      if (m_optionsSP4 != null)
      {
        m_optionsSP4.DisplayOrientation = DisplayOrientation;
        m_optionsSP4.StatusLineRole = StatusLineRole;
        m_optionsSP4.BackLightTimeout = BackLightTimeOut;
        m_optionsSP4.TrackLED = TrackLED;

        // Only zone 1 holds the RC68 group codes. If that zone is not a GUIZoneOptionsSP4, the
        // codes are neither written here nor read in PopulateOptions.
        GUIZoneOptionsSP4 options = m_optionsSP4.GetZoneOptions(1) as GUIZoneOptionsSP4;
        if (options != null)
        {
          options.BankTrackDisplayRc68Code = Rc68BankTrackGroupCode;
          options.Rc68DisplayGroupCode = Rc68GroupCode;
        }

        SavePasswordOptions();
        // This step changes the port numbers held in the router control's list, so the control no
        // longer shows the 1-based values it had before the save.
        SaveRs232Options();
        mrc88Emulation.SaveOptions();
      }
    }

    /// <summary>
    /// Does the reverse of SaveOptions. The backlight setter only works because InitializeOptions
    /// has already filled the combo.
    /// </summary>
    private void PopulateOptions(GUIOptionsSP4 options)
    {
      if (options != null)
      {
        DisplayOrientation = options.DisplayOrientation;
        StatusLineRole = options.StatusLineRole;
        BackLightTimeOut = options.BackLightTimeout;

        // This must stay the same zone as the one used in SaveOptions, or the codes shown and the
        // codes saved will drift apart.
        GUIZoneOptionsSP4 zoneOptions = options.GetZoneOptions(1) as GUIZoneOptionsSP4;
        if (zoneOptions != null)
        {
          Rc68GroupCode = zoneOptions.Rc68DisplayGroupCode;
          Rc68BankTrackGroupCode = zoneOptions.BankTrackDisplayRc68Code;
        }

        TrackLED = options.TrackLED;
        // ReadRs232Options and ReadPasswordOptions read m_optionsSP4 and not the options
        // parameter. InitializeOptions passes that same object, so both sources agree.
        ReadRs232Options();
        mrc88Emulation.UpdateGUI(options.Mrc88Emulation);
        ReadPasswordOptions();
             
      }
    }

    /// <summary>
    /// The designer limits the text box to 10 characters and starts it with a sample value until
    /// ReadPasswordOptions replaces it.
    /// </summary>
    private string Password
    {
      get
      {
        return txtPassword.Text;
      }
      set
      {    
        txtPassword.Text = value;
      }
    }

    /// <summary>
    /// Works like BackLightTimeOut, but converts between the unsigned stored timeout and the int
    /// Value of GUITimeSetting.
    /// </summary>
    private UInt32 PasswordLockTimeout
    {
      get
      {
        UInt32 min = 0;

        if (cmbPasswordLockTimeout.SelectedIndex >= 0)
        {
          GUITimeSetting time = cmbPasswordLockTimeout.Items[cmbPasswordLockTimeout.SelectedIndex] as GUITimeSetting;

          if (time != null)
          {
            // Negative setting values would wrap to large unsigned numbers in this cast.
            min = (UInt32)time.Value;
          }
        }

        return min;
      }
      set
      {
        // A stored timeout above int.MaxValue turns negative in this cast before the matching text
        // is looked up.
        GUITimeSetting item = new GUITimeSetting((int)value);

        if (item != null)
        {
          // As with the backlight, a stored timeout missing from the allowed list leaves the
          // current selection unchanged.
          int index = cmbPasswordLockTimeout.FindString(item.ToString());

          if (index >= 0)
          {
            cmbPasswordLockTimeout.SelectedIndex = index;
          }
        }
      }
    }

    private bool PasswordEnabled
    {
      get
      {
        return chkPasswordEnabled.Checked; 
      }
      set
      {
        chkPasswordEnabled.Checked = value; 
      }
    }

    /// <summary>
    /// Needs both m_optionsSP4 and its PasswordOptions. If either is missing, the password tab
    /// keeps its designer defaults.
    /// </summary>
    private void ReadPasswordOptions()
    {
      if ((m_optionsSP4 != null) && (m_optionsSP4.PasswordOptions != null))
      {
        Password = m_optionsSP4.PasswordOptions.Password;
        PasswordLockTimeout = m_optionsSP4.PasswordOptions.LockTimeout;
        // CheckedChanged fires only when the value actually changes. If the stored flag is false,
        // the checkbox stays unchecked and the settings panel stays disabled, as set in the
        // designer.
        PasswordEnabled = m_optionsSP4.PasswordOptions.Enabled;
      }
    }
    #endregion

    #region Windows designer Code

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // Frees the designer component container when it exists, and then lets the base class
      // dispose the child controls.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsSP4));
      this.xtRc68BankTrack = new SelvaRa.XTGroupCode();
      this.grpBackLight = new System.Windows.Forms.GroupBox();
      this.cmbBackLight = new System.Windows.Forms.ComboBox();
      this.grpDisplayOrientation = new System.Windows.Forms.GroupBox();
      this.rbtnDownView = new System.Windows.Forms.RadioButton();
      this.rbtnUpView = new System.Windows.Forms.RadioButton();
      this.grpLineInputRole = new System.Windows.Forms.GroupBox();
      this.rbtnLineRoleOuput = new System.Windows.Forms.RadioButton();
      this.rbtnLineRoleInput = new System.Windows.Forms.RadioButton();
      this.grpLed = new System.Windows.Forms.GroupBox();
      this.cbTrackLed = new System.Windows.Forms.CheckBox();
      this.grpGroupCode = new System.Windows.Forms.GroupBox();
      this.xtGroupCode = new SelvaRa.XTGroupCode();
      this.pnlSettings = new System.Windows.Forms.Panel();
      this.grpPassword = new System.Windows.Forms.GroupBox();
      this.pnlPwdSettings = new System.Windows.Forms.Panel();
      this.lblPassword = new System.Windows.Forms.Label();
      this.cmbPasswordLockTimeout = new System.Windows.Forms.ComboBox();
      this.txtPassword = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.chkPasswordEnabled = new System.Windows.Forms.CheckBox();
      this.pnlRs232Settings = new System.Windows.Forms.Panel();
      this.xtRs232RouterSettings = new SelvaRa.XTRs232RouterSettings();
      this.pnlMrc88Emulation = new System.Windows.Forms.Panel();
      this.mrc88Emulation = new TalnoNix.MRC88Emulation();
      this.tabControl = new System.Windows.Forms.TabControl();
      this.tabPage1 = new System.Windows.Forms.TabPage();
      this.tabPage2 = new System.Windows.Forms.TabPage();
      this.tabPage3 = new System.Windows.Forms.TabPage();
      this.tabPage4 = new System.Windows.Forms.TabPage();
      this.lblPwdNote = new System.Windows.Forms.Label();
      this.grpBackLight.SuspendLayout();
      this.grpDisplayOrientation.SuspendLayout();
      this.grpLineInputRole.SuspendLayout();
      this.grpLed.SuspendLayout();
      this.grpGroupCode.SuspendLayout();
      this.pnlSettings.SuspendLayout();
      this.grpPassword.SuspendLayout();
      this.pnlPwdSettings.SuspendLayout();
      this.pnlRs232Settings.SuspendLayout();
      this.pnlMrc88Emulation.SuspendLayout();
      this.tabControl.SuspendLayout();
      this.tabPage1.SuspendLayout();
      this.tabPage2.SuspendLayout();
      this.tabPage3.SuspendLayout();
      this.tabPage4.SuspendLayout();
      this.SuspendLayout();
      // 
      // xtRc68BankTrack
      // 
      this.xtRc68BankTrack.Caption = "";
      this.xtRc68BankTrack.GroupCode = 0;
      this.xtRc68BankTrack.Location = new System.Drawing.Point(138, 13);
      this.xtRc68BankTrack.Name = "xtRc68BankTrack";
      this.xtRc68BankTrack.Size = new System.Drawing.Size(104, 75);
      this.xtRc68BankTrack.TabIndex = 10;
      // 
      // grpBackLight
      // 
      this.grpBackLight.Controls.Add(this.cmbBackLight);
      this.grpBackLight.Location = new System.Drawing.Point(145, 88);
      this.grpBackLight.Name = "grpBackLight";
      this.grpBackLight.Size = new System.Drawing.Size(126, 67);
      this.grpBackLight.TabIndex = 8;
      this.grpBackLight.TabStop = false;
      this.grpBackLight.Text = "Backlight Settings";
      // 
      // cmbBackLight
      // 
      this.cmbBackLight.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbBackLight.Location = new System.Drawing.Point(17, 27);
      this.cmbBackLight.Name = "cmbBackLight";
      this.cmbBackLight.Size = new System.Drawing.Size(92, 21);
      this.cmbBackLight.TabIndex = 0;
      // 
      // grpDisplayOrientation
      // 
      this.grpDisplayOrientation.Controls.Add(this.rbtnDownView);
      this.grpDisplayOrientation.Controls.Add(this.rbtnUpView);
      this.grpDisplayOrientation.Location = new System.Drawing.Point(11, 11);
      this.grpDisplayOrientation.Name = "grpDisplayOrientation";
      this.grpDisplayOrientation.Size = new System.Drawing.Size(126, 67);
      this.grpDisplayOrientation.TabIndex = 4;
      this.grpDisplayOrientation.TabStop = false;
      this.grpDisplayOrientation.Text = "Display Orientation";
      // 
      // rbtnDownView
      // 
      this.rbtnDownView.Location = new System.Drawing.Point(21, 42);
      this.rbtnDownView.Name = "rbtnDownView";
      this.rbtnDownView.Size = new System.Drawing.Size(84, 16);
      this.rbtnDownView.TabIndex = 1;
      this.rbtnDownView.Text = "Down View";
      // 
      // rbtnUpView
      // 
      this.rbtnUpView.Location = new System.Drawing.Point(21, 22);
      this.rbtnUpView.Name = "rbtnUpView";
      this.rbtnUpView.Size = new System.Drawing.Size(84, 16);
      this.rbtnUpView.TabIndex = 0;
      this.rbtnUpView.Text = "Up View";
      // 
      // grpLineInputRole
      // 
      this.grpLineInputRole.Controls.Add(this.rbtnLineRoleOuput);
      this.grpLineInputRole.Controls.Add(this.rbtnLineRoleInput);
      this.grpLineInputRole.Location = new System.Drawing.Point(145, 11);
      this.grpLineInputRole.Name = "grpLineInputRole";
      this.grpLineInputRole.Size = new System.Drawing.Size(126, 67);
      this.grpLineInputRole.TabIndex = 3;
      this.grpLineInputRole.TabStop = false;
      this.grpLineInputRole.Text = "Line Input Role";
      // 
      // rbtnLineRoleOuput
      // 
      this.rbtnLineRoleOuput.Location = new System.Drawing.Point(25, 42);
      this.rbtnLineRoleOuput.Name = "rbtnLineRoleOuput";
      this.rbtnLineRoleOuput.Size = new System.Drawing.Size(76, 16);
      this.rbtnLineRoleOuput.TabIndex = 1;
      this.rbtnLineRoleOuput.Text = "Output";
      // 
      // rbtnLineRoleInput
      // 
      this.rbtnLineRoleInput.Location = new System.Drawing.Point(25, 22);
      this.rbtnLineRoleInput.Name = "rbtnLineRoleInput";
      this.rbtnLineRoleInput.Size = new System.Drawing.Size(74, 16);
      this.rbtnLineRoleInput.TabIndex = 0;
      this.rbtnLineRoleInput.Text = "Input";
      // 
      // grpLed
      // 
      this.grpLed.Controls.Add(this.cbTrackLed);
      this.grpLed.Location = new System.Drawing.Point(11, 88);
      this.grpLed.Name = "grpLed";
      this.grpLed.Size = new System.Drawing.Size(126, 67);
      this.grpLed.TabIndex = 2;
      this.grpLed.TabStop = false;
      this.grpLed.Text = "LED";
      // 
      // cbTrackLed
      // 
      this.cbTrackLed.AutoSize = true;
      this.cbTrackLed.Location = new System.Drawing.Point(36, 29);
      this.cbTrackLed.Name = "cbTrackLed";
      this.cbTrackLed.Size = new System.Drawing.Size(54, 17);
      this.cbTrackLed.TabIndex = 0;
      this.cbTrackLed.Text = "Track";
      // 
      // grpGroupCode
      // 
      this.grpGroupCode.Controls.Add(this.xtGroupCode);
      this.grpGroupCode.Controls.Add(this.xtRc68BankTrack);
      this.grpGroupCode.Location = new System.Drawing.Point(11, 166);
      this.grpGroupCode.Name = "grpGroupCode";
      this.grpGroupCode.Size = new System.Drawing.Size(260, 101);
      this.grpGroupCode.TabIndex = 11;
      this.grpGroupCode.TabStop = false;
      this.grpGroupCode.Text = "RC68";
      // 
      // xtGroupCode
      // 
      this.xtGroupCode.Caption = "";
      this.xtGroupCode.GroupCode = 0;
      this.xtGroupCode.Location = new System.Drawing.Point(27, 13);
      this.xtGroupCode.Name = "xtGroupCode";
      this.xtGroupCode.Size = new System.Drawing.Size(104, 75);
      this.xtGroupCode.TabIndex = 11;
      // 
      // pnlSettings
      // 
      this.pnlSettings.Controls.Add(this.grpDisplayOrientation);
      this.pnlSettings.Controls.Add(this.grpGroupCode);
      this.pnlSettings.Controls.Add(this.grpBackLight);
      this.pnlSettings.Controls.Add(this.grpLineInputRole);
      this.pnlSettings.Controls.Add(this.grpLed);
      this.pnlSettings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlSettings.Location = new System.Drawing.Point(3, 3);
      this.pnlSettings.Name = "pnlSettings";
      this.pnlSettings.Size = new System.Drawing.Size(283, 343);
      this.pnlSettings.TabIndex = 12;
      // 
      // grpPassword
      // 
      this.grpPassword.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.grpPassword.Controls.Add(this.pnlPwdSettings);
      this.grpPassword.Controls.Add(this.chkPasswordEnabled);
      this.grpPassword.Location = new System.Drawing.Point(14, 61);
      this.grpPassword.Name = "grpPassword";
      this.grpPassword.Size = new System.Drawing.Size(260, 128);
      this.grpPassword.TabIndex = 12;
      this.grpPassword.TabStop = false;
      this.grpPassword.Text = "Password Settings";
      // 
      // pnlPwdSettings
      // 
      this.pnlPwdSettings.Controls.Add(this.lblPassword);
      this.pnlPwdSettings.Controls.Add(this.cmbPasswordLockTimeout);
      this.pnlPwdSettings.Controls.Add(this.txtPassword);
      this.pnlPwdSettings.Controls.Add(this.label2);
      this.pnlPwdSettings.Enabled = false;
      this.pnlPwdSettings.Location = new System.Drawing.Point(6, 46);
      this.pnlPwdSettings.Name = "pnlPwdSettings";
      this.pnlPwdSettings.Size = new System.Drawing.Size(248, 70);
      this.pnlPwdSettings.TabIndex = 5;
      // 
      // lblPassword
      // 
      this.lblPassword.AutoSize = true;
      this.lblPassword.Location = new System.Drawing.Point(12, 44);
      this.lblPassword.Name = "lblPassword";
      this.lblPassword.Size = new System.Drawing.Size(116, 13);
      this.lblPassword.TabIndex = 2;
      this.lblPassword.Text = "Password (4-10 digits) :";
      this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // cmbPasswordLockTimeout
      // 
      this.cmbPasswordLockTimeout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmbPasswordLockTimeout.Location = new System.Drawing.Point(145, 11);
      this.cmbPasswordLockTimeout.Name = "cmbPasswordLockTimeout";
      this.cmbPasswordLockTimeout.Size = new System.Drawing.Size(92, 21);
      this.cmbPasswordLockTimeout.TabIndex = 3;
      // 
      // txtPassword
      // 
      this.txtPassword.Location = new System.Drawing.Point(145, 41);
      this.txtPassword.MaxLength = 10;
      this.txtPassword.Name = "txtPassword";
      this.txtPassword.Size = new System.Drawing.Size(92, 20);
      this.txtPassword.TabIndex = 1;
      this.txtPassword.Text = "0123";
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Location = new System.Drawing.Point(25, 14);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(103, 13);
      this.label2.TabIndex = 4;
      this.label2.Text = "Auto Lock Timeout :";
      this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // chkPasswordEnabled
      // 
      this.chkPasswordEnabled.AutoSize = true;
      this.chkPasswordEnabled.Location = new System.Drawing.Point(6, 23);
      this.chkPasswordEnabled.Name = "chkPasswordEnabled";
      this.chkPasswordEnabled.Size = new System.Drawing.Size(65, 17);
      this.chkPasswordEnabled.TabIndex = 0;
      this.chkPasswordEnabled.Text = "Enabled";
      this.chkPasswordEnabled.CheckedChanged += new System.EventHandler(this.chkPasswordEnabled_CheckedChanged);
      // 
      // pnlRs232Settings
      // 
      this.pnlRs232Settings.Controls.Add(this.xtRs232RouterSettings);
      this.pnlRs232Settings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlRs232Settings.Location = new System.Drawing.Point(3, 3);
      this.pnlRs232Settings.Name = "pnlRs232Settings";
      this.pnlRs232Settings.Size = new System.Drawing.Size(283, 343);
      this.pnlRs232Settings.TabIndex = 22;
      // 
      // xtRs232RouterSettings
      // 
      this.xtRs232RouterSettings.CurrentDriver = telvato.ManagedEnums.DriverType.NoDriver;
      this.xtRs232RouterSettings.DefaultPort = ((uint)(1u));
      this.xtRs232RouterSettings.eBaudRate = telvato.ManagedEnums.RS232BaudRateType.BaudRate9600;
      this.xtRs232RouterSettings.eDataBits = telvato.ManagedEnums.RS232DataBitsType.Eight;
      this.xtRs232RouterSettings.eParity = telvato.ManagedEnums.RS232ParityType.None;
      this.xtRs232RouterSettings.eStopBits = telvato.ManagedEnums.RS232StopBitsType.One;
      this.xtRs232RouterSettings.Location = new System.Drawing.Point(17, 3);
      this.xtRs232RouterSettings.Name = "xtRs232RouterSettings";
      this.xtRs232RouterSettings.RouterDefaultPortEnabled = true;
      this.xtRs232RouterSettings.RouterEnabled = false;
      this.xtRs232RouterSettings.Rs232RouterSettings = ((System.Collections.ArrayList)(resources.GetObject("xtRs232RouterSettings.Rs232RouterSettings")));
      this.xtRs232RouterSettings.Rs232Settings = null;
      this.xtRs232RouterSettings.ShowDriverList = false;
      this.xtRs232RouterSettings.Size = new System.Drawing.Size(245, 337);
      this.xtRs232RouterSettings.SupportedBaudRates = new telvato.ManagedEnums.RS232BaudRateType[] {
        telvato.ManagedEnums.RS232BaudRateType.BaudRate110,
        telvato.ManagedEnums.RS232BaudRateType.BaudRate300,
        telvato.ManagedEnums.RS232BaudRateType.BaudRate1200,
        telvato.ManagedEnums.RS232BaudRateType.BaudRate2400,
        telvato.ManagedEnums.RS232BaudRateType.BaudRate4800,
        telvato.ManagedEnums.RS232BaudRateType.BaudRate9600,
        telvato.ManagedEnums.RS232BaudRateType.BaudRate19200,
        telvato.ManagedEnums.RS232BaudRateType.BaudRate38400,
        telvato.ManagedEnums.RS232BaudRateType.BaudRate57600,
        telvato.ManagedEnums.RS232BaudRateType.BaudRate115200};
      this.xtRs232RouterSettings.SupportedDataBits = new telvato.ManagedEnums.RS232DataBitsType[] {
        telvato.ManagedEnums.RS232DataBitsType.Five,
        telvato.ManagedEnums.RS232DataBitsType.Six,
        telvato.ManagedEnums.RS232DataBitsType.Seven,
        telvato.ManagedEnums.RS232DataBitsType.Eight};
      this.xtRs232RouterSettings.SupportedDrivers = null;
      this.xtRs232RouterSettings.SupportedParities = new telvato.ManagedEnums.RS232ParityType[] {
        telvato.ManagedEnums.RS232ParityType.None,
        telvato.ManagedEnums.RS232ParityType.Even,
        telvato.ManagedEnums.RS232ParityType.Odd};
      this.xtRs232RouterSettings.SupportedStopBits = new telvato.ManagedEnums.RS232StopBitsType[] {
        telvato.ManagedEnums.RS232StopBitsType.One,
        telvato.ManagedEnums.RS232StopBitsType.OnePointFive,
        telvato.ManagedEnums.RS232StopBitsType.Two};
      this.xtRs232RouterSettings.SystemPort = ((uint)(0u));
      this.xtRs232RouterSettings.TabIndex = 21;
      this.xtRs232RouterSettings.DriverChangedEvent += new System.EventHandler(this.xtRs232RouterSettings_DriverChangedEvent);
      // 
      // pnlMrc88Emulation
      // 
      this.pnlMrc88Emulation.Controls.Add(this.mrc88Emulation);
      this.pnlMrc88Emulation.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnlMrc88Emulation.Location = new System.Drawing.Point(0, 0);
      this.pnlMrc88Emulation.Name = "pnlMrc88Emulation";
      this.pnlMrc88Emulation.Size = new System.Drawing.Size(289, 349);
      this.pnlMrc88Emulation.TabIndex = 23;
      // 
      // mrc88Emulation
      // 
      this.mrc88Emulation.Location = new System.Drawing.Point(9, 12);
      this.mrc88Emulation.Name = "mrc88Emulation";
      this.mrc88Emulation.Size = new System.Drawing.Size(272, 247);
      this.mrc88Emulation.TabIndex = 20;
      // 
      // tabControl
      // 
      this.tabControl.Controls.Add(this.tabPage1);
      this.tabControl.Controls.Add(this.tabPage2);
      this.tabControl.Controls.Add(this.tabPage3);
      this.tabControl.Controls.Add(this.tabPage4);
      this.tabControl.Dock = System.Windows.Forms.DockStyle.Top;
      this.tabControl.Location = new System.Drawing.Point(0, 0);
      this.tabControl.Name = "tabControl";
      this.tabControl.SelectedIndex = 0;
      this.tabControl.Size = new System.Drawing.Size(297, 375);
      this.tabControl.TabIndex = 24;
      // 
      // tabPage1
      // 
      this.tabPage1.Controls.Add(this.pnlSettings);
      this.tabPage1.Location = new System.Drawing.Point(4, 22);
      this.tabPage1.Name = "tabPage1";
      this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage1.Size = new System.Drawing.Size(289, 349);
      this.tabPage1.TabIndex = 0;
      this.tabPage1.Text = "Settings";
      this.tabPage1.UseVisualStyleBackColor = true;
      // 
      // tabPage2
      // 
      this.tabPage2.Controls.Add(this.pnlRs232Settings);
      this.tabPage2.Location = new System.Drawing.Point(4, 22);
      this.tabPage2.Name = "tabPage2";
      this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage2.Size = new System.Drawing.Size(289, 349);
      this.tabPage2.TabIndex = 1;
      this.tabPage2.Text = "RS232";
      this.tabPage2.UseVisualStyleBackColor = true;
      // 
      // tabPage3
      // 
      this.tabPage3.Controls.Add(this.pnlMrc88Emulation);
      this.tabPage3.Location = new System.Drawing.Point(4, 22);
      this.tabPage3.Name = "tabPage3";
      this.tabPage3.Size = new System.Drawing.Size(289, 349);
      this.tabPage3.TabIndex = 2;
      this.tabPage3.Text = "MRC88 Emulation";
      this.tabPage3.UseVisualStyleBackColor = true;
      // 
      // tabPage4
      // 
      this.tabPage4.Controls.Add(this.lblPwdNote);
      this.tabPage4.Controls.Add(this.grpPassword);
      this.tabPage4.Location = new System.Drawing.Point(4, 22);
      this.tabPage4.Name = "tabPage4";
      this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
      this.tabPage4.Size = new System.Drawing.Size(289, 349);
      this.tabPage4.TabIndex = 3;
      this.tabPage4.Text = "Password";
      this.tabPage4.UseVisualStyleBackColor = true;
      // 
      // lblPwdNote
      // 
      this.lblPwdNote.AutoSize = true;
      this.lblPwdNote.FlatStyle = System.Windows.Forms.FlatStyle.System;
      this.lblPwdNote.Location = new System.Drawing.Point(4, 22);
      this.lblPwdNote.Name = "lblPwdNote";
      this.lblPwdNote.Size = new System.Drawing.Size(280, 13);
      this.lblPwdNote.TabIndex = 13;
      this.lblPwdNote.Text = "Note: This feature is only available on Commercial models.";
      this.lblPwdNote.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // OptionsSP4
      // 
      this.AutoScroll = true;
      this.Controls.Add(this.tabControl);
      this.Name = "OptionsSP4";
      this.Size = new System.Drawing.Size(297, 433);
      this.Load += new System.EventHandler(this.OptionsSP4_Load);
      this.Controls.SetChildIndex(this.tabControl, 0);
      this.grpBackLight.ResumeLayout(false);
      this.grpDisplayOrientation.ResumeLayout(false);
      this.grpLineInputRole.ResumeLayout(false);
      this.grpLed.ResumeLayout(false);
      this.grpLed.PerformLayout();
      this.grpGroupCode.ResumeLayout(false);
      this.pnlSettings.ResumeLayout(false);
      this.grpPassword.ResumeLayout(false);
      this.grpPassword.PerformLayout();
      this.pnlPwdSettings.ResumeLayout(false);
      this.pnlPwdSettings.PerformLayout();
      this.pnlRs232Settings.ResumeLayout(false);
      this.pnlMrc88Emulation.ResumeLayout(false);
      this.tabControl.ResumeLayout(false);
      this.tabPage1.ResumeLayout(false);
      this.tabPage2.ResumeLayout(false);
      this.tabPage3.ResumeLayout(false);
      this.tabPage4.ResumeLayout(false);
      this.tabPage4.PerformLayout();
      this.ResumeLayout(false);

    }
    #endregion
    
    #region Windows designer UI Variables

    protected System.Windows.Forms.GroupBox grpBackLight;
    protected System.Windows.Forms.GroupBox grpDisplayOrientation;
    protected System.Windows.Forms.RadioButton rbtnDownView;
    protected System.Windows.Forms.RadioButton rbtnUpView;
    protected System.Windows.Forms.GroupBox grpLineInputRole;
    protected System.Windows.Forms.RadioButton rbtnLineRoleOuput;
    protected System.Windows.Forms.RadioButton rbtnLineRoleInput;
    protected System.Windows.Forms.GroupBox grpLed;
    protected SelvaRa.XTGroupCode xtRc68BankTrack;
    protected System.Windows.Forms.ComboBox cmbBackLight;
    protected System.Windows.Forms.GroupBox grpGroupCode;
    protected System.Windows.Forms.Panel pnlSettings;
    private System.ComponentModel.IContainer components;
    protected SelvaRa.XTGroupCode xtGroupCode;


    private MRC88Emulation mrc88Emulation;
    protected SelvaRa.XTRs232RouterSettings xtRs232RouterSettings;
    protected System.Windows.Forms.CheckBox cbTrackLed;
    private System.Windows.Forms.Panel pnlRs232Settings;
    private System.Windows.Forms.Panel pnlMrc88Emulation;
    protected System.Windows.Forms.GroupBox grpPassword;
    private System.Windows.Forms.CheckBox chkPasswordEnabled;
    private System.Windows.Forms.TextBox txtPassword;
    protected System.Windows.Forms.ComboBox cmbPasswordLockTimeout;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Panel pnlPwdSettings;
    private System.Windows.Forms.Label lblPassword;
    private System.Windows.Forms.TabControl tabControl;
    private System.Windows.Forms.TabPage tabPage1;
    private System.Windows.Forms.TabPage tabPage2;
    private System.Windows.Forms.TabPage tabPage3;
    private System.Windows.Forms.TabPage tabPage4;
    private System.Windows.Forms.Label lblPwdNote;
    #endregion

    #region Private Member Varaiables
    /// <summary>
    /// Set once in InitializeOptions when Options is a GUIOptionsSP4. It is null before Load and
    /// whenever that cast fails.
    /// </summary>
    private GUIOptionsSP4 m_optionsSP4;

    #endregion

    private void chkPasswordEnabled_CheckedChanged(object sender, EventArgs e)
    {
      // The password fields start disabled in the designer and only follow the Enabled checkbox
      // once it changes.
      pnlPwdSettings.Enabled = PasswordEnabled;
    }

    private void OptionsSP4_Load(object sender, EventArgs e)
    {
      // The RS232 control needs its driver list set before ReadRs232Options hands it the stored
      // settings, so InitRs232Control runs before InitializeOptions.
      InitBankTracking();
      InitRs232Control();
      InitializeOptions();
    }

    /// <summary>
    /// Called from both the design time constructor and the Load handler, so the captions show up
    /// in both cases.
    /// </summary>
    private void InitBankTracking()
    {
      xtRc68BankTrack.Caption = "Bank Tracking";
      xtGroupCode.Caption = "System";
    }

    /// <summary>
    /// Writes all three password values even when Enabled is unchecked, so a stored password and
    /// timeout are kept for later.
    /// </summary>
    private void SavePasswordOptions()
    {
      if ((m_optionsSP4 != null) && (m_optionsSP4.PasswordOptions != null))
      {
        m_optionsSP4.PasswordOptions.LockTimeout = PasswordLockTimeout;
        m_optionsSP4.PasswordOptions.Password = Password;
        m_optionsSP4.PasswordOptions.Enabled = PasswordEnabled;
      }
    }
    /// <summary>
    /// An invalid password cancels both the save and the base OK handling, so the panel stays open.
    /// The check runs even when the password is not enabled.
    /// </summary>
    protected override void btnOk_Click(object sender, EventArgs e)
    {
      // IsPasswordValid shows its own warning, so a failed check only has to skip everything
      // below.
      if (IsPasswordValid())
      {
        if (m_optionsSP4 != null)
        {
          SaveOptions();
          
          // Recalculate the memory whenever the options are updated
          TxnEngine.CalculateMemory();
        }

        // This runs for any valid password, including when m_optionsSP4 is null and nothing was
        // saved.
        base.btnOk_Click(sender, e);
      }
    }

    /// <summary>
    /// Copies the router flags and the default port unchanged, and then stores each list entry
    /// under its 0-based port.
    /// </summary>
    private void SaveRs232RouterOptions()
    {
      if (m_optionsSP4 != null)
      {
        m_optionsSP4.RouterEnabled = xtRs232RouterSettings.RouterEnabled;
        m_optionsSP4.RouterDefaultPortEnabled = xtRs232RouterSettings.RouterDefaultPortEnabled;
        m_optionsSP4.RouterDefaultPort = xtRs232RouterSettings.DefaultPort;

        ArrayList settings = xtRs232RouterSettings.Rs232RouterSettings;

        foreach (System.Object x in settings)
        {
          telvato.marshal.GUIRs232Settings settings1 = x as telvato.marshal.GUIRs232Settings;

          // This turns the 1-based port shown in the control back into the 0-based index used for
          // storage. It changes the object held in the control's list in place.
          settings1.Port --;

          // For example, an entry shown as port 3 becomes port 2 and is stored with
          // SetRouterRs232Settings(2, entry).
          m_optionsSP4.SetRouterRs232Settings(settings1.Port, settings1);
        }
      }
    }    
    /// <summary>
    /// The plain RS232 settings are written before the router settings. Both are read from the same
    /// RS232 control.
    /// </summary>
    private void SaveRs232Options()
    {
      if (m_optionsSP4 != null)
      {
        m_optionsSP4.Rs232Settings = xtRs232RouterSettings.Rs232Settings;
        SaveRs232RouterOptions();
      }
    }

    /// <summary>
    /// UpdateDisplay runs only after both the plain and the router settings have been handed over,
    /// so the control redraws once with the complete data.
    /// </summary>
    private void ReadRs232Options()
    {
      if (m_optionsSP4 != null)
      {
        xtRs232RouterSettings.Rs232Settings = m_optionsSP4.Rs232Settings;
        ReadRs232RouterOptions();
        xtRs232RouterSettings.UpdateDisplay();
      }
    }
    private void ReadRs232RouterOptions()
    {
      if (m_optionsSP4 != null)
      {
        ArrayList arrayList = new ArrayList();

        // Router ports are stored 0-based, for 0 through 7, and shown 1-based. For example, stored
        // port 0 is shown as port 1. Ports that return null settings are left out of the list.
        for(uint port = 0; port < 8; port ++)
        {
          telvato.marshal.GUIRs232Settings settings = m_optionsSP4.GetRouterRs232Settings(port);

          if (settings != null)
          {
            settings.Port = port + 1;
            arrayList.Add(settings);
          }
        }

        // The new list replaces the control's whole router list. The default port is copied as
        // stored, without the 1-based shift applied to the list entries.
        xtRs232RouterSettings.Rs232RouterSettings = arrayList;
        xtRs232RouterSettings.DefaultPort = m_optionsSP4.RouterDefaultPort;
        xtRs232RouterSettings.RouterDefaultPortEnabled = m_optionsSP4.RouterDefaultPortEnabled;
        xtRs232RouterSettings.RouterEnabled = m_optionsSP4.RouterEnabled;
      }
    }

    private void txtPassword_KeyPress(object sender, KeyPressEventArgs e)
    {
      // Only digits and control keys such as Backspace get through. Every other key is swallowed.
      if (!Char.IsControl(e.KeyChar) && !Char.IsDigit(e.KeyChar))
      {
        // Setting Handled stops the character from reaching the text box, so a pasted string is
        // the only way other characters could get in.
        e.Handled = true;
      }
    }

    /// <summary>
    /// Checks the text box content even while the password settings are disabled. It returns false
    /// after showing a warning box.
    /// </summary>
    private bool IsPasswordValid()
    {
      bool valid = true;

      // The message is built from the same limits the validator uses, so it stays accurate if
      // those limits change.
      if (!GUIPasswordOptions.IsPasswordValid(txtPassword.Text))
      {
        // For example, limits of 4 and 10 give "Password must be between 4 and 10 digits."
        string msg = "Password must be between " + GUIPasswordOptions.MinPasswordLength + " and " + GUIPasswordOptions.MaxPasswordLength + " digits.";

        MessageBox.Show(msg, "SmartpadLCD Options", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

        valid = false;
      }

      return valid;
    }
  }
}
