/*
 * Adapts the 2004 variant of the 330 device to the generic Instrument base. It reports a fixed
 * description of the instrument's capacities, uploads customer locations cut to that capacity, and
 * builds the variant-specific adapters the base class asks for. The description and each adapter
 * are created on first use and then reused for the instrument's lifetime.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;


using NDesk.Options;
using log4net;

using Obbera;
using Obbera.Base;
using ElnoRex;


using VelleRex.Xml;

namespace VelleRex.Model.Obbera330_2004 {
    public class Instrument330_2004 : Instrument {

        /// <summary>
        /// Holds the result of RetrieveInfo. It is built once, so TimeValid keeps the clock
        /// comparison made at the first call.
        /// </summary>
        private InstrumentType information = null;


        private ICustomerToLocationAdapter customerToLocationAdapter = null;
        private ILocationToCustomerAdapter locationToCustomerAdapter = null;
        private IMeasurementsAdapter measurementsAdapter = null;
        private IOnlineValuesAdapter onlineValuesAdapter = null;


        public Instrument330_2004(Device device) : base(device) { }


        #region implemented abstract members of Instrument

        protected override InstrumentType RetrieveInfo() {
            if (information != null) {
                return information;
            }

            information = new InstrumentType();
                        
            information.Manufacturer = NonTranslatableResources.InstrumentManufacturer;
            information.Type = Name;
            information.SerialNumber = Device.SerialNumber;
            information.Properties = Properties;
            information.PropertiesSpecified = true;            
            // Customers and measurements share the device's location capacity. It is written with
            // the invariant culture, the same culture Int32.Parse uses to read it back in
            // SendLocationsToDevice.
            information.MaxNumCustomers = Device.MaxAllowedLocations.ToString(CultureInfo.InvariantCulture);
            information.MaxNumFireplaces = 0.ToString(CultureInfo.InvariantCulture); // feuerstätte
            information.MaxNumMeasurements = Device.MaxAllowedLocations.ToString(CultureInfo.InvariantCulture);
            information.MaxNumTesters = 0.ToString(CultureInfo.InvariantCulture); // bedienperson
            information.CustomerIdLength = 20.ToString(CultureInfo.InvariantCulture);
            information.FireplaceIdLength = 0.ToString(CultureInfo.InvariantCulture);
            information.Certifications = NonTranslatableResources.Obbera330Certifications;
            // True when the device clock differs from the PC clock by less than
            // AllowedTimeDeviance in either direction; Duration makes the difference absolute.
            information.TimeValid = DateTime.Now.Subtract(this.Device.DateTime).Duration() < AllowedTimeDeviance;
            information.TimeValidSpecified = true;

            return information;
        }

        protected override int SendLocationsToDevice(LocationDescr[] locations) {
            var previousCulture = Thread.CurrentThread.CurrentUICulture;
            var locationsCount = locations.Length;

            // An empty list returns 0 without touching the device.
            if (locationsCount == 0) {
                return 0;
            }

            var maxNumCustomers = Int32.Parse(GetInformation().MaxNumCustomers, CultureInfo.InvariantCulture);
            var loadingLocationsPercentage = 50;


            try {
                // Locations beyond the capacity are dropped, not sent later: with 120 locations
                // and a capacity of 100, the first 100 are copied and 100 is returned.
                var customersToLoad = Math.Min(locationsCount, maxNumCustomers);
                var locationsToSend = new LocationDescr[customersToLoad];
                Array.Copy(locations, 0, locationsToSend, 0, customersToLoad);

                // The device load runs under a German UI culture. The previous culture is restored
                // right after the load and again in finally, so an exception from LoadLocations
                // still restores it.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
                Device.LoadLocations(locationsToSend);
                Thread.CurrentThread.CurrentUICulture = previousCulture;
                
                // Reports a fixed 50 percent once loading has finished.
                App.UpdateProgress(loadingLocationsPercentage, Localize.GetText(App.GetResourceManager(), "Progress.LoadingLocations"));

                return customersToLoad;
            } finally {
                Thread.CurrentThread.CurrentUICulture = previousCulture;
            }
        }

        /// <summary>
        /// Each adapter getter creates its adapter on first access and returns the same instance
        /// afterwards. The measurement and online adapters receive the device; the location adapter
        /// takes none.
        /// </summary>
        protected override ICustomerToLocationAdapter CustomerToLocationAdapter {
            get {
                if (customerToLocationAdapter == null) {
                    customerToLocationAdapter = new CustomerToLocationAdapter330_2004(Device);
                }

                return customerToLocationAdapter;
            }
        }

        protected override ILocationToCustomerAdapter LocationToCustomerAdapter {
            get {
                if (locationToCustomerAdapter == null) {
                    locationToCustomerAdapter = new LocationToCustomerAdapter330_2004();
                }

                return locationToCustomerAdapter;
            }
        }

        protected override IMeasurementsAdapter MeasurementsAdapter {
            get {
                if (measurementsAdapter == null) {
                    measurementsAdapter = new MeasurementsAdapter330_2004(Device);
                }

                return measurementsAdapter;
            }
        }

        protected override IOnlineValuesAdapter OnlineValuesAdapter {
            get {
                if (onlineValuesAdapter == null) {
                    onlineValuesAdapter = new OnlineValuesAdapter330_2004(Device);
                }

                return onlineValuesAdapter;
            }
        }

        #endregion
    }
}
