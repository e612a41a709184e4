using System.Runtime.InteropServices;

namespace ElnoRex.Obbera350_2010
{
    /// <summary>An entry of the analyser's error log.</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct LOGENTRY
    {
        public byte bySection;
        public byte byCategory;
        public byte byNumber;
    }

    /// <summary>A log entry with its additional data (byAddDataID 1: bySlotNr is the sensor slot).</summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    internal struct LOGENTRYSET
    {
        public LOGENTRY logEntry;
        public byte byAddDataID;
        public byte bySlotNr;
    }

    /// <summary>A folder (customer address) on the analyser.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct FOLDERINFO
    {
        public uint dwFolderNr;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string ecFolderName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string ecContactName;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string ecStreet;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)] public string ecZIPCode;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string ecCity;
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MEASPLACEHEADER
    {
        public uint dwMeasPlaceNr;
        public uint dwFolderNr;
        public uint eApplication;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string ecName;
    }

    /// <summary>Cross section of the flue at a measuring place.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MEASPLACEDIMENSIONS
    {
    }

    /// <summary>Measuring parameters of a measuring place.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct MEASPLACEPARAMS
    {
    }

    /// <summary>A measuring place (location) on the analyser.</summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct MEASPLACEINFO
    {
        public MEASPLACEHEADER stMeasPlaceHeader;
        public MEASPLACEDIMENSIONS stDimensions;
        public MEASPLACEPARAMS stMeasParams;
    }

    /// <summary>Text that the analyser associates with a value.</summary>
    internal enum E_ASSOCIATE_TXT : int
    {
        TESTGAS_AIR = 1,
        YES_VALUE
    }

    /// <summary>A value of the analyser that is no number but an associated text.</summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct NoFloat
    {
        public E_ASSOCIATE_TXT AssociateText;
    }

    /// <summary>What is connected to the 324's gas pipe.</summary>
    internal enum ConnectionToPipeline : int
    {
        NOT_SET,
        GAS_BUBBLE_CONNECTION,
        TESTGAS,
        AIR_CONNECTION
    }
}
