// Stand-in for the 330 (2004 model)'s device access over USB, Bluetooth or serial: managed, over the ONE simulated analyser of
// SimulatedAnalyser (OBBERA_DEVICE). Records are handed over as text fields in the order of the data file.
using System;
using System.Linq;
using ObberaDevice;

namespace ElnoRex.Obbera330
{
    public class Obbera330Access
    {
        public const int OK = 0;
        public const int ERR_NO_DEVICE = 1;
        public const int ERR_MEMORY_FULL = 3;

        private SimulatedAnalyser analyser;

        /// <summary>Opens the 330 (2004) on a connection (0 USB, 1 legacy USB, 2 Bluetooth, 3 serial); usbOption selects it by serial number.</summary>
        public int Open(int connection, int port, int usbOption)
        {
            analyser = SimulatedAnalyser.Open(usbOption, "330-2004");
            return analyser == null ? ERR_NO_DEVICE : OK;
        }

        public void Close()
        {
            analyser = null;
        }

        public bool IsOpen { get { return analyser != null && analyser == SimulatedAnalyser.Current; } }

        public string SerialNumber { get { return Open().Serial; } }
        public string OrderNumber { get { return Open().Order; } }
        public DateTime Clock { get { return Open().Clock; } }
        public int MaxLocations { get { return Open().MaxLocations; } }
        public string ActualFuel { get { return Open().ActualFuel; } }

        /// <summary>folder | location | name | road | ZIP | city | fuel</summary>
        public string[][] ReadLocations() { return Open().Locations.Select(l => (string[])l.Clone()).ToArray(); }

        /// <summary>Stores the locations in one batch; when they do not all fit, none is stored (ERR_MEMORY_FULL).</summary>
        public int WriteLocations(string[][] locations)
        {
            SimulatedAnalyser a = Open();
            if (a.Locations.Count + locations.Length > a.MaxLocations) return ERR_MEMORY_FULL;
            a.Locations.AddRange(locations.Select(l => (string[])l.Clone()));
            return OK;
        }

        /// <summary>Replaces the stored location with the same folder and location; ERR_NO_DEVICE when there is none.</summary>
        public int ReplaceLocation(string[] location)
        {
            int index = Open().Locations.FindIndex(l => l[0] == location[0] && l[1] == location[1]);
            if (index < 0) return ERR_NO_DEVICE;
            analyser.Locations[index] = (string[])location.Clone();
            return OK;
        }

        /// <summary>type | start | end | folder | location | fuel | CO2max | O2ref of each stored protocol</summary>
        public string[][] ReadProtocolHeaders() { return Open().Protocols.Select(p => p.Header).ToArray(); }

        /// <summary>name | unit | precision | averaging seconds</summary>
        public string[][] ReadProtocolChannels(int protocol) { return Open().Protocols[protocol].Channels.ToArray(); }

        /// <summary>time | one value per channel</summary>
        public string[][] ReadProtocolRows(int protocol) { return Open().Protocols[protocol].Rows.ToArray(); }

        /// <summary>name | CO2max | O2ref</summary>
        public string[][] ReadFuels() { return Open().Fuels.ToArray(); }

        /// <summary>name | unit | value</summary>
        public string[][] ReadOnlineValues() { return Open().Values.ToArray(); }

        /// <summary>section | category | number | additional data id | slot of each open error log entry</summary>
        public byte[][] ReadErrorLog() { return Open().Log.ToArray(); }

        private SimulatedAnalyser Open()
        {
            if (!IsOpen) throw new InvalidOperationException("Obbera330Access: not open");
            return analyser;
        }
    }
}
