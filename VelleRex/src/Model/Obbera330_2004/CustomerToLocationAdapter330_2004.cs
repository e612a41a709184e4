namespace VelleRex.Model.Obbera330_2004
{
    using System.Globalization;
    using VelleRex.Xml;

    /// <summary>
    /// Extends functionality to allow information from PC (set in the DataSpy UI) to get the instrument.
    /// </summary>
    public class CustomerToLocationAdapter330_2004 : CustomerToLocationAdapter
    {
        public CustomerToLocationAdapter330_2004(ElnoRex.Device device)
            : base(device)
        {
            // Fill the list of supported FuelTypes with their corresponding names
            this.SupportedFuelTypes.Add(FuelIdType.FUEL_LIGHT_OIL, "Light oil");
            this.SupportedFuelTypes.Add(FuelIdType.FUEL_NAT_GAS, "Natural gas");
            this.SupportedFuelTypes.Add(FuelIdType.FUEL_BUTANE, "LPG");
            this.SupportedFuelTypes.Add(FuelIdType.FUEL_PROPANE, "LPG");
            this.SupportedFuelTypes.Add(FuelIdType.FUEL_BRIQUETTES, "Briquette");
            this.SupportedFuelTypes.Add(FuelIdType.FUEL_BROWN_COAL, "Bituminous");
            this.SupportedFuelTypes.Add(FuelIdType.FUEL_HARD_COAL, "Black coal");
            this.SupportedFuelTypes.Add(FuelIdType.FUEL_COKE_GAS, "Coke oven gas");
            this.SupportedFuelTypes.Add(FuelIdType.FUEL_CITY_GAS, "Town gas");
            this.SupportedFuelTypes.Add(FuelIdType.FUEL_WOOD, "Wood");
            this.SupportedFuelTypes.Add(FuelIdType.FUEL_PELLETS, "Pellets");
            this.SupportedFuelTypes.Add(FuelIdType.FUEL_OTHER, string.Empty);
        }

        /// <summary>
        /// Sets instrument specific properties.
        /// </summary>
        /// <param name="locDescr">The Loaction-Descriptor to extend</param>
        /// <param name="originalCustomerId">The Customer-Id, passed to this method</param>
        /// <param name="originalFireplaceNb">The Fireplace-Number, passed to this method</param>
        protected override void SetLocationModelSpecifics(ElnoRex.LocationDescr locDescr, string originalCustomerId, string originalFireplaceNb)
        {
            const bool CutFromRightSide = true;
            const bool CutFromLeftSide = !CutFromRightSide;

            // In this model, the folder name is not used
            locDescr.strFolder = string.Empty;

            // The location-name contains the concatenation of:
            // 1. Customer-Id:    The first 16 chars from right of the original customer-id
            // 2. Fireplace-Nb:   The first  4 chars from left  of the original fireplace-number
            locDescr.strLocation = (
                ToLength(originalCustomerId, 16, CutFromRightSide) +
                ToLength(originalFireplaceNb, 4, CutFromLeftSide)).ToUpper(CultureInfo.CurrentCulture);
        }

        protected override string ExtractCustomerId(string originalCustomerId)
        {
            return this.CutToLength(originalCustomerId, 16);
        }
    } // class CustomerToLocationAdapter330_2004
} // namespace
