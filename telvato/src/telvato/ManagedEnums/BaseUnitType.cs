namespace telvato.ManagedEnums
{
    public enum BaseUnitType
    {
        BU_Unknown = 0,
        REMOTE_RC68,
        XTR39,
        XTRCP,
        XTRCS,
        HMCP100,
        XTRCPSmall,
        XTRCPMed,
        XTRCPLarge,
        XTRCPXLarge,
        HMCP400,
        HMCP500,
        Magnum8,
        Waterpad,
        evMRC44,
        evMRC88,
        evIRD,
        evMRC88m,
        evMRC88mBridge,
        evLCD_4,
        evLCD_7,
        evLCD_7i,
        evLCD_9,
        evLCD_10i,
        evLCD_19,
        evLCD_22,
        evLCD_22i,
        evXTR,
        evRF2IR,
        evRF2IR2WAY,
        SPLCD39_NONXTP_XCEL,
        SPLCD39_XTP,
        SPLCD39_XTP_XCEL,
        SPLCD64_NONXTP_XCEL,
        SPLCD64_XTP_XCEL,
        SSP,
        HTD2_Forward_Compatible,
        X11_Forward_Compatible,
        X9,
        BaseUnitSPLCD39g,
        BaseUnitSPLCD57g,
        BaseUnitSPLCD64g,
        BaseUnitSPLCD64v,
        LM110,
        PM110,
        EM110_PM110,
        LM1,
        PM1,
        PM1ex,
        EM1_PM1,
        Designer_LM110,
        Designer_PM110,
        Designer_EM110_PM110,
        URC2,
        IRS232,
        RS232IR,
        MAC1,

        // Spellings of one unit, one value each: the SP LCD 3.9 is BaseUnitSPLCD39g, Gen2MinLCD and
        // SPLCD39_NONXTP; the SP LCD 5.7 BaseUnitSPLCD57g and Gen3MinLCD; the SP LCD 6.4
        // BaseUnitSPLCD64g, Gen2LCD and SPLCD64_NONXTP; the SP LCD 6.4v BaseUnitSPLCD64v, Gen3LCD and
        // SPLCD64_XTP; the XTR39 XTR39 and XTR39_NONXTP. SPLCD39_XTP and the _XCEL kinds, which no
        // code tells apart from the first spelling of their size, stay values of their own because
        // the template list holds them beside it; File > New lists none of them.
        Gen2MinLCD = BaseUnitSPLCD39g,
        SPLCD39_NONXTP = BaseUnitSPLCD39g,
        Gen3MinLCD = BaseUnitSPLCD57g,
        Gen2LCD = BaseUnitSPLCD64g,
        SPLCD64_NONXTP = BaseUnitSPLCD64g,
        Gen3LCD = BaseUnitSPLCD64v,
        SPLCD64_XTP = BaseUnitSPLCD64v,
        XTR39_NONXTP = XTR39
    }

    /// <summary>EDIT, the default, edits the unit; PLAY tests the macro of each item clicked.</summary>
    public enum BaseUnitModeType
    {
        EDIT = 0,
        PLAY
    }

    /// <summary>
    /// Devices that can be connected for learning and testing. The palette lists every value but
    /// None, in this order.
    /// </summary>
    public enum ConnectedDeviceType
    {
        None = 0,
        PCIR,
        SPLCD,
        PM110,
        MRC44,
        MRC88,
        URC2,
        XTR39,
        MRC88m
    }

    public enum ModuleType
    {
        NONE = 0,
        CM1,
        CMD1,
        CM4,
        CMD4,
        CM6,
        CMD6,
        KM1,
        KMD1,
        MMD1,
        KM2,
        MMD2,
        KM4,
        MMD4,
        KM6,
        MMD6,
        KM8,
        MMD8
    }

    public enum Rc68KeypadType
    {
        RC68_KEYPAD_NONE = 0,
        Rc68Keypad
    }

    public enum AppDirectoryType
    {
        MyG3Srvr = 0,
        ADGUIICONS,
        ADRESOURCES,
        PALETTE_FILES,
        appDirMrc
    }

    public enum TestMacroResultType
    {
        evTestMacroResult_Unsupported = 0,
        evTestMacroResult_Failed,
        evTestMacroResult_Passed
    }
}
