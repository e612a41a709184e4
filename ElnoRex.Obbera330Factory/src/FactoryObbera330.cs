/*
 * Builds the matching Obbera330-family device, either Obbera330 or Obbera330_2010, for the
 * requested connection. It returns null when nothing suitable is detected, the user cancels, or
 * identification fails. USB detection sorts analyzers into an older group (V1, V2) and a 2010
 * group, and the group of the chosen analyzer decides the class. Bluetooth maps the product ID
 * reported after detection to a class. The serial path opens RS232, sends a fixed inquiry and
 * classifies the reply by its length and content. LegacyUsb skips detection altogether.
 * FactoryObbera320 derives from this class and repeats these patterns for the Obbera320.
 */
namespace ElnoRex.Obbera330Factory
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ElnoRex.Obbera330General;
    using ElnoRex.Obbera330;
    using ElnoRex.Obbera350_2010;
    using Obbera.Base;
    using System.Windows.Forms;
    using System.Threading;
    using Obbera.Base.Communication;

    public class FactoryObbera330
    {
        public static Obbera330General CreateInstance(ProgramType programType, Obbera330Connection connection, bool bLogCommunication, int iSerialPort = 0)
        {
            switch (connection)
            {
                case Obbera330Connection.Usb: return CreateInstanceUSB(bLogCommunication);
                // LegacyUsb builds the device directly from the enum value cast to int, with USB
                // option 0, without checking that any analyzer is attached.
                case Obbera330Connection.LegacyUsb: return new Obbera330((int)connection, bLogCommunication, 0);
                case Obbera330Connection.Bluetooth: return CreateInstanceBluetooth(programType, bLogCommunication);
                case Obbera330Connection.Serial: return CreateInstanceSerial(programType, bLogCommunication, iSerialPort);                
            }
            return null;
        }

        private static Obbera330General CreateInstanceUSB(bool bLogCommunication)
        {
            // There are three filters over the detected analyzers: the older models, the 2010
            // models, and their union, and only the union drives the count and the dialog list.
            var combinedObberaAnalyzers = from analyzer in USBDetector.USBAnalyzers()
                                         where analyzer.ProductID == ProductID.Obbera330V1 ||
                                               analyzer.ProductID == ProductID.Obbera330V2
                                         select analyzer;

            var combinedObberaMrAnalyzers = from analyzer in USBDetector.USBAnalyzers()
                                           where analyzer.ProductID == ProductID.Obbera330V1_2010 ||
                                                 (Int32)analyzer.ProductID == 4116/*ProductID.Obbera330V2_2010_ = 4116, This prevents a conversion error in xp*/
                                           select analyzer;

            IEnumerable<Analyzer> combinedAnalyzers = from analyzer in USBDetector.USBAnalyzers()
                                                      where analyzer.ProductID == ProductID.Obbera330V1_2010 ||
                                                            (Int32)analyzer.ProductID == 4116/*ProductID.Obbera330V2_2010_ = 4116, This prevents a conversion error in xp*/ ||
                                                            analyzer.ProductID == ProductID.Obbera330V1 ||
                                                            analyzer.ProductID == ProductID.Obbera330V2
                                                      select analyzer;

            Int32 iSelect = 0;

            // The union count decides the path: none gives null, one picks its group directly, and
            // two or more ask the user.
            switch (combinedAnalyzers.Count())
            {
                case 0:
                    //Could not detect Obbera330 connected via USB
                    return null;
                case 1:
                    // With exactly one analyzer in total, it is either the single older model or
                    // else the 2010 one, which is why the else branch takes the first 2010 entry
                    // without checking its count.
                    if (combinedObberaAnalyzers.Count() == 1)
                    {
                        int USBdllOption = 0;

                        try
                        {
                            // A serial such as "42" gives option 42; an unparsable, null or
                            // out-of-range serial leaves the option at 0.
                            USBdllOption = Int32.Parse(combinedObberaAnalyzers.First().SerialNumber);
                        }
                        catch (Exception)
                        {
                            // Default to option 0
                        }

                        return new Obbera330((int)Obbera330Connection.Usb, bLogCommunication,  USBdllOption);
                    }
                    else
                    {
                                int USBdllOption = 0;

                                try
                                {
                                    USBdllOption = Int32.Parse(combinedObberaMrAnalyzers.First().SerialNumber);
                                }
                                catch (Exception)
                                {
                                    // Default to option 0
                                }

                                return new Obbera330_2010(Obbera330Connection.Usb, bLogCommunication, USBdllOption);
                    }
                default:
                    //Show SelectSerialNumberDialog
                    var serials = from analyzer in combinedAnalyzers select analyzer.SerialNumber;
                    // The dialog shows the union's serials, older and 2010 models mixed, in
                    // enumeration order, so an index can be mapped back through serials.ElementAt.
                    SelectSerialNumberDialog dlg = new SelectSerialNumberDialog(serials.ToArray());

                    // Cancelling or closing the dialog returns null.
                    if (dlg.ShowDialog() != DialogResult.OK) return null;

                    iSelect = dlg.SelectedSerialNumberIndex;

                    // A negative index is treated as no selection.
                    if (iSelect < 0) return null;

                    //Instantiate selected instrument
                    var obberas = from analyzer in combinedObberaAnalyzers where analyzer.SerialNumber == serials.ElementAt(iSelect) select analyzer.SerialNumber;
                    var obberaMrs = from analyzer in combinedObberaMrAnalyzers where analyzer.SerialNumber == serials.ElementAt(iSelect) select analyzer.SerialNumber;

                    // The older group wins when it holds exactly one analyzer with the chosen
                    // serial; otherwise exactly one 2010 match is needed, and any other
                    // combination (none, or duplicates in both) returns null.
                    if (obberas.Count() == 1)
                    {
                        int USBdllOption = 0;

                        try
                        {
                            USBdllOption = Int32.Parse(obberas.First());
                        }
                        catch (Exception)
                        {
                            // Default to option 0
                        }

                        return new Obbera330((int)Obbera330Connection.Usb, bLogCommunication, USBdllOption);
                    }
                    else if (obberaMrs.Count() == 1)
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
                        
                        return new Obbera330_2010(Obbera330Connection.Usb, bLogCommunication, USBdllOption);
                    }
                    else
                    {
                        return null;
                    }
            }
        }

        private static Obbera330General CreateInstanceBluetooth(ProgramType programType, bool bLogCommunication)
        {
            Console.WriteLine("Entering CreateInstanceBluetooth");
            Bluetooth bt = Bluetooth.Instance;

            // The static logging flag is set on the Bluetooth class before Detect is called.
            Bluetooth.LoggingEnabled = bLogCommunication;

            BluetoothInstrument instrumentsToDetect = BluetoothInstrument.All330; // Obbera330 or 330-2 as default

            // For ProgramType.Obbera330 the search is narrowed to the Obbera330 alone; every other
            // program type searches for All330.
            if (programType == ProgramType.Obbera330)
            {
                instrumentsToDetect = BluetoothInstrument.Obbera330; // Obbera330 only, so that bluetooth detect discovers the obbera 330 instrument even if 330-2 is excluded in the build
            }

            // Only a successful detection or a reconnection proceeds; any other result is written
            // to the console and returns null.
            switch (bt.Detect(instrumentsToDetect))
            {
                case BtConnectionResult.DetectSuccessful:
                case BtConnectionResult.DetectReconnected:
                    break;
                default:
                    Console.WriteLine("leaving  CreateInstanceBluetooth returning null in switch");
                    return null;
            }

            Device device = null; //Default device
            // on 7 Feb 2011 changed below to handle 330 as well as 330-2
            Console.WriteLine("Product ID was" + bt.ProductID);

            // The reported product ID selects the class: V1 and V2 give Obbera330, while V1_2010
            // and Obbera320 both give Obbera330_2010. Any other ID leaves device null.
            switch (bt.ProductID)
            {
                case ProductID.Obbera330V1:
                case ProductID.Obbera330V2:
                    device = new Obbera330((int)Obbera330Connection.Bluetooth, bLogCommunication, 0);
                    break;
                case ProductID.Obbera330V1_2010:
                    device = new Obbera330_2010(Obbera330Connection.Bluetooth, bLogCommunication, 0);
                    break;
                case ProductID.Obbera320:
                    device = new Obbera330_2010(Obbera330Connection.Bluetooth, bLogCommunication, 0);
                    break;
            }
            
            // The as cast yields null when device is still null, so an unmatched product ID
            // returns null.
            return device as Obbera330General;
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

            // Transact sends the same nine-byte inquiry as the Obbera320 factory and returns the
            // reply bytes.
            baAnswer = rs232.Transact(baInquiry);

            // The reply length selects the format: a 14-byte reply carries a 16-bit value at
            // offset 10, a 17-byte reply carries four identifying bytes at offsets 10 to 13, and
            // any other length returns null.
            switch (baAnswer.Length)
            {
                case 14:
                    // v2.86 does not report the analyser type
                    // v3.01 - v3.20 reports 0x14B, which is 10 bytes into the package
                    UInt16 iAnswerValue = BitConverter.ToUInt16(baAnswer, 0x0A);

                    // On a little-endian host, bytes 0x4B then 0x01 at offsets 10 and 11 read as
                    // 0x14B; a 14-byte reply with any other value, including the 320 that the
                    // Obbera320 factory accepts, falls through to null.
                    if (iAnswerValue == 0x14B)
                    {
                        // 330-2
                        Obbera330General obbera330_2010 = new Obbera330_2010(Obbera330Connection.Serial, bLogCommunication, 0);
                        // The port number is recorded on the device object, since the constructor
                        // receives only the connection type.
                        obbera330_2010.SerialPort = iSerialPort;

                        return obbera330_2010;
                    }

                    break;
                case 17:
                    // All four bytes must match exactly; any mismatch breaks out of the switch and
                    // returns null.
                    if (baAnswer[0x0A] == 0x54 &&
                        baAnswer[0x0B] == 0x33 &&
                        baAnswer[0x0C] == 0x33 &&
                        baAnswer[0x0D] == 0x30)
                    {
                        // 330 V1 or V2, which uses the same software version above 2.86
                        Obbera330General obbera330 = new Obbera330((int)Obbera330Connection.Serial, bLogCommunication, 0);
                        // As with the 330-2, the port number is recorded on the device after
                        // construction.
                        obbera330.SerialPort = iSerialPort;

                        return obbera330;
                    }

                    break;
            }

            return null;
        }
    }
}
