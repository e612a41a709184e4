namespace ElnoRex
{
    /// <summary>
    /// Holds all byte OpCode commands supported by the device.
    /// </summary>
    public enum OPCodeCAN : byte
    {
        SET_SDSCAN = 0x02,
        GET_SDSCAN = 0x82,
    }
}
