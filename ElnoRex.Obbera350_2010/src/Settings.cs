namespace ElnoRex.Obbera350_2010
{
    /// <summary>
    /// Models of the 2010 analyser generation, as the driver DLL reports them.
    /// </summary>
    internal enum InstrumentModels : int
    {
        T350_565 = 565, //!< obbera 350 measuring box without error log
        T320 = 320,     //!< obbera 320
        T330_2010 = 331 //!< obbera 330 2010
    }

    /// <summary>
    /// State of one connection of the 2010 driver: the open session, the model and the measuring boxes on the CAN bus.
    /// </summary>
    internal class Settings
    {
        public Settings(Device device)
        {
            Device = device;
            Messboxes = new Messboxes(device);
        }

        public Device Device { get; private set; }
        public Messboxes Messboxes { get; private set; }
        public InstrumentModels DeviceType { get; set; }
        public int CanID { get; set; }

        /// <summary>Session id of the driver DLL; 0 when not connected.</summary>
        public int DeviceID { get; set; }

        public void CheckConnection()
        {
            if (DeviceID == 0)
            {
                throw new DeviceException(DeviceError.NoConnection, "Not connected to the analyser");
            }
        }
    }
}
