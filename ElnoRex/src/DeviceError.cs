namespace ElnoRex
{
    /// <summary>
    /// Enumerates device errors.
    /// </summary>
    public enum DeviceError : int
    {
        None = 0,               //!< No error
        NotImplemented = 1,     //!< Functionallty not implemented
        PortNotAvailable = 2,   //!< The communication port is not available.
        PortInUse = 3,          //!< Communication port is already used.
        PowerOff = 4,           //!< Puffer was emptied. POWER OFF of the device.
        NoConnection = 5,       //!< No connection to the device.
        Zeroing = 6,            //!< Handling of the device is blocked cause of zeroing.
        InvalidResponse = 7,    //!< The device responded invalid.
        CommandFailed = 8,      //!< Execution of a command not possible.
        OtherObberaDevice = 9,   //!< Another device is connected than the one expected.
        ProgramRunning = 10,    //!< A program was started.
        ValuesNotPlausible = 11,//!< The channel status report isn't used anymore, but stays in the protocol enumeration.
        InvalidDateTime = 12,   //!< Give date/time values are invalid.
        InvalidValue = 13,      //!< Passed value is not valid.
        NotSupportedByDevice = 14,    //!< The protocol version is not supported in the actual device.
        InvalidDeviceState = 15,      //!< The actual device state prevents an operation.
        TooMuchFolders = 16,          //!< Image device only.
        TooMuchLocations = 17,        //!< Old ID band device only.
        CannotRemoveActualMeasurePlace = 18,  //!< Measurement place state can't be undone.
        InvalidIdentifier = 19,     /*!<  Image device only. 
                                                     *   The identifier was not processed because: 
                                                     * * requested location was inactive or 
                                                     * * requested position was inactive 
                                                     * * or a free entry would be overwritten*/
        Obbera350ControllerNotStarted = 20,   //!< The obbera 350-xx and JTL device needs to be switched on by a connected obbera 350 or a obbera 330-1 LP.
        RefrigerantNotAvailable = 21,        //!< 350-xx test devices only.
        FuelNotAvailable = 22,          //!< 350-xx test devices only.
        IsVirgin = 23,                  //!< A virgin device is not able to sample flue gas.
        InvalidCharactersInIdendifier = 24,  //!< Identifier can't be processed because it contains invalid characters.
        OutOfMemory = 25,               //!< No more memory left for file system on device
        Charging = 26,                  //!< Device is currently charging
        SECURITY_GO_ERR = 27            //!< The analyser refused the operation for security reasons; not a transfer error.
    }
}
