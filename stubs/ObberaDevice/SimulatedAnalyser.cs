// Stand-in for the analyser itself: ONE simulated analyser (model 330-2004, 330-2010 or 320) described by the data file that
// the environment variable OBBERA_DEVICE names (format: see samples/*.txt). Without the variable no analyser is connected.
// Locations sent to it are kept in memory for the run.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace ObberaDevice
{
    internal class SimulatedProtocol
    {
        // type | start | end | folder | location | fuel | CO2max | O2ref
        public string[] Header;
        // name | unit | precision | averaging seconds
        public readonly List<string[]> Channels = new List<string[]>();
        // time | value of each channel
        public readonly List<string[]> Rows = new List<string[]>();
    }

    internal class SimulatedAnalyser
    {
        private static readonly Dictionary<string, SimulatedAnalyser> loaded = new Dictionary<string, SimulatedAnalyser>();

        public string Model = "", Serial = "", Order = "", ActualFuel = "";
        public int MaxLocations;
        public readonly List<string[]> Locations = new List<string[]>(); // folder | location | name | road | ZIP | city | fuel
        public readonly List<string[]> Fuels = new List<string[]>();     // name | CO2max | O2ref
        public readonly List<string[]> Values = new List<string[]>();    // name | unit | value
        public readonly List<string[]> OtherUsb = new List<string[]>();  // serial | model of further analysers on USB
        public readonly List<byte[]> Log = new List<byte[]>();           // section | category | number | add. data id | slot
        public readonly List<SimulatedProtocol> Protocols = new List<SimulatedProtocol>();
        private DateTime clock;
        private readonly DateTime loadedAt = DateTime.Now;

        /// <summary>The analyser named by OBBERA_DEVICE, or null when none is connected.</summary>
        public static SimulatedAnalyser Current
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("OBBERA_DEVICE");
                if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
                path = Path.GetFullPath(path);
                lock (loaded)
                {
                    SimulatedAnalyser analyser;
                    if (!loaded.TryGetValue(path, out analyser)) loaded[path] = analyser = new SimulatedAnalyser(path);
                    return analyser;
                }
            }
        }

        /// <summary>The analyser with this USB option (its serial number; 0 = the first one), if it is of one of the models.</summary>
        public static SimulatedAnalyser Open(int usbOption, params string[] models)
        {
            SimulatedAnalyser analyser = Current;
            if (analyser == null || !models.Contains(analyser.Model)) return null;
            int serial;
            if (usbOption != 0 && !(int.TryParse(analyser.Serial, out serial) && serial == usbOption)) return null;
            return analyser;
        }

        /// <summary>The analyser's clock: the time in the file, running on from the moment it was read.</summary>
        public DateTime Clock { get { return clock + (DateTime.Now - loadedAt); } }

        private SimulatedAnalyser(string path)
        {
            SimulatedProtocol protocol = null;
            foreach (string line in File.ReadAllLines(path))
            {
                int eq = line.IndexOf('=');
                if (line.TrimStart().StartsWith("#") || eq < 0) continue;
                string key = line.Substring(0, eq).Trim();
                string value = line.Substring(eq + 1).Trim();
                string[] fields = value.Split('|').Select(f => f.Trim()).ToArray();
                switch (key)
                {
                    case "model": Model = value; break;
                    case "serial": Serial = value; break;
                    case "order": Order = value; break;
                    case "clock": clock = DateTime.Parse(value, CultureInfo.InvariantCulture); break;
                    case "locations": MaxLocations = int.Parse(value, CultureInfo.InvariantCulture); break;
                    case "location": Locations.Add(fields); break;
                    case "fuel": Fuels.Add(fields); break;
                    case "fuel.actual": ActualFuel = value; break;
                    case "value": Values.Add(fields); break;
                    case "usb": OtherUsb.Add(fields); break;
                    case "log": Log.Add(fields.Select(f => byte.Parse(f, CultureInfo.InvariantCulture)).ToArray()); break;
                    case "protocol": Protocols.Add(protocol = new SimulatedProtocol { Header = fields }); break;
                    case "channel": protocol.Channels.Add(fields); break;
                    case "row": protocol.Rows.Add(fields); break;
                    default: throw new InvalidDataException(path + ": unknown key " + key);
                }
            }
        }

        public static float Float(string text)
        {
            return float.Parse(text, CultureInfo.InvariantCulture);
        }

        public static DateTime Time(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture);
        }
    }
}
