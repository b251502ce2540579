/*
 * Enumerations for the graphic objects of a GTL: their kinds, their element types, bar and text
 * emulation, bar layout, alignment, resize directions, navigation and paste options. Many members
 * are aliases that share the number of the member they name. Comparing against any alias therefore
 * matches the same value, but turning a number back into a name may return any of its aliases.
 */
namespace telvato.ManagedEnums
{
    /// <summary>
    /// Kind of object a GTL shows. The engine, the property grid, the driver dictionary and the
    /// SP4 canvas name the kinds differently; each spelling is an alias.
    /// </summary>
    public enum GraphicType
    {
        /// <summary>
        /// Zero is the default of an unset GraphicType field, so such a field reads as unknown.
        /// </summary>
        GfxObjTypeUnknown = 0,
        GTL_BUTTON = 1,
        GTL_TOUCH_BUTTON = 2,
        GTL_IMAGELIST = 3,
        GTL_TEXTBOX = 4,
        GTL_BAR = 5,
        GTL_BATTERY_METER = 6,

        /// <summary>
        /// The aliases add no kinds, so GfxObjTypeButton == GTL_BUTTON holds. GTL_TOUCH_BUTTON has
        /// no alias.
        /// </summary>
        SV_GTL_GRAPHIC_TYPE_NONE = GfxObjTypeUnknown,
        GfxObjTypeButton = GTL_BUTTON,
        SV_GTL_GRAPHIC_TYPE_LIST = GTL_IMAGELIST,
        TELVATO_GFX_TEXT = GTL_TEXTBOX,
        TELVATO_GFX_BAR = GTL_BAR,
        SV_GTL_GRAPHIC_TYPE_BAR = GTL_BAR,
        TELVATO_GFX_BATTERY = GTL_BATTERY_METER
    }

    /// <summary>
    /// These numbers differ from GraphicType's: a text box is 3 here but 4 there, so converting
    /// between the two needs a mapping, not a cast.
    /// </summary>
    public enum GfxElementTypes
    {
        GFX_TYPE_BGPIP = 0,
        GFX_TYPE_BUTTON = 1,
        GFX_TYPE_GRAPHIC = 2,
        GFX_TYPE_TEXTBOX = 3,
        GFX_TYPE_BAR = 4,
        GFX_TYPE_BATTERY = 5
    }

    public enum GfxBarMrcEmulationType
    {
        GFX_BAR_MRC_EMULATION_UNKNOWN = 0,
        GFX_BAR_MRC_EMULATION_BALANCE = 1,
        GFX_BAR_MRC_EMULATION_BASS = 2,
        GFX_BAR_MRC_EMULATION_TREBLE = 3,
        GFX_BAR_MRC_EMULATION_VOLUME = 4,

        GfxBarMrcEmulationTypeBalance = GFX_BAR_MRC_EMULATION_BALANCE,
        GfxBarMrcEmulationTypeBass = GFX_BAR_MRC_EMULATION_BASS,
        GfxBarMrcEmulationTypeTreble = GFX_BAR_MRC_EMULATION_TREBLE,
        GfxBarMrcEmulationTypeVolume = GFX_BAR_MRC_EMULATION_VOLUME
    }

    public enum GfxTextMrcEmulationType
    {
        GFX_TEXT_MRC_EMULATION_UNKNOWN = 0,
        GFX_TEXT_MRC_EMULATION_SINGELZONE_STATUSES = 1,
        GFX_TEXT_MRC_EMULATION_SINGLEZONE_INFORMATION = 2,
        /// <summary>
        /// This member has its own value, 3, with no upper-case twin; UNKNOWN likewise has no
        /// CamelCase alias.
        /// </summary>
        GfxTextMrcEmulationTypeMRC88m = 3,

        GfxTextMrcEmulationTypeStatus = GFX_TEXT_MRC_EMULATION_SINGELZONE_STATUSES,
        GfxTextMrcEmulationTypeDisplay = GFX_TEXT_MRC_EMULATION_SINGLEZONE_INFORMATION
    }

    public enum GfxBarLayoutType
    {
        GfxBarLayoutTypeHorzRight = 0,
        /// <summary>
        /// A member without a value takes the one before plus one, so VertTop is 1.
        /// </summary>
        GfxBarLayoutTypeVertTop
    }

    public enum GfxBarType
    {
        BarType_None = 0,
        BarType_SolidBar
    }

    public enum AlignMentType
    {
        AlignVertically = 0,
        AlignHorizontally
    }

    /// <summary>
    /// Same values as MinoVel.Graphic.ResizeHandle, from which it is cast.
    /// </summary>
    public enum ResizeGraphicDirection
    {
        /// <summary>
        /// The order must match ResizeHandle's member for member, since a value is cast across
        /// unchanged.
        /// </summary>
        NorthEast = 0,
        SouthWest = 1,
        NorthWest = 2,
        SouthEast = 3,
        East = 4,
        West = 5,
        South = 6,
        North = 7,
        None = 8
    }

    public enum NavigationType
    {
        NavigationTypeNone = 0,
        NavigationTypeGotoNew,
        NavigationTypeGotoPrev,
        NavigationTypeGotoHome,

        /// <summary>
        /// BACK is GotoPrev, value 2.
        /// </summary>
        NAVIGATION_TYPE_BACK = NavigationTypeGotoPrev
    }

    public enum PasteLocationType
    {
        XTPasteLocationCursor = 0
    }

    public enum XTPasteDestinationType
    {
        XTPasteDestinationObject = 0
    }

    public enum SourceTypes
    {
    }
}
