/*
 * Turns a fuel name into a FuelType carrying a fuel id and, for known fuels, its aggregate state.
 * Adapt looks the name up in fuelsTable, which this class only reads, and the id found then
 * selects the aggregate from the static fuelTypesTable. IsOilFuel classifies a result as
 * oil-based. GetFuel searches the device's fuel list by name.
 */
using System;
using System.Collections.Generic;
using ElnoRex;
using VelleRex.Xml;
using ElnoRex.Obbera330General;

namespace VelleRex.Model
{
    #region Class

    /// <summary>
    /// Fuel adapter
    /// </summary>
    public abstract class FuelAdapter : IAdapter<string, FuelType>
    {
        #region Fields

        protected Obbera330General device;
        // fuel types table
        static IDictionary<FuelIdType, AggregateType> fuelTypesTable = new Dictionary<FuelIdType, AggregateType>()
        {
            { FuelIdType.FUEL_LIGHT_OIL,    AggregateType.AGGR_LIQUID },
            { FuelIdType.FUEL_NAT_GAS,      AggregateType.AGGR_GAS },
            { FuelIdType.FUEL_CITY_GAS,     AggregateType.AGGR_GAS },
            { FuelIdType.FUEL_COKE_GAS,     AggregateType.AGGR_GAS },
            { FuelIdType.FUEL_PROPANE,      AggregateType.AGGR_GAS },
            { FuelIdType.FUEL_BUTANE,       AggregateType.AGGR_GAS },
            { FuelIdType.FUEL_HEAVY_OIL,    AggregateType.AGGR_LIQUID },
            { FuelIdType.FUEL_BROWN_COAL,   AggregateType.AGGR_SOLID_FOSSILE },
            { FuelIdType.FUEL_HARD_COAL,    AggregateType.AGGR_SOLID_FOSSILE },
            { FuelIdType.FUEL_PELLETS,      AggregateType.AGGR_SOLID_BIO },
            { FuelIdType.FUEL_RAPE_OIL,     AggregateType.AGGR_LIQUID },
            { FuelIdType.FUEL_LEAN_COAL,    AggregateType.AGGR_SOLID_FOSSILE },
            { FuelIdType.FUEL_WOOD,         AggregateType.AGGR_SOLID_BIO },
            { FuelIdType.FUEL_BRIQUETTES,   AggregateType.AGGR_SOLID_FOSSILE },
        };

        /// <summary>
        /// Maps fuel names to ids for Adapt. Names are matched as dictionary keys, so spelling and
        /// case must agree unless the dictionary was built with another comparer.
        /// </summary>
        protected IDictionary<string, FuelIdType> fuelsTable;

        #endregion

        #region Members

        public FuelType Adapt(string fuelName)
        {
            // A null or empty name gives null, not a FUEL_OTHER entry.
            if (string.IsNullOrEmpty(fuelName))
                return null;

            FuelType result = new FuelType();
            // An unknown name becomes FUEL_OTHER but keeps its name.
            result.FuelId = fuelsTable.ContainsKey(fuelName) ? fuelsTable[fuelName] : FuelIdType.FUEL_OTHER;
            result.Name = fuelName;
            if (FuelIdType.FUEL_OTHER != result.FuelId)
            {
                // Any id that fuelsTable can yield, other than FUEL_OTHER, must be present in
                // fuelTypesTable, or this indexer throws KeyNotFoundException.
                result.Aggregate = fuelTypesTable[result.FuelId];
                result.AggregateSpecified = true;
            }

            return result;
        }

        /// <summary>
        /// Only light, heavy and rape oil count as oil; null returns false.
        /// </summary>
        public static bool IsOilFuel(FuelType fuel)
        {
            if (null == fuel) return false;
            if (FuelIdType.FUEL_LIGHT_OIL == fuel.FuelId) return true;
            if (FuelIdType.FUEL_HEAVY_OIL == fuel.FuelId) return true;
            if (FuelIdType.FUEL_RAPE_OIL == fuel.FuelId) return true;
            return false;
        }

        #endregion

        #region Auxiliary

        /// <summary>
        /// Checks the if Obbera supports the given fuel
        /// </summary>
        /// <param name="fuelName">Name of fuel</param>
        /// <returns>FuelData struct if supported, default value if not supported</returns>
        private FuelData GetFuel(string fuelName)
        {
            // Any exception while reading the device's list is swallowed, so a failure looks the
            // same as a missing fuel: both return the default FuelData.
            try
            {
                FuelData[] fuels = this.device.FuelList;
                if (null != fuels)
                {
                    foreach (var fuel in fuels)
                    {
                        if (fuel.Name == fuelName)
                            return fuel;
                    }
                }
            }
            catch (Exception)
            {
            }
            return default(FuelData);
        }

        #endregion
    }
    #endregion
}
