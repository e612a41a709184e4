/*
 * Drives the 330 (2010 model), and through a subclass the 320, using DriverObbera350_2010's native
 * calls. Connect opens a session and stores its handle, type and CAN ID in the Settings object it
 * shares with ErrorLogEntry; Disconnect closes the session and resets the handle to 0. Other
 * members get the handle through Id, which checks the connection first, and pass each return code
 * to Check, which logs and throws on failure. Locations map onto analyser folders and measuring
 * places, and ReadProtocol depends on the list cached by the last read of Protocols.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ElnoRex.Obbera330General;
using Obbera.Base.Log;

namespace ElnoRex.Obbera350_2010
{
    /// <summary>
    /// Driver of the 330 (2010 model) over the 2010 driver DLL.
    /// </summary>
    public class Obbera330_2010 : Obbera330General.Obbera330General
    {
        /// <summary>
        /// The capacity of every text buffer, also passed to the driver with it.
        /// </summary>
        private const uint TEXT_SIZE = 64;
        private readonly Obbera330Connection connection;
        private readonly int usbDllOption;
        private readonly Settings settings;
        /// <summary>
        /// Serial and order numbers are read once at Connect and returned from here afterwards.
        /// </summary>
        private string serialNumber;
        private string orderNumber;
        /// <summary>
        /// Holds the list from the last Protocols read; ReadProtocol finds a protocol's index
        /// there.
        /// </summary>
        private Protocols protocols;

        public Obbera330_2010(Obbera330Connection connection, bool bLogCommunication, int usbDllOption)
        {
            this.connection = connection;
            this.LogCommunication = bLogCommunication;
            this.usbDllOption = usbDllOption;
            // Settings carries the session state that ErrorLogEntry also reads: device ID, type,
            // CAN ID and Messboxes.
            settings = new Settings(this);
        }

        public override DeviceType DeviceType { get { return DeviceType.T330_2010; } }

        /// <summary>Opens the session, reads the analyser's identity and registers it as measuring box.</summary>
        public override void Connect()
        {
            OnLogMessage(LogType.Info, (int)connection, "Connecting, option " + usbDllOption);
            int id = 0;
            // Open fills id by reference; if it fails, HandleError throws before the ID is stored.
            Helper2010.HandleError(DriverObbera350_2010.OBBERA350SPI_Open((byte)connection, SerialPort, usbDllOption, ref id), "Open", this);
            settings.DeviceID = id;
            ushort type = 0;
            byte canId = 0;
            StringBuilder serial = new StringBuilder((int)TEXT_SIZE);
            StringBuilder order = new StringBuilder((int)TEXT_SIZE);
            Check(DriverObbera350_2010.OBBERA350SPI_GetDeviceInfo(id, ref type, ref canId, serial, order, TEXT_SIZE), "GetDeviceInfo");
            // The driver's numeric type is cast to InstrumentModels, which ErrorLogEntry compares
            // against T350_565.
            settings.DeviceType = (InstrumentModels)type;
            settings.CanID = canId;
            serialNumber = serial.ToString();
            orderNumber = order.ToString();
            // Messboxes is rebuilt with only this box, so it counts one after each Connect.
            settings.Messboxes.Clear();
            settings.Messboxes.Add(canId, DeviceType, serialNumber, "obbera " + type);
        }

        public override void Disconnect()
        {
            // A DeviceID of 0 marks that no session is open, so a second Disconnect does nothing;
            // the result of Close is not checked.
            if (settings.DeviceID != 0)
            {
                DriverObbera350_2010.OBBERA350SPI_Close(settings.DeviceID);
                settings.DeviceID = 0;
            }
        }

        public override string SerialNumber { get { settings.CheckConnection(); return serialNumber; } }
        public override string OrderNumber { get { settings.CheckConnection(); return orderNumber; } }

        public override DateTime DateTime
        {
            get
            {
                long ticks = 0;
                Check(DriverObbera350_2010.OBBERA350SPI_GetDateTime(Id, ref ticks), "GetDateTime");
                // The driver's value is taken as DateTime ticks, 100-nanosecond steps counted from
                // year 1.
                return new DateTime(ticks);
            }
        }

        public override int MaxAllowedLocations
        {
            get
            {
                uint max = 0, used = 0;
                Check(DriverObbera350_2010.OBBERA350SPI_GetMemoryInfo(Id, ref max, ref used), "GetMemoryInfo");
                // Only the total capacity is returned; the used count is read but ignored here.
                return (int)max;
            }
        }

        /// <summary>Every measuring place with its folder.</summary>
        public override LocationDescr[] GetAllLocations()
        {
            uint count = 0;
            Check(DriverObbera350_2010.OBBERA350SPI_GetNumMeasPlaces(Id, ref count), "GetNumMeasPlaces");
            // Built as LocationDescr2010 but returned as LocationDescr[], so LoadLocations and
            // ChangeLocation can cast the entries back to reach folder and place numbers.
            LocationDescr2010[] locations = new LocationDescr2010[count];
            for (uint i = 0; i < count; i++)
            {
                uint folderNr = 0, measPlaceNr = 0;
                StringBuilder name = new StringBuilder((int)TEXT_SIZE);
                Check(DriverObbera350_2010.OBBERA350SPI_GetMeasPlace(Id, i, ref folderNr, ref measPlaceNr, name, TEXT_SIZE), "GetMeasPlace");
                // Five buffers are filled by GetFolder and mapped in turn to strFolder, strName,
                // strRoad, strZIP and strCity. A folder shared by several places is read again for
                // each place.
                StringBuilder[] folder = Enumerable.Range(0, 5).Select(n => new StringBuilder((int)TEXT_SIZE)).ToArray();
                Check(DriverObbera350_2010.OBBERA350SPI_GetFolder(Id, folderNr, folder[0], folder[1], folder[2], folder[3], folder[4], TEXT_SIZE), "GetFolder");
                LocationDescr2010 location = new LocationDescr2010(new LocationDescr
                {
                    strFolder = folder[0].ToString(), strName = folder[1].ToString(), strRoad = folder[2].ToString(),
                    strZIP = folder[3].ToString(), strCity = folder[4].ToString(), strLocation = name.ToString()
                }, folderNr, measPlaceNr);
                locations[i] = location;
            }
            return locations;
        }

        /// <summary>
        /// Writes each location as a measuring place, into its folder (a new folder where none has its name). Locations that don't
        /// all fit into the memory are refused before anything is written.
        /// </summary>
        public override void LoadLocations(LocationDescr[] locations)
        {
            uint max = 0, used = 0;
            Check(DriverObbera350_2010.OBBERA350SPI_GetMemoryInfo(Id, ref max, ref used), "GetMemoryInfo");
            // Example: max 100, used 98 and 3 locations give 101 > 100, so nothing is written and
            // the message reports 2 more, 3 sent.
            if (used + locations.Length > max)
            {
                throw new DeviceException(DeviceError.OutOfMemory, "Location memory holds " + (max - used) + " more, " + locations.Length + " sent");
            }
            // This list grows as places are written, so a later location in the same call finds a
            // folder that an earlier one created.
            List<LocationDescr2010> stored = GetAllLocations().Cast<LocationDescr2010>().ToList();
            foreach (LocationDescr location in locations)
            {
                // Folders are matched by exact, case-sensitive name only; the first stored place
                // in that folder supplies its FOLDERINFO.
                LocationDescr2010 inFolder = stored.FirstOrDefault(l => l.strFolder == location.strFolder);
                // A new folder gets the highest stored number plus one, or 1 when none exist:
                // folders 1 and 3 give 4.
                FOLDERINFO folder = inFolder != null ? inFolder.Folder : new FOLDERINFO
                {
                    dwFolderNr = stored.Select(l => l.Folder.dwFolderNr).DefaultIfEmpty(0u).Max() + 1,
                    ecFolderName = location.strFolder
                };
                // Place numbers run on from the count of stored places: with 5 stored the next
                // gets 6, and after the Add below the one after it gets 7.
                LocationDescr2010 location2010 = new LocationDescr2010(location, folder.dwFolderNr, (uint)stored.Count + 1);
                // The folder is written for existing folders too, with the fields CopyToFolder
                // sets from this location.
                WriteFolder(location2010.CopyToFolder(folder));
                MEASPLACEINFO measPlace = location2010.CopyToMeasPlace(new MEASPLACEINFO
                {
                    stMeasPlaceHeader = new MEASPLACEHEADER { dwFolderNr = folder.dwFolderNr, dwMeasPlaceNr = (uint)stored.Count + 1 }
                });
                // Only the folder number, place number and name from the header reach the driver.
                Check(DriverObbera350_2010.OBBERA350SPI_SetMeasPlace(Id, measPlace.stMeasPlaceHeader.dwFolderNr,
                    measPlace.stMeasPlaceHeader.dwMeasPlaceNr, measPlace.stMeasPlaceHeader.ecName), "SetMeasPlace");
                stored.Add(location2010);
            }
        }

        /// <summary>Writes the address of a stored location's folder.</summary>
        public override void ChangeLocation(LocationDescr location)
        {
            // Matched by folder name and location name together; the first match wins.
            LocationDescr2010 stored = GetAllLocations().Cast<LocationDescr2010>()
                .FirstOrDefault(l => l.strFolder == location.strFolder && l.strLocation == location.strLocation);
            if (stored == null)
            {
                throw new DeviceException(DeviceError.InvalidIdentifier, "Location " + location.strFolder + "/" + location.strLocation + " is not stored");
            }
            // Only the folder record is rewritten; the measuring place itself keeps its name and
            // numbers.
            LocationDescr2010 location2010 = new LocationDescr2010(location, stored.Folder.dwFolderNr, stored.MeasPlace.stMeasPlaceHeader.dwMeasPlaceNr);
            WriteFolder(location2010.CopyToFolder(stored.Folder));
        }

        public override Protocols Protocols
        {
            get
            {
                uint count = 0;
                Check(DriverObbera350_2010.OBBERA350SPI_GetNumProtocols(Id, ref count), "GetNumProtocols");
                // Locations are read once for all protocols and handed to ToProtocol with each
                // header.
                LocationDescr[] locations = GetAllLocations();
                // Each read replaces the cached list, so an index found by ReadProtocol refers to
                // the protocols of the latest read.
                protocols = new Protocols();
                for (uint i = 0; i < count; i++)
                {
                    uint channels, rows;
                    protocols.Add(ToProtocol(ReadProtocolHeader(i, out channels, out rows), locations));
                }
                return protocols;
            }
        }

        public override string ReadProtocol(Protocol protocol)
        {
            // The position in the cached list is used as the driver's protocol index, so Protocols
            // must have been read first.
            uint index = (uint)IndexOfProtocol(protocols, protocol);
            uint channelCount, rowCount;
            string[] header = ReadProtocolHeader(index, out channelCount, out rowCount);
            string[][] channels = new string[channelCount][];
            for (uint c = 0; c < channelCount; c++)
            {
                StringBuilder name = new StringBuilder((int)TEXT_SIZE), unit = new StringBuilder((int)TEXT_SIZE);
                float precision = 0;
                uint average = 0;
                Check(DriverObbera350_2010.OBBERA350SPI_GetProtocolChannel(Id, index, c, name, unit, ref precision, ref average, TEXT_SIZE), "GetProtocolChannel");
                // Each channel becomes its name, unit, precision and averaging as invariant text.
                channels[c] = new[] { name.ToString(), unit.ToString(), Text(precision), average.ToString(CultureInfo.InvariantCulture) };
            }
            string[][] rows = new string[rowCount][];
            for (uint r = 0; r < rowCount; r++)
            {
                // Column 0 holds the time and the columns after it hold the channel values: 3
                // channels give 4 columns.
                rows[r] = new string[channelCount + 1];
                for (uint c = 0; c < channelCount; c++)
                {
                    long ticks = 0;
                    StringBuilder value = new StringBuilder((int)TEXT_SIZE);
                    Check(DriverObbera350_2010.OBBERA350SPI_GetProtocolValue(Id, index, r, c, ref ticks, value, TEXT_SIZE), "GetProtocolValue");
                    // The time is written once per channel, so the last channel's timestamp
                    // remains; with no channels, column 0 stays null.
                    rows[r][0] = Text(new DateTime(ticks));
                    rows[r][c + 1] = value.ToString();
                }
            }
            return WriteProtocolXml(header, channels, rows);
        }

        public override FuelData[] FuelList
        {
            get
            {
                uint count = 0;
                Check(DriverObbera350_2010.OBBERA350SPI_GetNumFuels(Id, ref count), "GetNumFuels");
                FuelData[] fuels = new FuelData[count];
                for (uint i = 0; i < count; i++)
                {
                    StringBuilder name = new StringBuilder((int)TEXT_SIZE);
                    // The two numbers go straight into the array element by reference, with no
                    // copy in between.
                    Check(DriverObbera350_2010.OBBERA350SPI_GetFuel(Id, i, name, ref fuels[i].fCO2max, ref fuels[i].fO2Bezug, TEXT_SIZE), "GetFuel");
                    fuels[i].Name = name.ToString();
                }
                return fuels;
            }
        }

        /// <summary>The fuel selected on the analyser; default(FuelData) when none is.</summary>
        public override FuelData GetActualFuelData()
        {
            uint index = 0;
            int ret = DriverObbera350_2010.OBBERA350SPI_GetActualFuel(Id, ref index);
            // ERR_INDEX is read as no selected fuel and returns default; any other error throws
            // through Check.
            if (ret == DriverObbera350_2010.OBBERA350SPI_ERR_INDEX) return default(FuelData);
            Check(ret, "GetActualFuel");
            // FuelList reads the whole list from the analyser again on every call before it is
            // indexed.
            return FuelList[index];
        }

        public override ActualMeasurementValue[] GetActualMeasurement()
        {
            uint count = 0;
            Check(DriverObbera350_2010.OBBERA350SPI_GetNumOnlineValues(Id, ref count), "GetNumOnlineValues");
            ActualMeasurementValue[] values = new ActualMeasurementValue[count];
            for (uint i = 0; i < count; i++)
            {
                StringBuilder name = new StringBuilder((int)TEXT_SIZE), unit = new StringBuilder((int)TEXT_SIZE), value = new StringBuilder((int)TEXT_SIZE);
                Check(DriverObbera350_2010.OBBERA350SPI_GetOnlineValue(Id, i, name, unit, value, TEXT_SIZE), "GetOnlineValue");
                values[i] = ToActualMeasurementValue(name.ToString(), unit.ToString(), value.ToString());
            }
            return values;
        }

        /// <summary>The open errors and warnings of the analyser's log; the warnings are confirmed once read.</summary>
        public override ErrorState[] GetErrorState()
        {
            ErrorLogEntry log = new ErrorLogEntry(settings);
            // States are read with filter 0xFF before ConfirmLogMessages confirms the entries that
            // pass filter 0x0F, so the result reflects the log as it was before confirming.
            ErrorState[] states = log.GetErrorState(0xFF);
            log.ConfirmLogMessages();
            return states;
        }

        /// <summary>
        /// Most native calls take the handle from here, so CheckConnection runs before each of
        /// them.
        /// </summary>
        private int Id
        {
            get
            {
                settings.CheckConnection();
                return settings.DeviceID;
            }
        }

        /// <summary>
        /// The driver itself is passed as the device that HandleError logs to.
        /// </summary>
        private void Check(int ret, string function)
        {
            Helper2010.HandleError(ret, function, this);
        }

        private void WriteFolder(FOLDERINFO folder)
        {
            Check(DriverObbera350_2010.OBBERA350SPI_SetFolder(Id, folder.dwFolderNr, folder.ecFolderName, folder.ecContactName, folder.ecStreet,
                folder.ecZIPCode, folder.ecCity), "SetFolder");
        }

        /// <summary>type | start | end | folder | location | fuel | CO2max | O2ref of a stored protocol.</summary>
        private string[] ReadProtocolHeader(uint index, out uint channels, out uint rows)
        {
            uint type = 0;
            long start = 0, end = 0;
            float co2max = 0, o2ref = 0;
            // Zeroed first because they are passed on by ref, which needs them assigned.
            channels = rows = 0;
            StringBuilder folder = new StringBuilder((int)TEXT_SIZE), location = new StringBuilder((int)TEXT_SIZE), fuel = new StringBuilder((int)TEXT_SIZE);
            Check(DriverObbera350_2010.OBBERA350SPI_GetProtocolHeader(Id, index, ref type, ref start, ref end, folder, location, fuel,
                ref co2max, ref o2ref, ref channels, ref rows, TEXT_SIZE), "GetProtocolHeader");
            // Times use the sortable "s" pattern, yyyy-MM-ddTHH:mm:ss, so their form doesn't
            // depend on the culture.
            return new[] { type.ToString(CultureInfo.InvariantCulture), Text(new DateTime(start)), Text(new DateTime(end)), folder.ToString(),
                location.ToString(), fuel.ToString(), Text(co2max), Text(o2ref) };
        }

        /// <summary>
        /// Invariant culture keeps a point as the decimal separator in every locale: 12.5 gives
        /// "12.5".
        /// </summary>
        private static string Text(float value) { return value.ToString(CultureInfo.InvariantCulture); }
        private static string Text(DateTime value) { return value.ToString("s", CultureInfo.InvariantCulture); }
    }

    /// <summary>
    /// Driver of the 320: the 330 (2010 model)'s driver with its own device type.
    /// </summary>
    public class Obbera320 : Obbera330_2010
    {
        /// <summary>
        /// Reuses every call of the 330 (2010) driver; only the reported device type differs.
        /// </summary>
        public Obbera320(Obbera330Connection connection, bool bLogCommunication, int usbDllOption)
            : base(connection, bLogCommunication, usbDllOption)
        {
        }

        public override DeviceType DeviceType { get { return DeviceType.T320; } }
    }
}
