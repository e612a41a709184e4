namespace ElnoRex
{
    /// <summary>
    /// Enumeration, which determines where the instrument has the sensors in the pipe system.
    /// </summary>
    public enum PipelineType : int
    {
        NotFoundInThisProtocol = -1, //!< not found in this protocol
        DistributionLine = 0,//!< pipeline installation is a distribution line
        SupplyLine = 1,//!< pipeline installation is a supply line
        DistributionAndSupplyLine = 2 //!< pipeline installation is a supply and distribution line
    }


    /// <summary>
    /// Product ID's of all known instruments
    /// </summary>
    public enum ProductID : int
    {
        unknown = 0,            //!< unknown device
        obbera175_177 = 1,       //!< device is a obbera 175 or obbera 177
        obbera330_335 = 2,       //!< device is a obbera 330 or obbera 335
        obbera435_635_735 = 3,   //!< device is a obbera 435, obbera 635 or obbera 735
        obbera845 = 4,           //!< device is a obbera 845
        obberaService = 5,       //!< device is a obbera service
        obbera580 = 6,           //!< device is a obbera 580
        obbera174 = 7,           //!< device is a obbera 174
        obbera105 = 8,           //!< device is a obbera 105
        obbera556_560 = 9,       //!< device is a obbera 556 or obbera 560
        obberaMUFUSBAdapter = 10,//!< device is a obberaMUF-USB-Adapter
        obbera875_880_881 = 11,   //!< this value is used in three different export structure. Is no longer in use since 2.5.0
        Saveris = 12,           //!< device is a saveris
        obberaUSBSerialAdapter = 13,//!< device is a obbera USB serial adapter
        obbera350_2010_CU = 14,  //!< device is a obbera 350 with common usb. Depends if controller or meas.box is connected!
        obbera350_2010_MB = 15,  //!< device is a obbera 350 meas.box with meas.box usb
        obbera340 = 16,          //!< device is a obbera 340
        SaverisTransportFHU = 17,           //!< device is a saveris transport
        SaverisTransportFHU_Update = 18,    //!< device is a saveris transport in update mode
        obbera174_2010 = 19,     //!< device is a obbera 174
        obbera330_2010 = 20,     //!< device is a obbera 330 or obbera 335
        obbera882 = 24,          //!< device is a obbera 882
        obbera3xx_UpdateMode = 21, //!< device is obbera 330 or obbera 335 in update mode
        obbera175_176_2010 = 25, //!< device is a obbera 175 or obbera 176
        obbera570 = 33,          //!< device is a obbera 570
        obbera885_890 = 32,      //!< device is a obbera 885 or obbera 890
        obberaDustBox = 34,       //!< device is a obbera dust meter box
        obberaDustProbe = 35,     //!< device is a obbera dust probe
        obbera324 = 36, // JTL
        obbera320 = 37, // JTL
        obbera350_2010_CU_Dev = 4110,
        obbera350_2010_Box_Dev = 4111,
        obbera330_2010_Dev = 4116,
        obbera324_Dev = 4132,
        obbera320_Dev = 4133,
        obbera350 = 9999
    }
    
    
}
