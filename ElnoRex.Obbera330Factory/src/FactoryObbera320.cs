/*
 * Builds an Obbera320 device object for the requested connection type, and returns null when no
 * matching instrument is found, the user cancels a choice, or the instrument fails identification.
 * CreateInstance hands off to one of three private helpers. The USB path filters detected
 * analyzers by product ID and may ask the user to pick a serial number. The Bluetooth path uses
 * the detection result and product ID of the Bluetooth instance. The serial path configures and
 * opens the RS232 instance, sends a fixed inquiry and checks the reply before building the device.
 */
namespace ElnoRex.Obbera330Factory
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ElnoRex.Obbera330General;
    using ElnoRex.Obbera350_2010;
    using System.Windows.Forms;
    using Obbera.Base;
    using Obbera.Base.Communication;
    using System.Threading;

    /// <summary>
    /// CreateInstance here takes an Obbera320Connection, so it is an overload next to the inherited
    /// Obbera330Connection version rather than a replacement.
    /// </summary>
    public class FactoryObbera320 : FactoryObbera330
    {
        public static Obbera330General CreateInstance(ProgramType programType, Obbera320Connection connection, bool bLogCommunication, int iSerialPort = 0)
        {
            switch (connection)
            {
                case Obbera320Connection.Usb: return CreateInstanceUSB(bLogCommunication);
                case Obbera320Connection.Bluetooth: return CreateInstanceBluetooth(programType, bLogCommunication);
                case Obbera320Connection.Serial: return CreateInstanceSerial(programType, bLogCommunication, iSerialPort);
            }
            // Reached for any connection value that has no case above.
            return null;
        }

        private static Obbera330General CreateInstanceUSB(bool bLogCommunication)
        {
            IEnumerable<Analyzer> obbera320Analyzers = from analyzer in USBDetector.USBAnalyzers()
                                                         where analyzer.ProductID == ProductID.Obbera320
                                                         select analyzer;


            if (obbera320Analyzers.Count() == 0)
            {
                //Could not detect Obbera320 connected via USB
                return null;
            }
            else if (obbera320Analyzers.Count() == 1)
            {
                int USBdllOption = 0;

                try
                {
                    // A numeric serial such as "12345" becomes option 12345; a non-numeric, null
                    // or out-of-range serial throws, the exception is caught, and the option stays
                    // 0.
                    USBdllOption = Int32.Parse(obbera320Analyzers.First().SerialNumber);
                }
                catch (Exception)
                {
                    // Default to option 0
                }

                return new Obbera320(Obbera330Connection.Usb, bLogCommunication, USBdllOption);
            }
            else if (obbera320Analyzers.Count() > 1)
            {
                //Show SelectSerialNumberDialog
                var serials = from analyzer in obbera320Analyzers select analyzer.SerialNumber;
                // The dialog lists serials in the same order as obbera320Analyzers, so the
                // selected index maps back through serials.ElementAt.
                SelectSerialNumberDialog dlg = new SelectSerialNumberDialog(serials.ToArray());

                if (dlg.ShowDialog() != DialogResult.OK) return null;

                Int32 iSelect = dlg.SelectedSerialNumberIndex;

                // A negative index is treated as no selection even after OK.
                if (iSelect < 0) return null;

                //Instantiate selected instrument
                var obberaMrs = from analyzer in obbera320Analyzers where analyzer.SerialNumber == serials.ElementAt(iSelect) select analyzer.SerialNumber;

                // If two detected analyzers share the chosen serial number, the count is above one
                // and nothing is created.
                if (obberaMrs.Count() == 1)
                {
                    int USBdllOption = 0;                    
                    try
                    {
                        USBdllOption = Int32.Parse(obberaMrs.First());
                    }
                    catch (Exception)
                    {
                        // Default to option 0
                    }

                    return new Obbera320(Obbera330Connection.Usb, bLogCommunication, USBdllOption);
                }
                else
                {
                    return null;
                }
            }

            // Should not come here

            return null;
        }

        private static Obbera330General CreateInstanceBluetooth(ProgramType programType, bool bLogCommunication)
        {
            Bluetooth bt = Bluetooth.Instance;
            BluetoothInstrument instrumentsToDetect = BluetoothInstrument.Obbera320;

            // Only a fresh detection or a reconnection continues; every other detection result
            // yields null.
            switch (bt.Detect(instrumentsToDetect))
            {
                case BtConnectionResult.DetectSuccessful:
                case BtConnectionResult.DetectReconnected:
                    break;
                default:
                    return null;
            }

            // A detected instrument whose product ID is not Obbera320 falls through to null.
            switch (bt.ProductID)
            {
                case ProductID.Obbera320:
                        return new Obbera320(Obbera330Connection.Bluetooth, bLogCommunication, 0);
            }
            
            return null;
        }

        private static Obbera330General CreateInstanceSerial(ProgramType programType, bool bLogCommunication, int iSerialPort)
        {
            RS232 rs232 = RS232.Instance;

            // Timeouts, 115200 baud and the port number are all set before Open is called.
            rs232.InitialTimeout = 1000;
            rs232.ReceiveTimeout = 200;
            rs232.Baudrate = 115200;
            rs232.Port = iSerialPort;

            // If the port cannot be opened, no inquiry is sent.
            if (rs232.Open() != (int)RS232ReturnValue.eOk)
            {
                return null;
            }

            // Wait for the Serial to be ready
            Thread.Sleep(1000);

            Byte[] baInquiry = new Byte[9] { 0x12, 0x00, 0x00, 0x00, 0x01, 0x01, 0x42, 0xEF, 0xD3 };

            Byte[] baAnswer = new Byte[0];

            // Transact sends the nine inquiry bytes and returns the reply; identification rests
            // only on the reply's length and content.
            baAnswer = rs232.Transact(baInquiry);
                        
            // Only a 14-byte reply is examined; any other length, including an empty reply, ends
            // in null.
            switch (baAnswer.Length)
            {
                case 14:                    
                    // Reads bytes 10 and 11 in host byte order; on a little-endian machine, bytes
                    // 0x40 then 0x01 give 0x0140, which is 320.
                    UInt16 iAnswerValue = BitConverter.ToUInt16(baAnswer, 0x0A);

                    if (iAnswerValue == 320)
                    {
                        // 320
                        Obbera330General obbera320 = new Obbera320(Obbera330Connection.Serial, bLogCommunication, 0);
                        // The port number is recorded on the device object, since the constructor
                        // receives only the connection type.
                        obbera320.SerialPort = iSerialPort;

                        return obbera320;
                    }
                    else
                    {
                        // 330   NOT VALID FOR 320 instruments
                    }

                    // A 14-byte reply with any other value, such as the 0x14B that the 330 factory
                    // accepts, is rejected here.
                    break;

            }

            return null;
        }
    }
}
