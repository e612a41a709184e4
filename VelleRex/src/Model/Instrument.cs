/*
 * Wraps one device handle and gives the application a base for connecting, identifying the
 * instrument, pushing locations to it and pulling measurements from it, while subclasses supply
 * the protocol-specific parts through abstract adapters, RetrieveInfo and SendLocationsToDevice.
 * Identity comes from an order number read by reflection, mapped to a subtype, then paired with
 * the device type to look up the display name and property flags in the static names table.
 * LoadLocations snapshots the locations already on the device, sends only new valid ones, and
 * compares the counts before and after to report shortfalls through InvalidLocationsException.
 * ReadMeasurements reads every protocol, keeps the latest one per place and day, adapts them to
 * customers, and merges them by customer id, fireplace name and measurement timestamp before
 * numbering the fireplaces. After Dispose the device field is null and most public members throw
 * ObjectDisposedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

using TBase = Obbera.Base;
using TInstr = ElnoRex;

namespace VelleRex.Model
{
    /** Represents and handles a Elnorex. */
    public abstract class Instrument : IDisposable
    {
        /** Maximum allowed time difference between the system time and the device time.
         *  If that difference is exceeded, the device needs to be updated (EspLink.exe)
         *  or the time needs to be set. */
        protected static TimeSpan AllowedTimeDeviance = TimeSpan.FromMinutes(10);

        /** Indicates how long to wait between subsequent disconnections from / reconnections to the
         *  poll of available instruments. */
        protected static TimeSpan TimeBetweenSubsequentConnections = new TimeSpan(0, 0, 1);

        /** Table of all known device types, their subtypes and corresponding data. */
        private static NamesTableEntry[] namesTable = new NamesTableEntry[] {
            new NamesTableEntry(TInstr.DeviceType.T320, DeviceSubtype.Obbera320, NonTranslatableResources.Obbera320DeviceName, Xml.InstrumentPropertiesType.PROP_CUST_NAME | Xml.InstrumentPropertiesType.PROP_INST_NUMBER),

            new NamesTableEntry(TInstr.DeviceType.T330, DeviceSubtype.Obbera330_1,    NonTranslatableResources.Obbera330_1_DeviceName,    0),
            new NamesTableEntry(TInstr.DeviceType.T330, DeviceSubtype.Obbera330_2,    NonTranslatableResources.Obbera330_2_DeviceName,    Xml.InstrumentPropertiesType.PROP_CUST_NAME),
            new NamesTableEntry(TInstr.DeviceType.T330, DeviceSubtype.Obbera330_3,    NonTranslatableResources.Obbera330_3_DeviceName,    Xml.InstrumentPropertiesType.PROP_CUST_NAME),

            new NamesTableEntry(TInstr.DeviceType.T330, DeviceSubtype.Obbera330_1_LL, NonTranslatableResources.Obbera330_1_LL_DeviceName, 0),
            new NamesTableEntry(TInstr.DeviceType.T330, DeviceSubtype.Obbera330_2_LL, NonTranslatableResources.Obbera330_2_LL_DeviceName, Xml.InstrumentPropertiesType.PROP_CUST_NAME),

            new NamesTableEntry(TInstr.DeviceType.T330_2010, DeviceSubtype.Obbera330_1,    NonTranslatableResources.Obbera330_1_LL_DeviceName, Xml.InstrumentPropertiesType.PROP_CUST_NAME | Xml.InstrumentPropertiesType.PROP_INST_NUMBER),
            new NamesTableEntry(TInstr.DeviceType.T330_2010, DeviceSubtype.Obbera330_2,    NonTranslatableResources.Obbera330_2_LL_DeviceName, Xml.InstrumentPropertiesType.PROP_CUST_NAME | Xml.InstrumentPropertiesType.PROP_INST_NUMBER)
        };

        /// <summary>
        /// Handle to the device; set by the constructor and set to null by Dispose, so any member
        /// that reaches it afterwards finds no device.
        /// </summary>
        private TInstr.Device device;
        /// <summary>
        /// Cached result of the Subtype lookup; stays Invalid until an order number matches, so an
        /// unknown number makes every Subtype read repeat the reflection lookup.
        /// </summary>
        private DeviceSubtype deviceSubtype;
        /// <summary>
        /// Local flag changed only by Connect and Disconnect; the device itself is never asked
        /// whether the link is still up.
        /// </summary>
        private bool isConnected;
        /// <summary>
        /// Rebuilt on each ReadMeasurements call; it maps the first item of the first fireplace of
        /// each kept customer to the protocol type that produced it.
        /// </summary>
        private Dictionary<object, int> measurementsMap;
        /// <summary>
        /// Becomes true only at the end of Dispose(true); Dispose(false) leaves it false.
        /// </summary>
        private bool disposed;


        /** Creates the instrument for the given device.
         *
         *  \param device         Obbera device handled by this instrument
         */
        protected Instrument(TInstr.Device device)
        {
            // Starting at Invalid makes the first Subtype read resolve the real value from the
            // device.
            this.device = device;
            deviceSubtype = DeviceSubtype.Invalid;
        }

        /** Disposes of the object and its resources. */
        public void Dispose()
        {
            // Runs the managed clean-up path, then tells the garbage collector that no
            // finalization is needed for this object.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /** Disposes of the object and its resources.
         *
         *  \param disposing      true if the object actually is being disposed of; false if not
         */
        protected virtual void Dispose(bool disposing)
        {
            // Makes repeated Dispose calls no-ops, so Disconnect and the device disposal run at
            // most once.
            if (disposed)
            {
                return;
            }
            if (disposing)
            {
                // The link is closed before the handle is disposed; if connected, this also blocks
                // for TimeBetweenSubsequentConnections because Disconnect sleeps.
                Disconnect();
                if (Device != null)
                {
                    Device.Dispose();
                    // Clearing the field makes Connect and Disconnect take their no-device error
                    // path instead of touching a disposed handle.
                    device = null;
                }
                // Set only on the disposing path, so a Dispose(false) call leaves the object
                // usable and a later Dispose() still cleans up.
                disposed = true;
            }
        }


                #region PROPERTIES

                /** Elnorex type */
                public TInstr.Device Device
                {
                    // Returns null once the instrument has been disposed.
                    get { return device; }
                }

                /** Retrieves the device sub-type. */
                public DeviceSubtype Subtype
                {
                    get
                    {
                        // Every public member that touches the device repeats this guard so use
                        // after Dispose fails with a clear exception type.
                        if (disposed)
                        {
                            throw new ObjectDisposedException(GetType().Name);
                        }

                        // Resolves only while nothing has matched yet and a device exists; once a
                        // known order number maps to a subtype, later reads return the cached
                        // value.
                        if (DeviceSubtype.Invalid == deviceSubtype && Device != null)
                        {
                            // The order number is read through reflection from a public property
                            // named OrderNumber on the runtime device type, so device classes
                            // without that property cause the exception below.
                            PropertyInfo orderNumber = Device.GetType().GetProperty("OrderNumber");
                            if (orderNumber == null)
                            {
                                throw new Exception(string.Format(CultureInfo.CurrentCulture,
                                                                   TBase.Localize.GetText(App.GetResourceManager(),
                                                                                      "Instrument.Info.InvalidOrderNumber"),
                                                                   Device.GetType().Name));
                            }

                            // The as-cast yields null for a missing or non-string value, and null
                            // matches no case, so the subtype stays Invalid.
                            string orderNum = orderNumber.GetValue(Device, null) as string;
                            switch (orderNum)
                            {
                            // Fixed mapping from order number to subtype; two numbers lead to
                            // Obbera330_1 and two to Obbera330_2, and Obbera335 and Obbera340 have
                            // no row in the names table, so Name and Properties throw the
                            // family/subtype error for them.
                            case "0632 3220":
                                deviceSubtype = DeviceSubtype.Obbera320;
                                break;

                            case "0632 3301":
                                deviceSubtype = DeviceSubtype.Obbera330_1;
                                break;

                            case "0632 3302":
                                deviceSubtype = DeviceSubtype.Obbera330_2;
                                break;

                            case "0632 3303":
                                deviceSubtype = DeviceSubtype.Obbera330_3;
                                break;

                            case "0632 3350":
                                deviceSubtype = DeviceSubtype.Obbera335;
                                break;

                            case "0632 3304":
                                deviceSubtype = DeviceSubtype.Obbera330_1_LL;
                                break;

                            case "0632 3305":
                                deviceSubtype = DeviceSubtype.Obbera330_2_LL;
                                break;

                            case "0632 3340":
                                deviceSubtype = DeviceSubtype.Obbera340;
                                break;

                            case "0632 3306":
                                deviceSubtype = DeviceSubtype.Obbera330_1;
                                break;

                            case "0632 3307":
                                deviceSubtype = DeviceSubtype.Obbera330_2;
                                break;

                            // An unknown order number leaves Invalid, which no names-table row
                            // contains, so Name and Properties throw for such a device.
                            default:
                                break;
                            }
                        }

                        // May still be Invalid; callers comparing subtypes must allow for that.
                        return deviceSubtype;
                    }
                }

                /** Connects to the device. */
                public void Connect()
                {
                    // The connect attempt is logged even when the method returns at once because a
                    // connection is already open.
                    App.Logger.Info(TBase.Localize.GetText(App.GetResourceManager(), "Logger.Instr.Connect"));
                    // Calling Connect twice is harmless; the device is only asked to connect while
                    // the local flag is false.
                    if (IsConnected)
                    {
                        return;
                    }

                    if (Device == null)
                    {
                        Exception ex = new Exception(TBase.Localize.GetText(App.GetResourceManager(), "Instrument.NoDevice"));
                        App.Logger.Error(ex.Message, ex);
                        throw ex;
                    }

                    // If the device call throws, the flag stays false, so a later Connect tries
                    // again.
                    Device.Connect();
                    isConnected = true;
                }

                /** Disconnects from the device and waits before a subsequent connection is allowed. */
                public void Disconnect()
                {
                    // When not connected nothing happens, including no pause, so Dispose on an
                    // unconnected instrument returns quickly.
                    if (!IsConnected)
                    {
                        return;
                    }

                    if (Device == null)
                    {
                        Exception ex = new Exception(TBase.Localize.GetText(App.GetResourceManager(), "Instrument.NoDevice"));
                        App.Logger.Error(ex.Message, ex);
                        throw ex;
                    }

                    App.Logger.Info(TBase.Localize.GetText(App.GetResourceManager(), "Logger.Instr.Disconnect"));
                    // The flag is cleared only after the device call returns, so a throwing
                    // Disconnect leaves IsConnected true.
                    Device.Disconnect();
                    isConnected = false;
                    // Blocks the calling thread for TimeBetweenSubsequentConnections (one second)
                    // so an immediate reconnect does not reach the device too soon.
                    Thread.Sleep(TimeBetweenSubsequentConnections);
                }

                /** Reconnect state */
                public bool IsConnected
                {
                    // Reflects only the calls made through this class, not the physical state of
                    // the link.
                    get { return isConnected; }
                }

                /** Device name */
                public string Name
                {
                    get
                    {
                        if (disposed)
                        {
                            throw new ObjectDisposedException(GetType().Name);
                        }

                        // Linear scan where the first row matching both the device type and the
                        // resolved subtype wins; for example T330_2010 with Obbera330_1 returns
                        // the Obbera330_1_LL device name.
                        for (int i = 0; i < namesTable.Length; i++)
                        {
                            if (namesTable[i].Family == Device.DeviceType && namesTable[i].SubType == Subtype)
                            {
                                return namesTable[i].TypeName;
                            }
                        }

                        // Reached when the pair has no row, including an Invalid subtype; the
                        // message receives the device type and subtype as format arguments.
                        throw new Exception(string.Format(CultureInfo.CurrentCulture,
                                                           TBase.Localize.GetText(App.GetResourceManager(),
                                                                              "Instrument.Info.InvalidFamilySubtypePair"),
                                                           Device.DeviceType, Subtype));
                    }
                }

                /** Instrument properties. */
                public Xml.InstrumentPropertiesType Properties
                {
                    get
                    {
                        if (disposed)
                        {
                            throw new ObjectDisposedException(GetType().Name);
                        }

                        // Base flags every instrument gets; the matching row's flags are ORed on,
                        // so a T330 with Obbera330_1 (row value 0) keeps only these four, while a
                        // T320 also gains PROP_CUST_NAME and PROP_INST_NUMBER.
                        Xml.InstrumentPropertiesType properties =
                                            Xml.InstrumentPropertiesType.PROP_CUST_NUMBER |
                                            Xml.InstrumentPropertiesType.PROP_EDITABLE |
                                            Xml.InstrumentPropertiesType.PROP_SINGLE |
                                            Xml.InstrumentPropertiesType.PROP_CUST_DB;

                        for (int i = 0; i < namesTable.Length; i++)
                        {
                            if (namesTable[i].Family == Device.DeviceType && namesTable[i].SubType == Subtype)
                            {
                                // Returns on the first match, using the same lookup rule as Name
                                // so both properties agree on which row applies.
                                properties |= namesTable[i].Properties;
                                return properties;
                            }
                        }

                        // Same failure as in Name: an unmatched pair, including an Invalid
                        // subtype, raises a generic exception instead of returning partial flags.
                        throw new Exception(string.Format(CultureInfo.CurrentCulture,
                                                              TBase.Localize.GetText(App.GetResourceManager(),
                                                                                        "Instrument.Info.InvalidFamilySubtypePair"),
                                                        Device.DeviceType, Subtype));
                    }
                }
                #endregion PROPERTIES


                #region TEST INTERFACE
                /** Retrieves the information about this instrument and transforms them into a
                 *  Xml.InstrumentType. */
                public Xml.InstrumentType GetInformation()
                {
                    // Disposal is checked first, so a disposed instrument reports
                    // ObjectDisposedException rather than the null-device error below.
                    if (disposed)
                    {
                        throw new ObjectDisposedException(GetType().Name);
                    }

                    // Guards against a device that was null from construction, since the subclass
                    // RetrieveInfo would otherwise fail inside device code.
                    if (Device == null)
                    {
                        Exception ex = new Exception(TBase.Localize.GetText(App.GetResourceManager(),
                                                                                        "Commands.I.UnexpectedNullDevice"));
                        App.Logger.Error(ex.Message, ex);
                        throw ex;
                    }

                    App.Logger.Info(TBase.Localize.GetText(App.GetResourceManager(),
                                                                                                "Logger.GetInstrumentInformation"));

                    // The subclass builds the information object; AssignFireplaceIds calls this
                    // method again for every fireplace that lacks a number.
                    return RetrieveInfo();
                }

                /** Retrieves details about this instrument, and transforms them into the Xml instrument type */
                protected abstract Xml.InstrumentType RetrieveInfo();

                /** Writes the locations of the customers to the instrument that are not yet stored on it.
                 *
                 *  \param customers    List of customers containing the fireplaces to be written as locations. */
                public void LoadLocations(Xml.CustomerType[] customers)
                {
                    // The whole transfer runs without checking IsConnected; the device calls
                    // themselves decide what happens on a closed link.
                    if (disposed)
                    {
                        throw new ObjectDisposedException(GetType().Name);
                    }

                    // Snapshot taken before sending; it serves both to skip locations already
                    // present and as the baseline for counting what was written.
                    TInstr.LocationDescr[] allLocations = Device.GetAllLocations();

                    // Writes the pre-transfer contents to the debug log for later comparison with
                    // the post-transfer dump.
                    DumpLocations(allLocations);

                    List<LocationInfo> locationsList = new List<LocationInfo>();
                    // Each customer expands into zero or more LocationInfo entries, each carrying
                    // a validity status that is used twice below.
                    foreach (Xml.CustomerType customer in customers)
                    {
                        locationsList.AddRange(CustomerToLocationAdapter.Adapt(customer));
                    }

                    // Only Valid entries are sent, and entries sharing folder and location
                    // collapse to the first one, so a customer list with duplicates sends each
                    // place once.
                    var validLocationsToSend = locationsList.Where(l => l.Status == LocationValidityStatus.Valid).ToList()
                        .GroupBy(p => new { p.Location.strFolder, p.Location.strLocation })
                        .Select(g => g.First().Location);

                    // filter out duplicates and locations that exist on device
                    var deviceLocations = allLocations
                        .GroupBy(p => new { p.strFolder, p.strLocation })
                        .Select(g => g.First());

                    // Except uses the folder-and-location comparer, so a location already on the
                    // device is skipped even if its name or road differ; Except also drops any
                    // remaining duplicates and keeps the order of the first sequence.
                    var locationsToSend = validLocationsToSend.Except(deviceLocations, new LocationEqualityComparer())
                        .ToArray();

                    App.Logger.Info(TBase.Localize.GetText(App.GetResourceManager(), "Logger.S.SendLocations"));

                    // Stays 0 only if SendLocationsToDevice throws; otherwise it is replaced
                    // below.
                    int count = 0;
                    List<string> errorMessages = new List<string>();
                    List<string> addressErrorMessages = new List<string>();
                    try
                    {
                        // The subclass returns its own written count; it is used only if
                        // re-reading the device fails.
                        count = SendLocationsToDevice(locationsToSend);

                        try
                        {
                            // A second read shows what the device actually holds after the
                            // transfer.
                            TInstr.LocationDescr[] afterDeviceLocations = Device.GetAllLocations();
                            DumpLocations(afterDeviceLocations);

                            // The real count is the growth of the device list; for example 10
                            // before and 13 after gives 3 regardless of what the subclass
                            // reported.
                            count = afterDeviceLocations.Length - allLocations.Length;
                        }
                        catch (Exception eDump)
                        {
                            // A failed re-read is only logged, and the subclass count from above
                            // stands.
                            App.Logger.Warn(eDump);
                        }

                        // not enough-space?
                        if (count < locationsToSend.Length)
                        {
                            // Any shortfall is reported as missing space with the difference; for
                            // example 5 to send and 3 written gives a message about 2.
                            errorMessages.Add(string.Format(CultureInfo.CurrentCulture,
                                TBase.Localize.GetText(App.GetResourceManager(), "Instrument.S.InsufficientMemory"),
                                            (locationsToSend.Length - count)));
                        }

                        // protocols with address less then 3 characters
                        List<LocationInfo> addressErrorLocations = locationsList.Where(l => l.Status > LocationValidityStatus.Valid).ToList();

                        // Taken from the ungrouped list, so each invalid entry counts even when
                        // several share a place; statuses above Valid count as invalid, so the
                        // enum order matters.
                        int invalidLocationsCount = addressErrorLocations.Count;
                        if (invalidLocationsCount > 0)
                        {
                            errorMessages.Add(string.Format(CultureInfo.CurrentCulture,
                                TBase.Localize.GetText(App.GetResourceManager(), "Instrument.S.InvalidLocationsCount"),
                                            invalidLocationsCount));
                            // Each invalid entry contributes its own details line, which ends up
                            // in the inner exception.
                            foreach (LocationInfo addressErrorLocation in addressErrorLocations)
                            {
                                addressErrorMessages.Add(addressErrorLocation.Details);
                            }
                        }
                    }
                    catch (TInstr.DeviceException eDevice)
                    {
                        // Only device exceptions are caught here; any other exception leaves the
                        // method directly without the combined report.
                        App.Logger.Error(TBase.Localize.GetText(App.GetResourceManager(), "Logger.DeviceError") + eDevice.Message, eDevice);
                        // SECURITY_GO_ERR is logged but adds no message, so if nothing else was
                        // collected the method returns normally after that error.
                        if (TInstr.DeviceError.SECURITY_GO_ERR != eDevice.DeviceError)
                        {
                            errorMessages.Add(string.Format(CultureInfo.CurrentCulture,
                                                 TBase.Localize.GetText(App.GetResourceManager(), "Instrument.S.TransferError"),
                                                 eDevice.Message));
                        }
                      }

                    // Messages are collected first and thrown together as one exception so the
                    // caller sees every problem at once.
                    if (errorMessages.Count != 0)
                    {
                        string generalErrorMessages = string.Join(Environment.NewLine, errorMessages);
                        InvalidLocationsException ex = null;
                        if (addressErrorMessages.Count != 0)
                        {
                            string addressErrorDetails = string.Join(Environment.NewLine, addressErrorMessages);
                            // Address details go into an inner exception, keeping the outer
                            // message short; this branch only runs when the invalid-count message
                            // was also added.
                            ex = new InvalidLocationsException(generalErrorMessages, new InvalidLocationsException(addressErrorDetails));
                        }
                        else
                        {
                            ex = new InvalidLocationsException(generalErrorMessages);
                        }

                        // The exception is logged before it is thrown, so the log holds it even if
                        // the caller swallows it.
                        App.Logger.Error(ex);
                        throw ex;
                    }
                }

                /** Adds locations to the device. */
                protected void UpdateLocations(TInstr.LocationDescr[] locations)
                {
                    // Helper for subclasses: each location is written with ChangeLocation in array
                    // order, and the first throwing call stops the loop.
                    App.Logger.Info(TBase.Localize.GetText(App.GetResourceManager(), "Logger.S.UpdateLocations"));
                    // The caller's UI culture is captured once so it can be restored after every
                    // device call.
                    CultureInfo language = Thread.CurrentThread.CurrentUICulture;
                    foreach (TInstr.LocationDescr loc in locations)
                    {
                        // The culture is set again on each pass because the finally block below
                        // restores the original after every call.
                        Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                        try
                        {
                            Device.ChangeLocation(loc);
                        }
                        finally
                        {
                            // Runs even when ChangeLocation throws, so a failure never leaves the
                            // thread with the forced culture.
                            Thread.CurrentThread.CurrentUICulture = language;
                        }
                    }
                }

                /** Sends locations to the device and returns the number of loactions that have been written. */
                protected abstract int SendLocationsToDevice(TInstr.LocationDescr[] locations);

                /** Write available locations to debug log */
                private void DumpLocations(TInstr.LocationDescr[] existingLocations)
                {
                    // Entry numbers in the dump start at 1 because the counter is pre-incremented.
                    int counter = 0;
                    StringWriter wholeLog = new StringWriter(CultureInfo.CurrentCulture);
                    wholeLog.WriteLine(string.Format(CultureInfo.CurrentCulture, TBase.Localize.GetText(App.GetResourceManager(), "Logger.S.LocationsAvailableOnDevice"),
                                        existingLocations.Length));
                    foreach (TInstr.LocationDescr location in existingLocations)
                    {
                        wholeLog.WriteLine(string.Format(CultureInfo.CurrentCulture,
                                    TBase.Localize.GetText(App.GetResourceManager(), "Logger.S.LocationOnDevice"),
                            ++counter, location.strFolder, location.strLocation, location.strName, location.strRoad, location.Fuel));
                    }
                    // All lines are built in one writer and handed to the logger as a single debug
                    // entry.
                    App.Logger.Debug(wholeLog);
                }

                /** Adapts the protocols stored in an instrument to the Xml-data and merges the data at the end. */
                public List<Xml.CustomerType> ReadMeasurements()
                {
                    if (disposed)
                    {
                        throw new ObjectDisposedException(GetType().Name);
                    }
                    // A fresh map per call, so entries from an earlier read never survive into
                    // this one.
                    measurementsMap = new Dictionary<object, int>();

                    // read a list of all available protocols
                    // read the xml for all available protocols
                    TInstr.Protocols availableProtocols = Device.Protocols;
                    List<ProtocolInfo> protocols = new List<ProtocolInfo>();
                    int counter = 1;
                    // Reading fills the progress range from 30 to 80; with 4 protocols each adds
                    // 12.5, giving reported values 42, 55, 67 and 80 after the int cast truncates,
                    // and with no protocols the step is 0 and the loop does not run.
                    float progressIncrement = availableProtocols.Count>0? 50.0f / availableProtocols.Count : 0;
                    foreach (TInstr.Protocol protocol in availableProtocols)
                    {
                        // Protocols are read one at a time; an exception from any read aborts the
                        // whole method with nothing returned.
                        protocols.Add(new ProtocolInfo(protocol, Device.ReadProtocol(protocol)));
                        App.UpdateProgress((int) (30+progressIncrement*counter),
                            TBase.Localize.GetText(App.GetResourceManager(), "Progress.ReadingMeasurements")+" ("+(counter)+"/"+availableProtocols.Count+")");
                        counter++;
                    }

                    // write the available protocols into the log
                    DumpProtocols(protocols);

                    App.Logger.Info(TBase.Localize.GetText(App.GetResourceManager(), "Logger.R.FilteringProtocols"));

                    // filter a list of protocols that should be sent
                    List<ProtocolInfo> filteredProtocols = null;
                    // The 2004 instrument filters without the protocol type in the key; every
                    // other subclass uses the typed filter.
                    if (this is Obbera330_2004.Instrument330_2004)
                    {
                        filteredProtocols = FilterProtocols2004(protocols);
                    }
                    else
                    {
                        filteredProtocols = FilterProtocols(protocols);
                    }

                    List<Xml.CustomerType> customers = new List<Xml.CustomerType>();
                    // Protocols that were filtered out are never adapted, so they never reach the
                    // customer list.
                    foreach (ProtocolInfo pinfo in filteredProtocols)
                    {
                        App.Logger.Info(string.Format(CultureInfo.CurrentCulture,
                            TBase.Localize.GetText(App.GetResourceManager(), "Logger.R.Adapt"),
                            pinfo.Protocol.Type, pinfo.Protocol.Location.strDeleteName, pinfo.Protocol.EndTime));

                        // call the adapter and adapt every protocol
                        Xml.CustomerType customer = MeasurementsAdapter.Adapt(pinfo);
                        // and add it to the customers list
                        if ((customer != null) && (customer.Fireplace[0] != null) && (customer.Fireplace[0].Items[0] != null))
                        {
                            // A customer is kept only if the adapter returned one whose first
                            // fireplace has a first item; others are skipped without an error.
                            customers.Add(customer);
                            // The kept customer's first item is the key, so a later merge that
                            // replaces item objects no longer finds them in this map.
                            measurementsMap[customer.Fireplace[0].Items[0]] = pinfo.Protocol.Type;
                        }
                    }
                    // Filtering and adapting are done, so progress jumps to 80 before the merge
                    // starts.
                    App.UpdateProgress(80, TBase.Localize.GetText(App.GetResourceManager(), "Progress.ProcessingData"));
                    
                    App.Logger.Info(TBase.Localize.GetText(App.GetResourceManager(), "Logger.R.MergeCustomers"));

                    // The returned list has one entry per customer id, holding the merged
                    // fireplaces.
                    return MergeCustomers(customers);
                }

                /** filter protocols using following algorithm
                 * - consider only the most lately measurement on the same location/day
                 * - do not consider serial number in filter rule
                 */
                private List<ProtocolInfo> FilterProtocols(IEnumerable<ProtocolInfo> protocols)
                {
                    // a dictionary of protocols considered
                    Dictionary<Tuple<string, string, DateTime, int>, ProtocolInfo> considerationDictionary =
                        new Dictionary<Tuple<string, string, DateTime, int>, ProtocolInfo>();

                    // a counter of protocols available for filter
                    int protocolsCounter = 0;

                    // for each protocol decide whether to consider it basing on the dictionary
                    foreach (ProtocolInfo pinfo in protocols)
                    {
                        // Counts every input protocol so the final log line can show the total
                        // against the number kept.
                        protocolsCounter++;

                        string address = pinfo.Protocol.Location.strFolder;
                        string location = pinfo.Protocol.Location.strLocation;
                        DateTime dateTime = pinfo.Protocol.EndTime;
                        // Key is folder, location, calendar day and protocol type; for example two
                        // type-1 protocols at one place on the same day at 09:00 and 14:30 share a
                        // key, while the same pair on different days does not.
                        Tuple<string, string, DateTime, int> key =
                            new Tuple<string, string, DateTime, int>(address, location, dateTime.Date, pinfo.Protocol.Type);

                        // no protocol found for this key -> add it to dictionary without checking details
                        if (!considerationDictionary.ContainsKey(key))
                        {
                            // The first protocol for a key is kept unchecked; later ones must beat
                            // its time of day.
                            considerationDictionary[key] = pinfo;
                            continue;
                        }

                        // some protocol found for this key -> compare the time
                        ProtocolInfo keptProtocol = considerationDictionary[key];
                        // Strictly later wins, so with equal end times the protocol seen first
                        // stays; in the example above the 14:30 protocol replaces the 09:00 one.
                        if (pinfo.Protocol.EndTime.TimeOfDay > keptProtocol.Protocol.EndTime.TimeOfDay)
                        {
                            considerationDictionary[key] = pinfo;
                        }
                    }

                    // save protocols indicated by dictionary
                    List<ProtocolInfo> filteredProtocols = new List<ProtocolInfo>(considerationDictionary.Values);

                    // order the protocol by protocol id
                    filteredProtocols.Sort();

                    // Logs how many protocols came in and how many survived filtering.
                    App.Logger.Info(string.Format(CultureInfo.CurrentCulture,
                        TBase.Localize.GetText(App.GetResourceManager(), "Logger.R.FilteringProtocolsDone"), protocolsCounter, considerationDictionary.Values.Count));

                    // Order follows the sort above, not the order read from the device.
                    return filteredProtocols;
                }

                /** filter protocols using following algorithm
                 * - consider only the most lately measurement on the same location/day
                 * - do not consider the protocol type in filter rule
                 */
                private List<ProtocolInfo> FilterProtocols2004(IEnumerable<ProtocolInfo> protocols)
                {
                    // a dictionary of protocols considered
                    Dictionary<Tuple<string, string, DateTime>, ProtocolInfo> considerationDictionary =
                        new Dictionary<Tuple<string, string, DateTime>, ProtocolInfo>();

                    // a counter of protocols available for filter
                    int protocolsCounter = 0;

                    // for each protocol decide whether to consider it basing on the dictionary
                    foreach (ProtocolInfo pinfo in protocols)
                    {
                        // Counts all inputs for the summary log line, as in the typed filter.
                        protocolsCounter++;

                        string address = pinfo.Protocol.Location.strFolder;
                        string location = pinfo.Protocol.Location.strLocation;
                        DateTime dateTime = pinfo.Protocol.EndTime;
                        // Without the type in the key, protocols of different types at one place
                        // on the same day compete, and only one of them survives.
                        Tuple<string, string, DateTime> key =
                            new Tuple<string, string, DateTime>(address, location, dateTime.Date);

                        // no protocol found for this key -> add it to dictionary without checking details
                        if (!considerationDictionary.ContainsKey(key))
                        {
                            // The first protocol for a place and day is kept until a later one
                            // arrives.
                            considerationDictionary[key] = pinfo;
                            continue;
                        }

                        // some protocol found for this key -> compare the time
                        ProtocolInfo keptProtocol = considerationDictionary[key];
                        // Same strictly-later rule as the typed filter; ties keep the protocol
                        // seen first.
                        if (pinfo.Protocol.EndTime.TimeOfDay > keptProtocol.Protocol.EndTime.TimeOfDay)
                        {
                            considerationDictionary[key] = pinfo;
                        }
                    }

                    // save protocols indicated by dictionary
                    List<ProtocolInfo> filteredProtocols = new List<ProtocolInfo>(considerationDictionary.Values);

                    // order the protocol by protocol id
                    filteredProtocols.Sort();

                    // Same summary as the typed filter, total against kept.
                    App.Logger.Info(string.Format(CultureInfo.CurrentCulture,
                        TBase.Localize.GetText(App.GetResourceManager(), "Logger.R.FilteringProtocolsDone"), protocolsCounter, considerationDictionary.Values.Count));

                    // Sorted by the ProtocolInfo ordering, like the typed filter's result.
                    return filteredProtocols;
                }

                /** Merge customers to return one customer per fireplace environment
                 *  customer should already have other info filled like installer ID. */
                List<Xml.CustomerType> MergeCustomers(List<Xml.CustomerType> customers)
                {
                    // split customers into different ID
                    Dictionary<string, List<Xml.CustomerType>> customerList
                        = new Dictionary<string, List<Xml.CustomerType>>();

                    // Groups by CustomerId; the first customer object in each group later carries
                    // the merged result, and the other objects are dropped.
                    foreach (Xml.CustomerType cust in customers)
                    {
                        if (!customerList.ContainsKey(cust.CustomerId))
                        {
                            customerList[cust.CustomerId] = new List<Xml.CustomerType>();
                        }
                        customerList[cust.CustomerId].Add(cust);
                    }

                    List<Xml.CustomerType> mergedList = new List<Xml.CustomerType>();
                    foreach (KeyValuePair<string, List<Xml.CustomerType>> pairIdCustomer in customerList)
                    {
                        // gather all fireplaces from customer entries
                        List<Xml.FireplaceType> fireplaces = new List<Xml.FireplaceType>();
                        foreach (Xml.CustomerType cust in pairIdCustomer.Value)
                        {
                            fireplaces.AddRange(cust.Fireplace);
                        }

                        // Fireplaces are merged before numbering so each merged fireplace receives
                        // at most one number.
                        fireplaces = MergeFireplaces(fireplaces);
                        AssignFireplaceIds(fireplaces);

                        // A customer whose fireplaces all merge away to nothing is left out of the
                        // result entirely.
                        if (0 < fireplaces.Count)
                        {
                            // The first customer object of the group is reused, so its other
                            // fields stay as the adapter set them.
                            pairIdCustomer.Value[0].Fireplace = fireplaces.ToArray();
                            mergedList.Add(pairIdCustomer.Value[0]);
                        }
                        // Logs the running size of the result together with the customer id just
                        // handled.
                        App.Logger.Info(string.Format(CultureInfo.CurrentCulture,
                            TBase.Localize.GetText(App.GetResourceManager(), "Logger.R.MergeFireplacesDone"), mergedList.Count, pairIdCustomer.Key));
                    }
                    App.Logger.Info(string.Format(CultureInfo.CurrentCulture, 
                        TBase.Localize.GetText(App.GetResourceManager(), "Logger.R.MergeCustomersDone"), mergedList.Count));
                    // One entry per customer id that kept at least one fireplace.
                    return mergedList;
                }

                /** Merge fireplaces back into customers */
                private List<Xml.FireplaceType> MergeFireplaces(List<Xml.FireplaceType> fireplaces)
                {
                    // Fireplaces are grouped by address name, and the first fireplace in each
                    // group becomes the merged one.
                    Dictionary<string,List<Xml.FireplaceType>> mergedFireplaces
                            = new Dictionary<string, List<Xml.FireplaceType>>();

                    // combine into lists sorted by fireplace name
                    foreach (Xml.FireplaceType fp in fireplaces)
                    {
                        // Grouping uses the exact name string, so names differing in case or
                        // spacing stay separate.
                        if (!mergedFireplaces.ContainsKey(fp.Address.Name))
                        {
                            mergedFireplaces[fp.Address.Name] = new List<Xml.FireplaceType>();
                        }
                        mergedFireplaces[fp.Address.Name].Add(fp);
                    }

                    // merge the lists
                    List<Xml.FireplaceType> returnFP = new List<Xml.FireplaceType>();
                    foreach (KeyValuePair<string, List<Xml.FireplaceType>> pair in mergedFireplaces)
                    {
                        List<object> measurements = new List<object>();
                        foreach (Xml.FireplaceType fp in pair.Value)
                        {
                            // pull all the fuel info in to the first fireplace
                            if (fp != pair.Value[0] && fp.Fuel != null)
                            {
                                // Later non-null values overwrite earlier ones, so the last
                                // fireplace in the group that has a fuel decides the merged fuel.
                                pair.Value[0].Fuel = fp.Fuel;
                            }
                            // pull all the boiler info in to the first fireplace
                            if (fp != pair.Value[0] && fp.Boiler != null)
                            {
                                // Same last-non-null-wins rule for the boiler data.
                                pair.Value[0].Boiler = fp.Boiler;
                            }
                            // pull all the tester info in to the first fireplace
                            if (fp != pair.Value[0] && fp.Tester != null)
                            {
                                // Same last-non-null-wins rule for the tester data.
                                pair.Value[0].Tester = fp.Tester;
                            }
                            // pull all the measurements into one list to be split up later
                            measurements.AddRange(fp.Items);
                        }
                        // if not oil fuel remove soot numbers
                        if (!FuelAdapter.IsOilFuel(pair.Value[0].Fuel))
                        {
                            // Decided on the merged fuel; RemoveSmokeNumbers returns null for an
                            // empty list or a null first item, which makes every merge pass below
                            // return null as well, so that fireplace is dropped.
                            measurements = RemoveSmokeNumbers(measurements);
                        }

                        // merge everything back into customer fireplaces
                        measurements = MergeMeasurements<Xml.OilGasMeasType, Xml.ItemsChoiceType>(measurements);
                        // Each pass merges one measurement class by timestamp and passes the other
                        // objects through; a null from an earlier pass stays null through all
                        // later passes.
                        measurements = MergeMeasurements<Xml.SolidMeasType, Xml.ItemsChoiceType1>(measurements);
                        measurements = MergeMeasurements<Xml.FourPaMeasType, Xml.ItemsChoiceType2>(measurements);
                        measurements = MergeMeasurements<Xml.HeatingCheckType, Xml.ItemsChoiceType3>(measurements);
                        measurements = MergeMeasurements<Xml.VisualInspectionType, Xml.ItemsChoiceType4>(measurements);

                        // add measurements back to fireplace and save to list to return
                        if (null != measurements && 0 < measurements.Count)
                        {
                            // The merged items replace the first fireplace's own items, and a
                            // fireplace with nothing left is not returned.
                            pair.Value[0].Items = measurements.ToArray();
                            returnFP.Add(pair.Value[0]);
                        }
                        // Logs how many fireplaces have been kept so far for this name.
                        App.Logger.Info(string.Format(CultureInfo.CurrentCulture,
                            TBase.Localize.GetText(App.GetResourceManager(), "Logger.R.MergeMeasurementsDone"), returnFP.Count, pair.Key));
                    }
                    // One fireplace per distinct address name that still has measurements.
                    return returnFP;
                }

                /** Merge specific measurements into a list */
                List<object> MergeMeasurements<T,TChoice>(List<object> measurements)
                    where T : Xml.IMeasurementType<TChoice>, new()
                {
                    // no decision needed if list is empty or there is no first item
                    if (null == measurements || 0 == measurements.Count || null == measurements[0])
                    {
                        // Returns null rather than an empty list; callers treat null as nothing
                        // left to keep.
                        return null;
                    }

                    // lists to return
                    List<object> returnList = new List<object>();

                    // put everything into type lists
                    Dictionary<DateTime, List<T>> measList = new Dictionary<DateTime, List<T>>();
                    foreach (object obj in measurements)
                    {
                        // Only objects matching T are grouped; everything else goes straight to
                        // the result in its original order.
                        if (obj.GetType().IsAssignableFrom(typeof(T)))
                        {
                            T meas = (T) obj;
                            // The first item of each measurement must be its timestamp, since it
                            // is cast to DateTime and used as the grouping key; a different first
                            // item makes the cast throw.
                            if (!measList.ContainsKey((DateTime) meas.Items[0]))
                            {
                                measList[(DateTime) meas.Items[0]] = new List<T>();
                            }
                            measList[(DateTime) meas.Items[0]].Add(meas);
                        }
                        else
                        {
                            // Non-matching objects come first in the result, and merged T objects
                            // are appended after them.
                            returnList.Add(obj);
                        }
                    }

                    // merge type lists
                    MeasurementsMerger<T, TChoice> merger = new MeasurementsMerger<T, TChoice>();
                    foreach (KeyValuePair<DateTime, List<T>> pair in measList)
                    {
                        // Produces one merged object per distinct timestamp; for example three
                        // oil/gas measurements at 10:00 and one at 11:00 give two merged entries.
                        returnList.Add(merger.Adapt(pair.Value));
                        App.Logger.Info(string.Format(CultureInfo.CurrentCulture,
                            TBase.Localize.GetText(App.GetResourceManager(), "Logger.R.MergeMeasurementItems"), pair.Value.Count, typeof(T).Name, pair.Key));
                    }

                    // return merged list
                    return returnList;
                }

                /** Remove smoke numbers for gas/pellet measurements. */
                private List<object> RemoveSmokeNumbers(List<object> measurements)
                {
                    // no decision needed if list is empty or there is no first item
                    if (null == measurements || 0 == measurements.Count || null == measurements[0])
                    {
                        // Same null convention as MergeMeasurements, which then returns null for
                        // the whole fireplace.
                        return null;
                    }

                    // Soot readings, their average and the oil derivative are the values removed
                    // for non-oil fuels.
                    List<Xml.ItemsChoiceType> smokeMeas = new List<Xml.ItemsChoiceType>() { Xml.ItemsChoiceType.Soot_1, Xml.ItemsChoiceType.Soot_2, Xml.ItemsChoiceType.Soot_3, Xml.ItemsChoiceType.SootAvg, Xml.ItemsChoiceType.OilDeriv };

                    // run through all the measurement types
                    foreach (object obj in measurements)
                    {
                        // Only measurements using ItemsChoiceType element names are touched; other
                        // measurement classes pass through unchanged.
                        if (obj is Xml.IMeasurementType<Xml.ItemsChoiceType>)
                        {
                            Xml.IMeasurementType<Xml.ItemsChoiceType> meas = (Xml.IMeasurementType<Xml.ItemsChoiceType>)obj;
                            // remove soot values from list
                            int i = 0;
                            List<object> resultItems = new List<object>();
                            List<Xml.ItemsChoiceType> resultTypes = new List<Xml.ItemsChoiceType>();
                            // Items and ItemsElementName are parallel arrays and one index walks
                            // both; for names A, Soot_1, B, only items 0 and 2 are kept.
                            foreach (Xml.ItemsChoiceType type in meas.ItemsElementName)
                            {
                                if (!smokeMeas.Contains(type))
                                {
                                    resultItems.Add(meas.Items[i]);
                                    resultTypes.Add(type);
                                }
                                i++;
                            }
                            // Both arrays are rebuilt together so they stay aligned, and the
                            // objects are changed in place.
                            meas.Items = resultItems.ToArray();
                            meas.ItemsElementName = resultTypes.ToArray();
                        }
                    }
                    // The same list is returned, now holding the modified measurement objects.
                    return measurements;
                }

                /** Assign fireplace numbers */
                private void AssignFireplaceIds(List<Xml.FireplaceType> fireplaces)
                {
                    // assign the smallest free fireplace ID to the fireplaces without ID specified
                    int maxId = 0;
                    // maxId carries over between fireplaces, so numbers handed out later are
                    // always higher; fireplaces that already have a number keep it.
                    for (int i = 0; i < fireplaces.Count; i++)
                    {
                        if (string.IsNullOrEmpty(fireplaces[i].FireplaceNumber))
                        {
                            // Each unnumbered fireplace triggers GetInformation and so a
                            // RetrieveInfo call on the device, and that result decides between a
                            // four-digit number and "0".
                            if (GetInformation().Properties.HasFlag(Xml.InstrumentPropertiesType.PROP_INST_NUMBER))
                            {
                                int usedId;
                                // Skips ids already in use; with existing 0001, 0002 and 0004 the
                                // first blank fireplace gets 0003, and the next one skips 0004 and
                                // gets 0005.
                                while (fireplaces.Exists(f => int.TryParse(f.FireplaceNumber, out usedId) && usedId == maxId + 1))
                                {
                                    ++maxId;
                                }
                                // Zero-padded to four digits with the invariant culture so the
                                // text does not depend on locale settings.
                                fireplaces[i].FireplaceNumber = (++maxId).ToString("0000", CultureInfo.InvariantCulture);
                                App.Logger.Info(string.Format(CultureInfo.CurrentCulture, TBase.Localize.GetText(App.GetResourceManager(), "Logger.R.AssignFireplaceNumber"),
                                    fireplaces[i].Address.Name, fireplaces[i].FireplaceNumber));
                            }
                            else
                            {
                                // Instruments without PROP_INST_NUMBER mark every unnumbered
                                // fireplace with the same value "0".
                                fireplaces[i].FireplaceNumber = "0";
                            }
                        }
                    }
                }

                /** Write the protocols into log file for easier search afterwards.
                 *
                 *  \param availableProtocols     list of all protocols read from the device
                 */
                private void DumpProtocols(List<ProtocolInfo> availableProtocols)
                {
                    // Protocol entries in the dump start at 1 because the counter is
                    // pre-incremented.
                    int counter = 0;
                    StringWriter logString = new StringWriter(CultureInfo.CurrentCulture);
                    logString.WriteLine(string.Format(CultureInfo.CurrentCulture, TBase.Localize.GetText(App.GetResourceManager(), "Logger.R.ProtocolsAvailableOnDevice"),
                                        availableProtocols.Count));
                    foreach (ProtocolInfo protocol in availableProtocols)
                    {
                        logString.WriteLine(string.Format(CultureInfo.CurrentCulture, TBase.Localize.GetText(App.GetResourceManager(), "Logger.R.ProtocolOnDevice"),
                            ++counter, protocol.Protocol.Type, protocol.Protocol.EndTime, protocol.Protocol.Location.strFolder, protocol.Protocol.Location.strLocation));
                        // The full protocol XML goes into the debug dump, so this entry grows with
                        // the number and size of protocols.
                        logString.WriteLine(protocol.ProtocolXml);
                        logString.WriteLine();
                    }
                    // Written as one debug entry, like the location dump.
                    App.Logger.Debug(logString);
                }
                #endregion TEST INTERFACE


                #region ONLINE INTERFACE
                /** Retrieves the online values of the instrument and adapts them to the Xml counterpart. */
                public Xml.FireplaceType ReadOnlineValues()
                {
                    // Only the disposal check is done here; connection state is not checked.
                    if (disposed)
                    {
                        throw new ObjectDisposedException(GetType().Name);
                    }

                    // The device is not queried in this method; the result is whatever the
                    // subclass's online adapter builds from a null input.
                    return OnlineValuesAdapter.Adapt(null);
                }

                /** Updates the error state of the device. */
                public virtual Xml.InstrumentInfoType UpdateErrorState(Xml.InstrumentInfoType information)
                {
                    // Reads the device error list, so a disposed instrument must fail before
                    // Device is used.
                    if (disposed)
                    {
                        throw new ObjectDisposedException(GetType().Name);
                    }

                    // check internal error state and set it
                    TInstr.ErrorState[] internalErrors = Device.GetErrorState(); 
                    // No errors reported means OK; ErrorText is left as it was passed in.
                    if (null == internalErrors || internalErrors.Length == 0)
                    {
                        information.TransmissionState = Xml.TransmissionStateType.STATE_OK;
                    }
                    else
                    {
                        List<string> errorList = new List<string>();

                        for (int i=0; i<internalErrors.Length; i++)
                        {
                            // The listed codes are skipped; all other errors are collected as
                            // "number:text".
                            switch(internalErrors[i].Number) {
                                case 800: // Serial-No inconsistent not interested
                                    continue;
                                case 4524: // low battery status - is state info not error
                                    continue;
                                default:
                                    // For example errors 800 and 17 with text X produce the single
                                    // entry "17:X" because 800 is skipped.
                                    errorList.Add(internalErrors[i].Number+":"+internalErrors[i].Text);
                                    break;
                            }
                        }
                        if (errorList.Count > 0)
                        {
                            // The collected entries are joined with a comma and a space into
                            // ErrorText.
                            information.TransmissionState = Xml.TransmissionStateType.STATE_ERROR;
                            information.ErrorText = string.Join(", ", errorList.ToArray());
                        }
                        else
                        {
                            // When only skipped codes were present the state is OK, and ErrorText
                            // is again left unchanged.
                            information.TransmissionState = Xml.TransmissionStateType.STATE_OK;
                        }
                    }

                    // The caller's object is modified and returned, not copied.
                    return information;
                }

                /// <summary>
                /// Turns one read protocol into a customer; ReadMeasurements skips results that
                /// lack a first fireplace or a first item.
                /// </summary>
                protected abstract IMeasurementsAdapter MeasurementsAdapter
                {
                    get;
                }

                /// <summary>
                /// Builds the online fireplace returned by ReadOnlineValues.
                /// </summary>
                protected abstract IOnlineValuesAdapter OnlineValuesAdapter
                {
                    get;
                }

                /// <summary>
                /// Expands a customer into location entries with a validity status, used by
                /// LoadLocations both to send and to report invalid addresses.
                /// </summary>
                protected abstract ICustomerToLocationAdapter CustomerToLocationAdapter
                {
                    get;
                }

                protected abstract ILocationToCustomerAdapter LocationToCustomerAdapter
                {
                    get;
                }
                #endregion ONLINE INTERFACE

        #region HELPER TYPES

        /** Helper struct used for names table. */
        private struct NamesTableEntry
        {
            /// <summary>
            /// Together with SubType, forms the lookup pair that Name and Properties search for.
            /// </summary>
            public TInstr.DeviceType Family;
            public DeviceSubtype SubType;
            public string TypeName;
            /// <summary>
            /// Flags ORed onto the base flags in Properties; 0 adds nothing.
            /// </summary>
            public Xml.InstrumentPropertiesType Properties;

            public NamesTableEntry(TInstr.DeviceType family, DeviceSubtype subType, string typeName,
                                   Xml.InstrumentPropertiesType properties)
            {
                Family = family;
                SubType = subType;
                TypeName = typeName;
                Properties = properties;
            }
        }

        /** Helper class used to compare locations for LINQ queries */
        private class LocationEqualityComparer : IEqualityComparer<TInstr.LocationDescr>
        {
            /// <summary>
            /// Two descriptors are equal when folder and location match with ordinal string
            /// comparison; name, road and fuel are ignored.
            /// </summary>
            public bool Equals(TInstr.LocationDescr x, TInstr.LocationDescr y)
            {
                return (x.strFolder == y.strFolder) && (x.strLocation == y.strLocation);
            }

            public int GetHashCode(TInstr.LocationDescr obj)
            {
                // Starting from 17, two null strings give 34 and then 68; the arithmetic wraps in
                // the default unchecked context, and descriptors equal under Equals always hash
                // alike, which Except relies on.
                int hash = 17;
                // Adds 23 times the folder hash plus the current value, so with a null folder the
                // value doubles from 17 to 34.
                hash += 23 * (obj.strFolder == null ? 0 : obj.strFolder.GetHashCode()) + hash;
                // Same step for the location, so the order of folder and location affects the
                // final hash.
                hash += 23 * (obj.strLocation == null ? 0 : obj.strLocation.GetHashCode()) + hash;
                return hash;
            }
        }

        #endregion HELPER TYPES
    }
}
