/*
 * Sets up fuel lookup for the 330_2004 model: the constructor stores the device as an
 * Obbera330General and fills fuelsTable, which maps German fuel names to FuelIdType values.
 */
namespace VelleRex.Model.Obbera330_2004
{
    using System.Collections.Generic;
    using ElnoRex.Obbera330General;
    using VelleRex.Xml;

    /// <summary>
    /// Extends functionality to allow information for type of fuel from instrument displayed on PC (DataSpy UI).
    /// </summary>
    public class FuelAdapter330_2004 : FuelAdapter
    {
        public FuelAdapter330_2004(ElnoRex.Device device)
        {
            // The as cast leaves device null when the given device is not an Obbera330General.
            this.device = device as Obbera330General;

            // Keys use default string equality, so case and spelling must match exactly;
            // FUEL_OTHER and FUEL_BUTANE have no entry.
            this.fuelsTable = new Dictionary<string, FuelIdType>()
            {
                //German 
                { "Flüssiggas", FuelIdType.FUEL_PROPANE },
                { "Heizöl EL", FuelIdType.FUEL_LIGHT_OIL },
                { "Erdgas", FuelIdType.FUEL_NAT_GAS },
                { "Brikett", FuelIdType.FUEL_BRIQUETTES },
                { "Braunkohle", FuelIdType.FUEL_BROWN_COAL },
                { "Steinkohle", FuelIdType.FUEL_HARD_COAL },
                { "Kokereigas", FuelIdType.FUEL_COKE_GAS },
                { "Stadtgas", FuelIdType.FUEL_CITY_GAS },
                { "Holz", FuelIdType.FUEL_WOOD },
                { "Pellets", FuelIdType.FUEL_PELLETS },
            };
        }
    } // class FuelAdapter330_2004
} // namespace
