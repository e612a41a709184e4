/*
 * Gives the 2010 variant's fuel adapter its device and a lookup from fuel names to FuelIdType. The
 * device is cast with as, so a device that is not an Obbera330General leaves the field null. The
 * table holds each of the ten fuel ids twice, under a German name and an English name, so names in
 * either language resolve. Keys match only exactly under the default case-sensitive comparer, and
 * a repeated key would throw when the dictionary is built.
 */
using System;
using System.Collections.Generic;

using ElnoRex;
using ElnoRex.Obbera330General;

using VelleRex.Xml;

namespace VelleRex.Model.Obbera330_2010
{
    public class FuelAdapter330_2010 : FuelAdapter
    {
        public FuelAdapter330_2010(Device device)
        {
            this.device = device as Obbera330General;

            fuelsTable = new Dictionary<String, FuelIdType>() {
                {"Flüssiggas",  FuelIdType.FUEL_PROPANE },
                {"Heizöl EL",   FuelIdType.FUEL_LIGHT_OIL },
                {"Erdgas",      FuelIdType.FUEL_NAT_GAS },
                {"Brikett",     FuelIdType.FUEL_BRIQUETTES },
                {"Braunkohle",  FuelIdType.FUEL_BROWN_COAL },
                {"Steinkohle",  FuelIdType.FUEL_HARD_COAL },
                {"Kokereigas",  FuelIdType.FUEL_COKE_GAS },
                {"Stadtgas",    FuelIdType.FUEL_CITY_GAS },
                {"Holz 15%w",   FuelIdType.FUEL_WOOD },
                {"Holzpellets", FuelIdType.FUEL_PELLETS },

                {"LPG",         FuelIdType.FUEL_PROPANE },
                {"Light Oil",   FuelIdType.FUEL_LIGHT_OIL },
                {"Natural gas", FuelIdType.FUEL_NAT_GAS },
                {"Briquette",   FuelIdType.FUEL_BRIQUETTES },
                {"Bituminous",  FuelIdType.FUEL_BROWN_COAL },
                {"Black coal",  FuelIdType.FUEL_HARD_COAL },
                {"Coke oven gas", FuelIdType.FUEL_COKE_GAS },
                {"Town Gas",    FuelIdType.FUEL_CITY_GAS },
                {"Wood 15%w",   FuelIdType.FUEL_WOOD },
                {"Wood Pellets",FuelIdType.FUEL_PELLETS }
            };
        }
    }
}
