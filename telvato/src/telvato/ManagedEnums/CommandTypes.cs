/*
 * Enums describing commands: their data kind, output routing, paste source, toggle recording,
 * drivers and parameters. An alias shares the number of the value it names. Listing both names of
 * one value as cases in the same switch does not compile, and ToString on a shared value may
 * return either name.
 */
namespace telvato.ManagedEnums
{
    /// <summary>
    /// Kind of data a command carries. The palette (e...) and the auto-build wizard
    /// (SERIAL, HEXIR, IRCODE...) name the same kinds differently, as their image and bucket
    /// switches show; those spellings are aliases.
    /// </summary>
    public enum CommandDataType
    {
        /// <summary>
        /// 0 is also the default of an unset field; Unknown, UNKNOWN and eNULL are all this value.
        /// </summary>
        Unknown = 0,
        IR,
        TOGGLEIR,
        LEARNED,
        SerialData,
        HEXIR,
        IRCODE,
        TOGGLEIRCODE,
        Delay,
        Repeat,
        TunerCommand,
        TunerPreset,
        RsCommand,
        PortConfigRsCommand,
        eHA_POWER,
        eAdvRelay,
        eXIR2,
        CMD_DATA_AMPLIFIER,
        CDT_COMMAND,
        CDT_COMMAND_VOLUME,
        CDT_GSIR,
        CDT_REVIEW_MAIN,
        CDT_NAKAMICHI,
        CDT_EELP,
        CDT_MSP,
        CDT_RS232_CODE,
        CDT_USER_RS232,
        GUICmdTypeOutputRoutingHDC,
        AUDIO,
        DEFAULT_IR,

        /// <summary>
        /// Aliases add no numbers, so the main list keeps its numbering, Unknown 0 through
        /// DEFAULT_IR 29.
        /// </summary>
        UNKNOWN = Unknown,
        eNULL = Unknown,
        SERIAL = SerialData,
        eRS232 = SerialData,
        eHEX_IR = HEXIR,
        UEI_SIMPLE = IRCODE,
        UEI_SIMPLE_V2 = TOGGLEIRCODE
    }

    public enum CmdRoutingOutputType
    {
        CRO_CURRENT_ZONE = 0,
        CRO_ZONE,
        CRO_CURRENT_SOURCE,
        CRO_SOURCE,
        evRS232Output,
        REMOTE_RF,
        IR_PORT,

        /// <summary>
        /// Current is 0 and Number is 1, the same numbers as the two zone values.
        /// </summary>
        Current = CRO_CURRENT_ZONE,
        Number = CRO_ZONE
    }

    public enum BCIPasteSourceType
    {
        eCommands = 0,
        eBrand,
        eComponent
    }

    public enum BciToggleRecordType
    {
        None = 0,
        ToggleCommand,
        Off
    }

    public enum DriverType
    {
        DRV_NONE = 0,
        DRV_TUNER,
        DRV_HD88,
        DRV_MCS,
        DRV_IPMC,
        SaRs232Driver,
        Monk,
        DRV_XIS100,

        /// <summary>
        /// NoDriver is 0, the same as DRV_NONE.
        /// </summary>
        NoDriver = DRV_NONE
    }

    public enum DriverInputType
    {
        /// <summary>
        /// The only value, and also the default 0.
        /// </summary>
        RS232 = 0
    }

    public enum DriverTranslationType
    {
        NONE = 0,
        UNIT_TYPE,
        ASCII_IO,
        ASCII_SUPRESS_OUTPUT,
        BINARY,
        BINARY_SUPRESS_OUTPUT
    }

    public enum ParameterType
    {
        OnOff = 0,
        Range,
        Number,
        List
    }
}
