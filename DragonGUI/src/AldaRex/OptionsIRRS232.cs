/*
 * Shows and edits serial port settings and a group code for the options in m_options, which comes
 * from BaseOptions. The engine constructor builds the controls and loads the allowed serial
 * choices. It then copies the current serial settings and zone 1's group code into the two
 * controls. When OK is clicked, both values are written back to m_options before the base OK
 * handling runs. Each read and write is skipped while m_options is null.
 */
using System.Windows.Forms;

namespace AldaRex
{
  /// <summary>
  /// Summary description for OptionsIRRS232.
  /// </summary>
  public class OptionsIrRs232 : BaseUnit.BaseOptions
  {
    private System.ComponentModel.IContainer components = null;

    private SelvaRa.XTRs232PortSettings xtRs232PortSettings;
    private SelvaRa.XTGroupCode xtGroupCode;

    [System.ComponentModel.DesignOnly(true)]
    public OptionsIrRs232()
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
    }

    public OptionsIrRs232(telvato.CDEGlobalEngine engine)
      : base(engine)
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();

      // Fills the allowed choices first, replacing the designer's lists, before the current values
      // are shown.
      InitRs232Control();
      DisplayOptions();
    }

    private void DisplayOptions()
    {
      DisplayRs232Settings();
      DisplayRc68Settings();
    }

    private void DisplayRc68Settings()
    {
      if (m_options == null)
        return;

      // Only zone 1's group code is shown here, and only zone 1's is written back on OK.
      xtGroupCode.GroupCode = m_options.GetZoneOptions(1).Rc68DisplayGroupCode;
    }

    private void DisplayRs232Settings()
    {
      if (m_options == null)
        return;

      telvato.marshal.GUIRs232Settings rs232Settings = m_options.Rs232Settings;

      // With no stored settings, the control keeps the defaults set in InitializeComponent.
      if (rs232Settings == null)
        return;

      xtRs232PortSettings.eBaudRate = rs232Settings.BaudRate;
      xtRs232PortSettings.eDataBits = rs232Settings.DataBits;
      xtRs232PortSettings.eParity = rs232Settings.Parity;
      xtRs232PortSettings.eStopBits = rs232Settings.StopBits;
    }

    private void InitRc68CodeControl()
    {
      // Display the current group code, if any.
      xtGroupCode.GroupCode = m_options.GetZoneOptions(1).Rc68DisplayGroupCode;
    }

    private void InitRs232Control()
    {
      if (m_options != null)
      {
        xtRs232PortSettings.SupportedBaudRates = m_options.SupportedRs232BaudRates;
        xtRs232PortSettings.SupportedDataBits = m_options.SupportedRs232DataBits;
        xtRs232PortSettings.SupportedParities = m_options.SupportedRs232ParityTypes;
        xtRs232PortSettings.SupportedStopBits = m_options.SupportedRS232StopBits;
      }
    }

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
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


    #region Windows Form Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.xtRs232PortSettings = new SelvaRa.XTRs232PortSettings();
      this.xtGroupCode = new SelvaRa.XTGroupCode();
      this.SuspendLayout();
      // 
      // xtRs232PortSettings
      // 
      this.xtRs232PortSettings.eBaudRate = ((telvato.ManagedEnums.RS232BaudRateType)(9600));
      this.xtRs232PortSettings.eDataBits = ((telvato.ManagedEnums.RS232DataBitsType)(8));
      this.xtRs232PortSettings.eParity = ((telvato.ManagedEnums.RS232ParityType)(0));
      this.xtRs232PortSettings.eStopBits = ((telvato.ManagedEnums.RS232StopBitsType)(0));
      this.xtRs232PortSettings.Location = new System.Drawing.Point(19, 94);
      this.xtRs232PortSettings.Name = "xtRs232PortSettings";
      this.xtRs232PortSettings.Size = new System.Drawing.Size(215, 185);
      this.xtRs232PortSettings.SupportedBaudRates = new telvato.ManagedEnums.RS232BaudRateType[] {
                                                                                                telvato.ManagedEnums.RS232BaudRateType.RS232BaudRate110Bps,
                                                                                                telvato.ManagedEnums.RS232BaudRateType.RS232BaudRate300Bps,
                                                                                                telvato.ManagedEnums.RS232BaudRateType.RS232BaudRate1200Bps,
                                                                                                telvato.ManagedEnums.RS232BaudRateType.RS232BaudRate2400Bps,
                                                                                                telvato.ManagedEnums.RS232BaudRateType.RS232BaudRate4800Bps,
                                                                                                telvato.ManagedEnums.RS232BaudRateType.RS232BaudRate9600Bps,
                                                                                                telvato.ManagedEnums.RS232BaudRateType.RS232BaudRate19200Bps,
                                                                                                telvato.ManagedEnums.RS232BaudRateType.RS232BaudRate38400Bps,
                                                                                                telvato.ManagedEnums.RS232BaudRateType.RS232BaudRate57600Bps};
      this.xtRs232PortSettings.SupportedDataBits = new telvato.ManagedEnums.RS232DataBitsType[] {
                                                                                               telvato.ManagedEnums.RS232DataBitsType.RS232DataBitsSeven,
                                                                                               telvato.ManagedEnums.RS232DataBitsType.RS232DataBitsEight,
                                                                                               telvato.ManagedEnums.RS232DataBitsType.RS232DataBits9Bit,
                                                                                               telvato.ManagedEnums.RS232DataBitsType.RS232DataBits16Bit};
      this.xtRs232PortSettings.SupportedParities = new telvato.ManagedEnums.RS232ParityType[] {
                                                                                             telvato.ManagedEnums.RS232ParityType.RS232ParityTypeNone,
                                                                                             telvato.ManagedEnums.RS232ParityType.RS232ParityTypeOdd,
                                                                                             telvato.ManagedEnums.RS232ParityType.RS232ParityTypeEven};
      this.xtRs232PortSettings.SupportedStopBits = new telvato.ManagedEnums.RS232StopBitsType[] {telvato.ManagedEnums.RS232StopBitsType.RS232StopBitsOne,
                                                                                               telvato.ManagedEnums.RS232StopBitsType.RS232StopBitsOnePointFive,
                                                                                               telvato.ManagedEnums.RS232StopBitsType.RS232StopBitsTwo};
      this.xtRs232PortSettings.TabIndex = 19;
      // 
      // xtGroupCode
      // 
      this.xtGroupCode.Caption = "Group Code";
      this.xtGroupCode.GroupCode = 0;
      this.xtGroupCode.Location = new System.Drawing.Point(28, 5);
      this.xtGroupCode.Name = "xtGroupCode";
      this.xtGroupCode.Size = new System.Drawing.Size(197, 80);
      this.xtGroupCode.TabIndex = 20;
      // 
      // OptionsIrRs232
      // 
      this.Controls.Add(this.xtRs232PortSettings);
      this.Controls.Add(this.xtGroupCode);
      this.Name = "OptionsIrRs232";
      this.Size = new System.Drawing.Size(253, 340);
      this.Controls.SetChildIndex(this.xtGroupCode, 0);
      this.Controls.SetChildIndex(this.xtRs232PortSettings, 0);
      this.ResumeLayout(false);

    }
    #endregion

    private void UpdateRs232Settings()
    {
      if (m_options == null)
        return;

      // A new settings object is filled from the control and assigned whole, replacing the stored
      // one rather than editing it in place.
      telvato.marshal.GUIRs232Settings rs232Settings = new telvato.marshal.GUIRs232Settings();

      rs232Settings.StopBits = xtRs232PortSettings.eStopBits;
      rs232Settings.Parity = xtRs232PortSettings.eParity;
      rs232Settings.BaudRate = xtRs232PortSettings.eBaudRate;
      rs232Settings.DataBits = xtRs232PortSettings.eDataBits;

      m_options.Rs232Settings = rs232Settings;
    }

    private void UpdateRc68Settings()
    {
      if (m_options != null)
      {
        m_options.GetZoneOptions(1).Rc68DisplayGroupCode = xtGroupCode.GroupCode;
      }
    }

    private void UpdateSettings()
    {
      UpdateRc68Settings();
      UpdateRs232Settings();
    }

    protected override void btnOk_Click(object sender, System.EventArgs e)
    {
      // Settings are saved first, so the options already hold the edited values when the base
      // handler runs.
      UpdateSettings();
      base.btnOk_Click(sender, e);
    }
  }
}
