/*
 * Turns one customer record into a list of LocationInfo entries, one per fireplace, each either
 * marked invalid or filled with location data. Adapt drives the loop and calls
 * SetLocationModelSpecifics, which a subclass supplies and which must fill the location
 * identifier; a blank identifier marks that entry invalid. The SupportedFuelTypes table, which a
 * subclass may fill or replace, turns a fireplace's fuel id into the fuel name stored on the
 * location. ToLength and CutToLength are helpers for subclasses that need fixed-width strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Obbera.Base;
using ElnoRex;
using VelleRex.Xml;

namespace VelleRex.Model
{
    #region Class

    /// <summary>
    /// LocationInfo storage
    /// </summary>
    public abstract class CustomerToLocationAdapter : ICustomerToLocationAdapter
    {
        #region Fields
        /// <summary>
        /// Maps fuel ids to the names written into Location.Fuel. It starts empty, and while it is
        /// empty Adapt sets no fuel at all.
        /// </summary>
        IDictionary<FuelIdType, string> supportedFuelTypes;
        Device device;
        #endregion

        #region Constructors

        /// <summary>
        /// Ctor
        /// </summary>
        public CustomerToLocationAdapter(Device device)
        {
            this.device = device;
            this.supportedFuelTypes = new Dictionary<FuelIdType, string>();
        }

        #endregion

        #region Members

        protected abstract string ExtractCustomerId(string originalCustomerId);
        /// <summary>
        /// Called once per fireplace with the raw customer id and fireplace number. It must set
        /// Location.strLocation; otherwise Adapt reports InvalidLocation for that fireplace.
        /// </summary>
        protected abstract void SetLocationModelSpecifics(LocationDescr locDescr, string originalCustomerId, string originalFireplaceNb);

        /// <summary>
        /// Supported fuel types contains Id and names. Name of fuelId will be the Location.Fuel property
        /// </summary>
        protected IDictionary<FuelIdType, string> SupportedFuelTypes
        {
            get { return this.supportedFuelTypes; }
            set { this.supportedFuelTypes = value; }
        }

        #endregion

        /// <summary>
        /// Adapts the specified customer.
        /// </summary>
        /// <param name="customer">The customer.</param>
        /// <returns></returns>
        public List<LocationInfo> Adapt(CustomerType customer)
        {
            // process all fireplace-s in supplied <code>CustomerType</code> class.
            List<LocationInfo> locations = new List<LocationInfo>();
            App.Logger.Info(string.Format(CultureInfo.CurrentCulture, Localize.GetText(
                App.GetResourceManager(), "Logger.S.ProcessingCustomer"), customer.CustomerId));

            // process all fireplaces for each costumer
            foreach (var fireplace in customer.Fireplace)
            {
                App.Logger.Info(string.Format(CultureInfo.CurrentCulture, Localize.GetText(
                    App.GetResourceManager(), "Logger.S.ProcessingFireplace"), fireplace.FireplaceNumber));
                // Each fireplace gets its own LocationInfo, and every path adds it to the list, so
                // invalid entries are returned too and the list length equals the number of
                // fireplaces.
                LocationInfo info = new LocationInfo(new LocationDescr());

                // check if customerId is not empty
                if (string.IsNullOrWhiteSpace(customer.CustomerId))
                {
                    // A blank customer id fails every fireplace the same way. The subclass hook is
                    // skipped, so subclass code never receives an empty id.
                    info.Status = LocationValidityStatus.InvalidCustomer;
                    info.Details = string.Format(CultureInfo.CurrentCulture, Localize.GetText(
                        App.GetResourceManager(), "Location.EmptyCustomerId"), fireplace.FireplaceNumber);
                    locations.Add(info);
                    continue;
                }
                else
                {
                    this.SetLocationModelSpecifics(info.Location, customer.CustomerId, fireplace.FireplaceNumber);
                }

                // check if locationId is not empty
                if (string.IsNullOrWhiteSpace(info.Location.strLocation))
                {
                    info.Status = LocationValidityStatus.InvalidLocation;
                    info.Details = string.Format(CultureInfo.CurrentCulture, Localize.GetText(
                        App.GetResourceManager(), "Location.EmptyLocationId"), customer.CustomerId);
                    locations.Add(info);
                    continue;
                }

                // Set CanID to any value - we need it to trick Obbera driver into skipping CanID selection
                info.Location.CanID = 1;

                // Address
                var address = customer.Address;
                // The customer's single address is copied onto every fireplace's location. With no
                // address, those fields keep their defaults.
                if (address != null)
                {
                    info.Location.strName = address.Name;
                    info.Location.strCity = address.City;
                    info.Location.strRoad = address.Street;
                    info.Location.strZIP = address.Postcode;
                }

                // all good
                if (fireplace.Fuel != null && this.supportedFuelTypes.Count > 0)
                {
                    // A fireplace with no fuel, or an empty table, leaves Fuel untouched. A fuel
                    // id missing from a non-empty table gives an empty string instead.
                    if (this.supportedFuelTypes.ContainsKey(fireplace.Fuel.FuelId))
                        info.Location.Fuel = this.supportedFuelTypes[fireplace.Fuel.FuelId];
                    else
                        info.Location.Fuel = string.Empty;
                }
                locations.Add(info);
            }
            return locations;
        }

        /// <summary>
        /// Truncates, then pads to exactly desiredLength: ("ABCDEF", 4) gives "ABCD", ("AB", 4,
        /// true) gives "AB  " and ("AB", 4, false) gives "  AB".
        /// </summary>
        protected string ToLength(string input, int desiredLength, bool padRight)
        {
            if (padRight)
                return CutToLength(input, desiredLength).PadRight(desiredLength, ' ');
            return CutToLength(input, desiredLength).PadLeft(desiredLength, ' ');
        }
        protected string CutToLength(string input, int desiredLength)
        {
            // Math.Min keeps Substring in range when the input is already shorter; a null input
            // throws.
            return input.Substring(0, Math.Min(input.Length, desiredLength));
        }
    }

    #endregion
}
