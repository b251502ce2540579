/*
 * Option enumerations for keypad emulation, display orientation, status lines, IR output, preamp
 * volume and paging. Unnumbered members count on from the one before.
 */
namespace telvato.ManagedEnums
{
    /// <summary>
    /// Values 0..3 follow the emulation combo box: "No emulation", "MRC88", "MRC88m - Full",
    /// "MRC88m - Simple".
    /// </summary>
    public enum KeypadEmulationType
    {
        KEYPADEMUL_NoEmul = 0,
        KeypadEmulationMRC88 = 1,
        KeypadEmulationMRC88m = 2,
        KeypadEmulationMRC88_16zone = 3
    }

    public enum DisplayOrientationType
    {
        Up = 0,
        Down
    }

    public enum StatusLineRoleType
    {
        Input = 0,
        Output
    }

    public enum IrOutIntensityType
    {
        Low = 0,
        Medium,
        High
    }

    public enum PreampVolumeType
    {
        PreampOutputVolume = 0
    }

    public enum PagingActionType
    {
        None = 0,
        MuteOnly,
        WhenOn,
        Always
    }

    public enum PagingAudioSourceType
    {
        EXCLUDE_AUDIO = 0,
        /// <summary>
        /// The audio sources are numbered from one, so Source n has value n; External is 9 and
        /// Server 10.
        /// </summary>
        Source1,
        Source2,
        Source3,
        Source4,
        Source5,
        Source6,
        Source7,
        Source8,
        External,
        Server
    }

    public enum PagingControlSourceType
    {
        EXCLUDE_CONTROL = 0,
        /// <summary>
        /// One is 1, up to Eight as 8.
        /// </summary>
        One,
        Two,
        Three,
        Four,
        Five,
        Six,
        Seven,
        Eight
    }

    public enum PagingSwitchType
    {
        None = 0,
        Audio,
        AudioVideo
    }
}
