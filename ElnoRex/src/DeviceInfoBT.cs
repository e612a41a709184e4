using System;
using System.Collections.Generic;
using wcl;
using Obbera.Base;

namespace ElnoRex
{
    //Output from BluetoothConnectDevice, input to BluetoothTerminateDevice
    struct BTDevice
    {
        public wclBluetoothDevice Device;
        public wclBluetoothRadio Radio;
    }

    //List of all known supported instruments
    [Flags]
    public enum BluetoothInstrument : uint
    {
        obbera330 = 0x0001,
        obbera335 = 0x0002,
        obbera340 = 0x0004,
        obbera350_2010_CU = 0x0008,
        obbera350_2010_MB = 0x0010,
        obbera350 = 0x0020,
        obbera308 = 0x0040,
        obbera324 = 0x0080,
        obbera320 = 0x0100
    }

    //State for listing/connecting devices
    public enum BTState
    {
        None,
        Devices,
        Connection,
        Connected
    }

    /// <summary>
    /// Connection result stored in BTConnection object
    /// </summary>
    public enum BtConnectionResult : byte
    {
        OK = 0,
        Error = 1,
        AlreadyOpen = 2
    }
}
