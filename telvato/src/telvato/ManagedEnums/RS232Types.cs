/*
 * Enumerations of the serial settings: baud rate, data bits, parity and stop bits. Each holds one
 * base member per setting plus alias groups, one group per naming style. Only the baud rate's
 * value is the setting itself: data bits use one bit per choice, and parity and stop bits are
 * plain codes from zero.
 */
namespace telvato.ManagedEnums
{
    /// <summary>
    /// Serial baud rates. Each value is the rate itself: the settings control shows the number
    /// as the list text. The GUI modules name the rates under six spellings, kept as aliases.
    /// </summary>
    public enum RS232BaudRateType
    {
        /// <summary>
        /// Because each value is the rate, (int)Baud_9600 gives 9600 with no lookup.
        /// </summary>
        RS232BaudRate110Bps = 110,
        RS232BaudRate300Bps = 300,
        RS232BaudRate1200Bps = 1200,
        RS232BaudRate2400Bps = 2400,
        RS232BaudRate4800Bps = 4800,
        RS232BaudRate9600Bps = 9600,
        RS232BaudRate19200Bps = 19200,
        RS232BaudRate38400Bps = 38400,
        RS232BaudRate57600Bps = 57600,
        /// <summary>
        /// The Baud_ spelling aliases 115200, but the RS232_BAUDS_ and RS232BaudRate...Bps groups
        /// have no 115200 member.
        /// </summary>
        BaudRate115200 = 115200,

        RS232_BAUDS_110 = RS232BaudRate110Bps,
        RS232_BAUDS_300 = RS232BaudRate300Bps,
        RS232_BAUDS_1200 = RS232BaudRate1200Bps,
        RS232_BAUDS_2400 = RS232BaudRate2400Bps,
        RS232_BAUDS_4800 = RS232BaudRate4800Bps,
        RS232_BAUDS_9600 = RS232BaudRate9600Bps,
        RS232_BAUDS_19200 = RS232BaudRate19200Bps,
        RS232_BAUDS_38400 = RS232BaudRate38400Bps,
        RS232_BAUDS_57600 = RS232BaudRate57600Bps,

        BaudRate110 = RS232BaudRate110Bps,
        BaudRate300 = RS232BaudRate300Bps,
        BaudRate1200 = RS232BaudRate1200Bps,
        BaudRate2400 = RS232BaudRate2400Bps,
        BaudRate4800 = RS232BaudRate4800Bps,
        BaudRate9600 = RS232BaudRate9600Bps,
        BaudRate19200 = RS232BaudRate19200Bps,
        BaudRate38400 = RS232BaudRate38400Bps,
        BaudRate57600 = RS232BaudRate57600Bps,

        Baud_110 = RS232BaudRate110Bps,
        Baud_300 = RS232BaudRate300Bps,
        Baud_1200 = RS232BaudRate1200Bps,
        Baud_2400 = RS232BaudRate2400Bps,
        Baud_4800 = RS232BaudRate4800Bps,
        Baud_9600 = RS232BaudRate9600Bps,
        Baud_19200 = RS232BaudRate19200Bps,
        Baud_38400 = RS232BaudRate38400Bps,
        Baud_57600 = RS232BaudRate57600Bps,
        Baud_115200 = BaudRate115200,

        /// <summary>
        /// These two spellings exist for 9600 only.
        /// </summary>
        Baud9600 = RS232BaudRate9600Bps,
        BAUD_9600 = RS232BaudRate9600Bps
    }

    /// <summary>
    /// Serial data bits. One bit per choice (5, 6, 7, 8 data bits, then 9 and 16), so that the
    /// RF2IR settings' Data_1..Data_8 name the four usual choices; Eight is 8 either way.
    /// </summary>
    public enum RS232DataBitsType
    {
        /// <summary>
        /// A cast to int does not give the bit count except for Eight: (int)Seven is 4 and
        /// RS232DataBits9Bit is 16.
        /// </summary>
        Five = 1,
        Six = 2,
        Seven = 4,
        Eight = 8,
        RS232DataBits9Bit = 16,
        RS232DataBits16Bit = 32,

        FIVE = Five,
        SIX = Six,
        SEVEN = Seven,
        EIGHT = Eight,
        RS232_5_BITS = Five,
        RS232_6_BITS = Six,
        RS232_7_BITS = Seven,
        RS232_8_BITS = Eight,
        RS232DataBitsSeven = Seven,
        RS232DataBitsEight = Eight,
        /// <summary>
        /// The suffix of Data_n is the member's value, not its bit count, so Data_4 means seven
        /// data bits.
        /// </summary>
        Data_1 = Five,
        Data_2 = Six,
        Data_4 = Seven,
        Data_8 = Eight
    }

    public enum RS232ParityType
    {
        None = 0,
        Odd = 1,
        Even = 2,

        NONE = None,
        ODD = Odd,
        EVEN = Even,
        RS232_NO_PARITY = None,
        RS232_ODD_PARITY = Odd,
        RS232_EVEN_PARITY = Even,
        RS232ParityTypeNone = None,
        RS232ParityTypeOdd = Odd,
        RS232ParityTypeEven = Even
    }

    public enum RS232StopBitsType
    {
        /// <summary>
        /// The value is not the stop-bit count: One is 0 and Two is 2, so a count cannot be read
        /// off with a cast.
        /// </summary>
        One = 0,
        OnePointFive = 1,
        Two = 2,

        ONE = One,
        ONE_AND_HALF = OnePointFive,
        TWO = Two,
        RS232_1_STOP = One,
        RS232_1_AND_HALF_STOP = OnePointFive,
        RS232_2_STOP = Two,
        RS232StopBitsOne = One,
        RS232StopBitsOnePointFive = OnePointFive,
        RS232StopBitsTwo = Two,
        /// <summary>
        /// Stop_1_5 has value 1 (OnePointFive), not 1.5.
        /// </summary>
        Stop_1 = One,
        Stop_1_5 = OnePointFive,
        Stop_2 = Two
    }
}
