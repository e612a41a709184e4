/*
 * Ways a measuring device links to the PC, with -1 marking an unknown link.
 */
namespace VelleRex.Model
{
    /// <summary>
    /// describes measuring device connections to the PC 
    /// </summary>
    public enum ConnectionType
    {
        RS232       = 0,
        USB         = 1,
        Bluetooth   = 2,
        Unknown     = -1
    }
}
