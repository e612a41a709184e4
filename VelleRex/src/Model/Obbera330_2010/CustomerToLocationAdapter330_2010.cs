using Obbera.Base;
using ElnoRex;
using VelleRex.Xml;

namespace VelleRex.Model.Obbera330_2010
{
  /// <summary>
  /// Adapter: PC -> instrument for Obbera 330 and predecessors.
  /// </summary>
  public class CustomerToLocationAdapter330_2010 : CustomerToLocationAdapter
  {
    /// <summary>Create and initialize instance.</summary>
    /// <param name="device">Device instance.</param>
    public CustomerToLocationAdapter330_2010(Device device)
      : base(device)
    {
      this.SupportedFuelTypes.Add(FuelIdType.FUEL_NAT_GAS, "Erdgas");
      this.SupportedFuelTypes.Add(FuelIdType.FUEL_LIGHT_OIL, "Heizöl EL");
      this.SupportedFuelTypes.Add(FuelIdType.FUEL_BRIQUETTES, "Brikett");
      this.SupportedFuelTypes.Add(FuelIdType.FUEL_BROWN_COAL, "Braunkohle");
      this.SupportedFuelTypes.Add(FuelIdType.FUEL_PROPANE, "Flüssiggas");
      this.SupportedFuelTypes.Add(FuelIdType.FUEL_BUTANE, "Flüssiggas");
      this.SupportedFuelTypes.Add(FuelIdType.FUEL_COKE_GAS, "Kokereigas");
      this.SupportedFuelTypes.Add(FuelIdType.FUEL_CITY_GAS, "Stadtgas");
      this.SupportedFuelTypes.Add(FuelIdType.FUEL_WOOD, "Holz 15%w");
      this.SupportedFuelTypes.Add(FuelIdType.FUEL_PELLETS, "Holzpellets");
      this.SupportedFuelTypes.Add(FuelIdType.FUEL_HARD_COAL, "Steinkohle");
      this.SupportedFuelTypes.Add(FuelIdType.FUEL_OTHER, "");
    }

    /// <summary>
    /// Write location-specific values to locations model.
    /// </summary>
    /// <param name="locDescr">Resulting object. Location-specific data must be added to this object.</param>
    /// <param name="originalCustomerId">
    /// Original customer id as sent from PC. May be expanded if device requires so.
    /// Defaults to "dummy" (see base class).
    /// </param>
    /// <param name="originalFireplaceNb">
    /// Original fireplace id as sent from PC. May be expanded if device requires so.
    /// Defaults to location name (see base class).
    /// </param>
    protected override void SetLocationModelSpecifics(LocationDescr locDescr, string originalCustomerId, string originalFireplaceNb)
    {
      locDescr.strFolder = this.CutToLength(originalCustomerId, 20).ToUpperInvariant(); // adress
      locDescr.strLocation = this.CutToLength(originalFireplaceNb, 20); // is mapped to cust/fp
    }

    /// <summary>
    /// Determine customer id in original format from generic customer model.
    /// </summary>
    /// <param name="originalCustomerId">
    /// Original customer id as sent from PC. May be expanded if device requires so.
    /// Defaults to "dummy" (see base class).
    /// </param>
    /// <returns>
    /// Customer id in appropriate format for the device.
    /// </returns>
    protected override string ExtractCustomerId(string originalCustomerId)
    {
      return this.CutToLength(originalCustomerId, 20);
    }
  }
}
