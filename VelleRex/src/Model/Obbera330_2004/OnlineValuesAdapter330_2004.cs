/*
 * Sets up online values for the 2004 variant with the same customer, fuel and measurement adapters
 * as the measurement import. No protocol adapter and no boiler or tester adapter is assigned. The
 * base receives the current culture, whereas the 2010 variant passes the invariant culture.
 */
using Obbera.Base;
using ElnoRex;

using VelleRex;
using VelleRex.Xml;
using System.Globalization;

namespace VelleRex.Model.Obbera330_2004
{
    public class OnlineValuesAdapter330_2004 : OnlineValuesAdapter
    {
        public OnlineValuesAdapter330_2004(Device device) : base(device, CultureInfo.CurrentCulture) {
            customerAdapter = new LocationToCustomerAdapter330_2004();
            fuelAdapter = new FuelAdapter330_2004(device);
            protocolAdapter = null;
            oilGasMeasurementAdapter = new OilGasMeasurementAdapter();
            solidMeasurementAdapter = new SolidMeasurementAdapter();
            dustParticleMeasurementAdapter = new DustParticleMeasurementAdapter();
            fourPaMeasurementAdapter = new FourPaMeasurementAdapter();
            heatingCheckMeasurementAdapter = new HeatingCheckAdapter();
            smokeNumbersAdapter = new SmokeNumbersAdapter();
            smokeNumbersMerger = new MeasurementsMerger<OilGasMeasType, ItemsChoiceType>();
        }
    }
}
