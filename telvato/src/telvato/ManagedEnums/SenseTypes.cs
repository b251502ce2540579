namespace telvato.ManagedEnums
{
    /// <summary>
    /// The two sensors of a source or sense input. The engine, the power-management control
    /// and the sense-trigger control each name them in their own way; each spelling is an alias.
    /// </summary>
    public enum SenseType
    {
        SenseNone = 0,
        SenseCurrent = 1,
        SenseVideo = 2,

        None = SenseNone,
        SENSE_TYPE_CURRENT = SenseCurrent,
        SENSE_TYPE_VIDEO = SenseVideo,
        SENSE_TYPE_CONTACT_CLOSURE = SenseCurrent,
        SENSE_TYPE_IR = SenseVideo,
        SenseWide = SenseCurrent,
        SenseMicro = SenseVideo
    }

    public enum SenseRoleType
    {
        SensePwrMgmt = 0,
        SenseControlTrigger = 1,

        SENSE_ROLE_TYPE_POWER_MANAGEMENT = SensePwrMgmt
    }

    /// <summary>
    /// The value is also the macro tier of a sense trigger, so each kind has its own number.
    /// </summary>
    public enum SenseTriggerType
    {
        SENSE_TRIGGER_NONE = 0,
        SENSE_TRIGGER_CURRENT_ON = 1,
        SENSE_TRIGGER_CURRENT_OFF = 2,
        SENSE_TRIGGER_VIDEO_ON = 3,
        SENSE_TRIGGER_VIDEO_OFF = 4,
        eContinuous = 5,
        TriggerObject = 6,

        None = SENSE_TRIGGER_NONE,
        On = SENSE_TRIGGER_CURRENT_ON,
        Off = SENSE_TRIGGER_CURRENT_OFF
    }

    /// <summary>
    /// The value is also the macro tier of a power-management object, so each kind has its own
    /// number.
    /// </summary>
    public enum PowerManagementType
    {
        PwrMgtNone = 0,
        PwrMgtOn = 1,
        PwrMgtOff = 2,
        eAutomatic = 3,
        Smartpad4 = 4,
        PowerManagementObject = 5,

        None = PwrMgtNone
    }

    public enum GUISenseType
    {
        None = 0,
        PowerMgt,
        TriggerOn,
        TriggerOff,
        GUISenseTypeDet
    }
}
