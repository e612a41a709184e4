namespace ElnoRex
{
    /// <summary>
    /// Enumerates all possible device error levels.
    /// </summary>
    public enum DeviceErrorLevel : int
    {
        Info,       //!< Informations about the device.
        Warning,    //!< Warnings about the device.
        Error       //!< Errors of the device.
    }

    /// <summary>
    /// Structure for device error.
    /// </summary>
    public struct ErrorState
    {
        public int SubSystemID;         //!< Sub system id. Determines the error subsystem.
        public int Number;              //!< The device error code number.
        public string Text;             //!< The device error message.
        public int? SensorSlotNumber;   //!< The sensor slot number. This value is only set, if the error should be displayed inside the channel view UI protocol ID = 19203.
        public DeviceErrorLevel ErrorLevel; //!< Error level.
    }

    /// <summary>
    /// Enumerates available device types.
    /// </summary>
    public enum DeviceType : int
    {
        // Device types as defined in the MUF protocol ID = 16385
        UNKNOWN = 0,	//!< Unknown device
        T350_BT = 804,	//!< obbera 350
        T300_BT = 754,	//!< obbera 300
        T300_XXL = 300,	//!< obbera 300
        T338 = 338,		//!< Enumerated value not implemented!
        T350_S = 349,	//!< obbera 350-S
        T350_M = 350,	//!< obbera 350-M
        T350_XL = 351,	//!< obbera 350-XL
        T350_MAR = 352,	//!< obbera 350-MAR
        T350_2010_BT = 355, //!< obbera 350 TLSC
        T350_2010_MB = 356, //!< obbera 350 HVACPROBOX
        T454_MB = 454,	//!< Enumerated value not implemented!
        T523 = 523,	    //!< Enumerated value not implemented!
        T556 = 556,     //!< Enumerated value not implemented!
        T560 = 560,     //!< Enumerated value not implemented!
        ANALOG = 805,	//!< Enumerated value not implemented!
        POWER = 806,	//!< Enumerated value not implemented!
        T350S_BT = 810,	//!< Enumerated value not implemented!
        T312 = 312,		//!< obbera 312-1
        T314 = 314,		//!< Enumerated value not implemented!
        T324 = 324,		//!< obbera 324
        T330 = 330,		//!< obbera 330
        T330_2010 = 331,//!< obbera 330 2010
        T320 = 320,     //!< obbera 320

        // Aliases as defined in the protocol
        T175_H1 = 1751, //!< Alias for obbera 175 H1
        T175_H2 = 1752, //!< Alias for obbera 175 H2
        T175_S1 = 1753, //!< Alias for obbera 175 S1
        T175_S2 = 1754,	//!< Alias for obbera 175 S2
        T175_T1 = 1755, //!< Alias for obbera 175 T1
        T175_T2 = 1756, //!< Alias for obbera 175 T2
        T175_T3 = 1757, //!< Alias for obbera 175 T3
        T177_H1 = 1771, //!< Alias for obbera 177 H1
        T177_T1 = 1770, //!< Alias for obbera 177 T1
        T177_T2 = 1772, //!< Alias for obbera 177 T2
        T177_T3 = 1773, //!< Alias for obbera 177 T3
        T177_T4 = 1774, //!< Alias for obbera 177 T4
        T177_SOLAR = 1779, //!< Alias for obbera 177 SOLAR

        // Other devices
        FLEXIM = 1799,  //!< Enumerated value not implemented!
    }

    /// <summary>
    /// Enumerates possible quality levels.
    /// </summary>
    public enum SignalQuality : int
    {
        NotAvailable,//!< Signal quality is not available. This value is only used for flue gas measurements.
        VeryPoor,	//!< The signal is very poor.
        Poor,		//!< The signal is poor.
        Medium,		//!< The signal is medium.
        Good,		//!< The signal is good.
        VeryGood	//!< The signal is very good.
    }

    /// <summary>
    /// Enumerates the serviceability assessments.
    /// </summary>
    public enum Serviceability : int
    {
        NotFoundInThisProtocol = -1, //!< Serviceability is not available. This value is only used for flue gas measurements.
        NotTested,	//!< The channel was not serviced.
        Full,		//!< Full serviceability respectively all functions of the channel are available.
        Reduced,	//!< The channel is reduced serviceable, e.g. because some functions are not available.
        NotUsable,	//!< The channel is not usable anymore.
        Unstable    //!< The channel is unstable.
    }
}
