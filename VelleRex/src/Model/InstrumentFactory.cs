/*
 * Detects the connected analyzer for the configured device family and returns it already
 * connected, or throws NoConnectionException. GetInstrument asks GetObbera320Device or
 * GetObbera330Device for a raw device over USB or Bluetooth, wraps it in the matching Instrument
 * class and calls Connect. A null device, a Obbera 300 family setting, a 330 device with the Obbera
 * 335 order number, or any exception all end at the single NoConnectionException at the end. That
 * exception carries the connection settings and, when something threw, the original exception.
 */
using System;
using ElnoRex;
using ElnoRex.Obbera330General;
using VelleRex.Model.Obbera320;
using VelleRex.Model.Obbera330_2004;
using VelleRex.Model.Obbera330_2010;

namespace VelleRex.Model
{
    using System.Globalization;

    /// <summary>
    ///     Zugriff auf angeschlossenes Gerät
    /// </summary>
    public class InstrumentFactory
    {
        /// <summary>
        ///     Ordernummer für Obbera 335CO2
        /// </summary>
        private static string OBBERA335_OrderNumber = "0632 3350";

        /// <summary>
        ///     Liefert ein ElnoRex oder wirft eine Ausnahme
        /// </summary>
        public Instrument GetInstrument(IConfiguration settings)
        {
            // Only successful branches return; every other path falls through to the
            // NoConnectionException below.
            Instrument result = null;
            // Set only by the catch. It stays null when no device answered or the device was
            // rejected, so the final exception then has no inner exception.
            Exception ex = null;
            
            App.Logger.Info(Obbera.Base.Localize.GetText(App.GetResourceManager(), "Logger.DetectDevice"));

            try
            {
                switch (settings.DeviceFamily)
                {
                    case DeviceFamily.OBBERA320:
                        // Null here means RS232, an unknown connection type or no device found;
                        // the break then leads to NoConnectionException.
                        Obbera330General obbera320 = this.GetObbera320Device(settings.ConnectionType, settings.Port);

                        if (obbera320 != null)
                        {
                            result = new Instrument320(obbera320);
                            result.Connect();

                            App.Logger.Info(string.Format(CultureInfo.CurrentCulture, Obbera.Base.Localize.GetText(App.GetResourceManager(), "Logger.Connected"), obbera320.DeviceType.ToString()));

                            return result;
                        }

                        break;

                    case DeviceFamily.OBBERA300:
                        // This is thrown inside the try, so callers never receive it directly. The
                        // catch wraps it as the inner exception of NoConnectionException.
                        var nse = new NotSupportedException(Obbera.Base.Localize.GetText(App.GetResourceManager(), "InstrumentFactory.Obbera300"));

                        App.Logger.Error(nse.Message, nse);
                        throw nse;

                    case DeviceFamily.OBBERA330:
                        Obbera330General obbera330 = this.GetObbera330Device(settings.ConnectionType, settings.Port);

                        if (obbera330 != null)
                        {
                            // The 2004 and 2010 models of the 330 family need different Instrument
                            // wrappers, chosen by the type the device reports.
                            switch (obbera330.DeviceType)
                            {
                                case DeviceType.T330:
                                    result = new Instrument330_2004(obbera330);
                                    break;

                                case DeviceType.T330_2010:
                                    result = new Instrument330_2010(obbera330);
                                    break;
                            }

                            result.Connect();

                            App.Logger.Info(string.Format(CultureInfo.CurrentCulture, Obbera.Base.Localize.GetText(App.GetResourceManager(), "Logger.Connected"), obbera330.DeviceType.ToString()));

                            // non-supported device checking
                            if (!obbera330.OrderNumber.Equals(OBBERA335_OrderNumber))
                            {
                                return result;
                            }

                            // unsupported!
                            result.Disconnect();
                        }

                        break;
                }
            }
            catch (Exception e)
            {
                // Every failure is caught, including the NotSupportedException above, and kept as
                // the cause of the exception thrown below.
                ex = e;
            }

            // not instantiated yet, no obbera device connected
            var noConnectionException = new NoConnectionException(
                string.Format(CultureInfo.CurrentCulture, Obbera.Base.Localize.GetText(App.GetResourceManager(), "InstrumentFactory.ConnectionImpossible"), settings),
                ex);

            App.Logger.Info(string.Format(CultureInfo.CurrentCulture, Obbera.Base.Localize.GetText(App.GetResourceManager(), "Logger.NoDevice")));

            throw noConnectionException;
        }

        /// <summary>
        ///     Erstellt Obbera 330i
        /// </summary>
        protected Obbera330General GetObbera330Device(ConnectionType connectionType, int port)
        {
            // RS232 and unknown connection types yield null, which GetInstrument treats as no
            // device connected.
            switch (connectionType)
            {
                case ConnectionType.RS232:
                    return null;

                case ConnectionType.USB:
                    // USB always passes port 0; only Bluetooth uses the configured port.
                    return ElnoRex.Obbera330Factory.FactoryObbera330.CreateInstance(
                        Obbera.Base.ProgramType.Standalone,
                        Obbera330Connection.Usb,
                        true,
                        0);

                case ConnectionType.Bluetooth:
                    return ElnoRex.Obbera330Factory.FactoryObbera330.CreateInstance(
                        Obbera.Base.ProgramType.Standalone,
                        Obbera330Connection.Bluetooth,
                        true,
                        port);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Creates a raw 320-family device. It mirrors GetObbera330Device, using the 320 factory and
        /// connection enum, and also logs the requested connection type and port.
        /// </summary>
        protected Obbera330General GetObbera320Device(ConnectionType connectionType, int port)
        {
            App.Logger.Info(
                string.Concat("GetObbera320Device. ConnectionType = ", connectionType, ", Port = ", port));

            switch (connectionType)
            {
                case ConnectionType.RS232:
                    return null;

                case ConnectionType.USB:
                    return ElnoRex.Obbera330Factory.FactoryObbera320.CreateInstance(
                        Obbera.Base.ProgramType.Standalone,
                        Obbera320Connection.Usb,
                        true,
                        0);

                case ConnectionType.Bluetooth:
                    return ElnoRex.Obbera330Factory.FactoryObbera320.CreateInstance(
                        Obbera.Base.ProgramType.Standalone,
                        Obbera320Connection.Bluetooth,
                        true,
                        port);

                default:
                    return null;
            }
        }
    }
}
