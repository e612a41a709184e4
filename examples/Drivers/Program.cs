// Example for the driver libraries: finds the analyser through the factory for the connection named on the command line,
// connects and prints what is stored on it. The analyser is the simulated one named by OBBERA_DEVICE (stubs/ObberaDevice).
//   mono DriversExample.exe <Usb|LegacyUsb|Bluetooth|Serial> [330|320] [COM port]
using System;
using System.Globalization;
using System.Xml;
using ElnoRex;
using ElnoRex.Obbera330General;
using ElnoRex.Obbera330Factory;
using Obbera.Base;

/// <summary>
/// Exits with 2 on a usage error, 1 when no analyser is found or connected, and 0 after printing
/// everything.
/// </summary>
internal static class Program
{
    private static int Main(string[] args)
    {
        if (args.Length < 1)
        {
            Console.WriteLine("usage: DriversExample <Usb|LegacyUsb|Bluetooth|Serial> [330|320] [COM port]");
            return 2;
        }
        // Any family other than "320" selects the 330 factory.
        string family = args.Length > 1 ? args[1] : "330";
        // The port is parsed with the invariant culture and defaults to 1; text that is not a
        // number throws.
        int port = args.Length > 2 ? int.Parse(args[2], CultureInfo.InvariantCulture) : 1;
        // Enum.Parse ignores case, so "usb" and "Usb" both work. A name that is not in the
        // connection enum throws.
        Obbera330General device = family == "320"
            ? FactoryObbera320.CreateInstance(ProgramType.Standalone, (Obbera320Connection)Enum.Parse(typeof(Obbera320Connection), args[0], true), false, port)
            : FactoryObbera330.CreateInstance(ProgramType.Standalone, (Obbera330Connection)Enum.Parse(typeof(Obbera330Connection), args[0], true), false, port);
        // A null result means the factory found no analyser over that connection.
        if (device == null)
        {
            Console.WriteLine("No " + family + " analyser found over " + args[0] + ".");
            return 1;
        }
        // The using block disposes the device on every exit, including the return from the catch.
        using (device)
        {
            try
            {
                device.Connect();
            }
            catch (DeviceException e)
            {
                Console.WriteLine("No analyser connected: " + e.DeviceError + ", " + e.Message);
                return 1;
            }
            Console.WriteLine("Driver:       " + device.GetType().FullName);
            Console.WriteLine("Type:         " + device.DeviceType);
            Console.WriteLine("Serial:       " + device.SerialNumber);
            Console.WriteLine("Order number: " + device.OrderNumber);
            Console.WriteLine("Clock:        " + device.DateTime.ToString("s", CultureInfo.InvariantCulture));
            LocationDescr[] locations = device.GetAllLocations();
            Console.WriteLine("Locations:    " + locations.Length + " of " + device.MaxAllowedLocations);
            foreach (LocationDescr l in locations)
            {
                Console.WriteLine("  " + l.strFolder + " / " + l.strLocation + ": " + l.strName + ", " + l.strRoad + ", " + l.strZIP + " " + l.strCity);
            }
            Protocols protocols = device.Protocols;
            Console.WriteLine("Protocols:    " + protocols.Count);
            foreach (Protocol p in protocols)
            {
                XmlDocument xml = new XmlDocument();
                // Each protocol is read as an XML string. The //Fuel, //Channels and //Values
                // paths each take the first matching element anywhere in it.
                xml.LoadXml(device.ReadProtocol(p));
                Console.WriteLine("  " + p.Type + " " + p.EndTime.ToString("s", CultureInfo.InvariantCulture) + " " + p.Location.strFolder + " / "
                    + p.Location.strLocation + ": fuel " + xml.SelectSingleNode("//Fuel").InnerText + ", " + xml.SelectSingleNode("//Channels").InnerText
                    + " channels, " + xml.SelectSingleNode("//Values").InnerText + " values");
            }
            ErrorState[] errors = device.GetErrorState();
            // A null result and an empty array both print "none"; the null check below keeps the
            // loop off a null array.
            Console.WriteLine("Error state:  " + (errors == null || errors.Length == 0 ? "none" : errors.Length + " entries"));
            if (errors != null)
            {
                foreach (ErrorState e in errors)
                {
                    Console.WriteLine("  " + e.ErrorLevel + " " + e.Number + ": " + e.Text);
                }
            }
        }
        return 0;
    }
}
