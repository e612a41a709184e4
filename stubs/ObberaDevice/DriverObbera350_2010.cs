// Stand-in for the 2010 analysers' driver DLL (330-2010, 320): the static OBBERA350SPI_* functions that
// ElnoRex.Obbera350_2010 calls, managed, over the ONE simulated analyser of SimulatedAnalyser (OBBERA_DEVICE).
// Every function returns OBBERA350SPI_OK or one of the error codes below.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using ObberaDevice;

namespace ElnoRex.Obbera350_2010
{
    public static class DriverObbera350_2010
    {
        public const int OBBERA350SPI_OK = 0;
        public const int OBBERA350SPI_ERR_NO_DEVICE = 1;
        public const int OBBERA350SPI_ERR_NOT_OPEN = 2;
        public const int OBBERA350SPI_ERR_MEMORY_FULL = 3;
        public const int OBBERA350SPI_ERR_INDEX = 4;
        public const int OBBERA350SPI_ERR_BUFFER = 5;

        private const int LOGENTRYSET_SIZE = 5;
        private static readonly Dictionary<int, SimulatedAnalyser> sessions = new Dictionary<int, SimulatedAnalyser>();
        private static readonly Dictionary<uint, string[]> newFolders = new Dictionary<uint, string[]>();
        private static int lastId;

        /// <summary>Opens a session (connection 0 USB, 2 Bluetooth, 3 serial); usbOption selects the analyser by serial number.</summary>
        public static int OBBERA350SPI_Open(byte connection, int port, int usbOption, ref int id)
        {
            SimulatedAnalyser analyser = SimulatedAnalyser.Open(usbOption, "330-2010", "320");
            if (analyser == null) return OBBERA350SPI_ERR_NO_DEVICE;
            lock (sessions) sessions[id = ++lastId] = analyser;
            return OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_Close(int id)
        {
            lock (sessions) return sessions.Remove(id) ? OBBERA350SPI_OK : OBBERA350SPI_ERR_NOT_OPEN;
        }

        /// <summary>Device type (331 = 330-2010, 320), CAN id, serial and order number.</summary>
        public static int OBBERA350SPI_GetDeviceInfo(int id, ref ushort deviceType, ref byte canId, StringBuilder serial, StringBuilder orderNumber, uint size)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            deviceType = (ushort)(a.Model == "320" ? 320 : 331);
            canId = 1;
            return Put(serial, a.Serial, size) ?? Put(orderNumber, a.Order, size) ?? OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_GetDateTime(int id, ref long ticks)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            ticks = a.Clock.Ticks;
            return OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_GetMemoryInfo(int id, ref uint maxMeasPlaces, ref uint usedMeasPlaces)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            maxMeasPlaces = (uint)a.MaxLocations;
            usedMeasPlaces = (uint)a.Locations.Count;
            return OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_GetNumMeasPlaces(int id, ref uint count)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            count = (uint)a.Locations.Count;
            return OBBERA350SPI_OK;
        }

        /// <summary>Measuring place number index (0-based): its folder number, its own number and its name.</summary>
        public static int OBBERA350SPI_GetMeasPlace(int id, uint index, ref uint folderNr, ref uint measPlaceNr, StringBuilder name, uint size)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            if (index >= a.Locations.Count) return OBBERA350SPI_ERR_INDEX;
            folderNr = FolderNr(a, a.Locations[(int)index][0]);
            measPlaceNr = index + 1;
            return Put(name, a.Locations[(int)index][1], size) ?? OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_GetFolder(int id, uint folderNr, StringBuilder folderName, StringBuilder contact, StringBuilder street,
            StringBuilder zip, StringBuilder city, uint size)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            string[] f = a.Locations.FirstOrDefault(l => FolderNr(a, l[0]) == folderNr);
            if (f == null) return OBBERA350SPI_ERR_INDEX;
            return Put(folderName, f[0], size) ?? Put(contact, f[2], size) ?? Put(street, f[3], size) ?? Put(zip, f[4], size)
                ?? Put(city, f[5], size) ?? OBBERA350SPI_OK;
        }

        /// <summary>
        /// Writes a folder: an existing number changes its address, a new one is kept for the next measuring place. A text handed in
        /// as null is kept as "", as in a text buffer.
        /// </summary>
        public static int OBBERA350SPI_SetFolder(int id, uint folderNr, string folderName, string contact, string street, string zip, string city)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            string[] fields = new[] { folderName, contact, street, zip, city }.Select(f => f ?? "").ToArray();
            List<string[]> rows = a.Locations.Where(l => FolderNr(a, l[0]) == folderNr).ToList();
            foreach (string[] row in rows)
            {
                row[0] = fields[0]; row[2] = fields[1]; row[3] = fields[2]; row[4] = fields[3]; row[5] = fields[4];
            }
            if (rows.Count == 0) newFolders[folderNr] = fields;
            return OBBERA350SPI_OK;
        }

        /// <summary>Adds a measuring place to a folder; a full memory answers OBBERA350SPI_ERR_MEMORY_FULL.</summary>
        public static int OBBERA350SPI_SetMeasPlace(int id, uint folderNr, uint measPlaceNr, string name)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            if (a.Locations.Count >= a.MaxLocations) return OBBERA350SPI_ERR_MEMORY_FULL;
            string[] folder = a.Locations.FirstOrDefault(l => FolderNr(a, l[0]) == folderNr);
            string[] f;
            if (folder != null) f = new[] { folder[0], folder[2], folder[3], folder[4], folder[5] };
            else if (!newFolders.TryGetValue(folderNr, out f)) return OBBERA350SPI_ERR_INDEX;
            a.Locations.Add(new[] { f[0], name, f[1], f[2], f[3], f[4], "" });
            return OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_GetNumProtocols(int id, ref uint count)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            count = (uint)a.Protocols.Count;
            return OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_GetProtocolHeader(int id, uint index, ref uint type, ref long startTicks, ref long endTicks,
            StringBuilder folder, StringBuilder location, StringBuilder fuel, ref float co2max, ref float o2ref, ref uint channels, ref uint rows,
            uint size)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            if (index >= a.Protocols.Count) return OBBERA350SPI_ERR_INDEX;
            SimulatedProtocol p = a.Protocols[(int)index];
            type = uint.Parse(p.Header[0]);
            startTicks = SimulatedAnalyser.Time(p.Header[1]).Ticks;
            endTicks = SimulatedAnalyser.Time(p.Header[2]).Ticks;
            co2max = SimulatedAnalyser.Float(p.Header[6]);
            o2ref = SimulatedAnalyser.Float(p.Header[7]);
            channels = (uint)p.Channels.Count;
            rows = (uint)p.Rows.Count;
            return Put(folder, p.Header[3], size) ?? Put(location, p.Header[4], size) ?? Put(fuel, p.Header[5], size) ?? OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_GetProtocolChannel(int id, uint index, uint channel, StringBuilder name, StringBuilder unit,
            ref float precision, ref uint averageSeconds, uint size)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            if (index >= a.Protocols.Count || channel >= a.Protocols[(int)index].Channels.Count) return OBBERA350SPI_ERR_INDEX;
            string[] c = a.Protocols[(int)index].Channels[(int)channel];
            precision = SimulatedAnalyser.Float(c[2]);
            averageSeconds = uint.Parse(c[3]);
            return Put(name, c[0], size) ?? Put(unit, c[1], size) ?? OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_GetProtocolValue(int id, uint index, uint row, uint channel, ref long timeTicks, StringBuilder value, uint size)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            if (index >= a.Protocols.Count || row >= a.Protocols[(int)index].Rows.Count) return OBBERA350SPI_ERR_INDEX;
            string[] r = a.Protocols[(int)index].Rows[(int)row];
            if (channel + 1 >= r.Length) return OBBERA350SPI_ERR_INDEX;
            timeTicks = SimulatedAnalyser.Time(r[0]).Ticks;
            return Put(value, r[channel + 1], size) ?? OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_GetNumFuels(int id, ref uint count)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            count = (uint)a.Fuels.Count;
            return OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_GetFuel(int id, uint index, StringBuilder name, ref float co2max, ref float o2ref, uint size)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            if (index >= a.Fuels.Count) return OBBERA350SPI_ERR_INDEX;
            co2max = SimulatedAnalyser.Float(a.Fuels[(int)index][1]);
            o2ref = SimulatedAnalyser.Float(a.Fuels[(int)index][2]);
            return Put(name, a.Fuels[(int)index][0], size) ?? OBBERA350SPI_OK;
        }

        /// <summary>Index of the fuel selected on the analyser; OBBERA350SPI_ERR_INDEX when none is.</summary>
        public static int OBBERA350SPI_GetActualFuel(int id, ref uint index)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            int i = a.Fuels.FindIndex(f => f[0] == a.ActualFuel);
            if (i < 0) return OBBERA350SPI_ERR_INDEX;
            index = (uint)i;
            return OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_GetNumOnlineValues(int id, ref uint count)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            count = (uint)a.Values.Count;
            return OBBERA350SPI_OK;
        }

        public static int OBBERA350SPI_GetOnlineValue(int id, uint index, StringBuilder name, StringBuilder unit, StringBuilder value, uint size)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            if (index >= a.Values.Count) return OBBERA350SPI_ERR_INDEX;
            string[] v = a.Values[(int)index];
            return Put(name, v[0], size) ?? Put(unit, v[1], size) ?? Put(value, v[2], size) ?? OBBERA350SPI_OK;
        }

        /// <summary>
        /// Copies the open log entries (LOGENTRYSET, 5 bytes each) into buffer, as many as it holds. The filter's low nibble selects
        /// warnings, its high nibble errors. An empty log answers one all-zero entry.
        /// </summary>
        public static int OBBERA350SPI_GetLogEntries(int id, byte filter, ref byte count, IntPtr buffer, uint size)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            List<byte[]> entries = a.Log.Where(e => (e[1] & 0x18) == 0 ? (filter & 0x0F) != 0 : (filter & 0xF0) != 0).ToList();
            if (entries.Count == 0) entries.Add(new byte[LOGENTRYSET_SIZE]);
            entries = entries.Take((int)(size / LOGENTRYSET_SIZE)).ToList();
            for (int i = 0; i < entries.Count; i++) Marshal.Copy(entries[i], 0, buffer + i * LOGENTRYSET_SIZE, LOGENTRYSET_SIZE);
            count = (byte)entries.Count;
            return OBBERA350SPI_OK;
        }

        /// <summary>Sets the state of the log entries with this id ((category &lt;&lt; 8) + section); state 2 confirms them (they leave the log).</summary>
        public static int OBBERA350SPI_SetLogEntry(int id, ushort entryId, byte state, byte languageId)
        {
            SimulatedAnalyser a = Session(id);
            if (a == null) return OBBERA350SPI_ERR_NOT_OPEN;
            if (state == 2) a.Log.RemoveAll(e => e[0] == (entryId & 0xFF) && e[1] == entryId >> 8);
            return OBBERA350SPI_OK;
        }

        private static SimulatedAnalyser Session(int id)
        {
            SimulatedAnalyser a;
            lock (sessions) return sessions.TryGetValue(id, out a) && a == SimulatedAnalyser.Current ? a : null;
        }

        private static uint FolderNr(SimulatedAnalyser a, string folderName)
        {
            return (uint)a.Locations.Select(l => l[0]).Distinct().ToList().IndexOf(folderName) + 1;
        }

        private static int? Put(StringBuilder target, string text, uint size)
        {
            if (text.Length >= size) return OBBERA350SPI_ERR_BUFFER;
            target.Clear().Append(text);
            return null;
        }
    }
}
