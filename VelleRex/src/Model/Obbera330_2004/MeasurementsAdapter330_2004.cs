/*
 * Wires the 2004 variant into the generic measurement import by filling the inherited adapter
 * fields in its constructor. Customer mapping comes from the 2004 location adapter and fuel
 * mapping from the 2004 fuel adapter. Every other adapter, including the smoke-number merger, is a
 * shared implementation.
 */
using Obbera.Base;
using ElnoRex;

using VelleRex.Xml;

namespace VelleRex.Model.Obbera330_2004
{
    public class MeasurementsAdapter330_2004 : MeasurementsAdapter
    {
        public MeasurementsAdapter330_2004(Device device) : base(device) {
            customerAdapter = new LocationToCustomerAdapter330_2004();
            fuelAdapter = new FuelAdapter330_2004(device);
            boilerAdapter = new BoilerAdapter();
            testerAdapter = new TesterAdapter();
            protocolAdapter = new ProtocolAdapter(device);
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
