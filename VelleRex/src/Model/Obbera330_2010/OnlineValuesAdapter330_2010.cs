/*
 * Sets up online values for the 2010 variant with the 2010 customer and fuel adapters and the
 * shared measurement adapters. No protocol, boiler or tester adapter is assigned. The base
 * receives the invariant culture, unlike the 2004 variant, which passes the current culture.
 */
using Obbera.Base;
using ElnoRex;

using VelleRex;
using VelleRex.Xml;
using System.Globalization;

namespace VelleRex.Model.Obbera330_2010
{
    public class OnlineValuesAdapter330_2010 : OnlineValuesAdapter
    {
        public OnlineValuesAdapter330_2010(Device device) : base(device, CultureInfo.InvariantCulture) {
            customerAdapter = new LocationToCustomerAdapter330_2010();
            fuelAdapter = new FuelAdapter330_2010(device);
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
