// Stand-in for the third-party wcl Bluetooth library (not served here): the two types that
// 004 DeviceInfoBT.cs names as field types. No Bluetooth hardware is reached through them.
namespace wcl
{
    public class wclBluetoothRadio
    {
    }

    public class wclBluetoothDevice
    {
    }
}
