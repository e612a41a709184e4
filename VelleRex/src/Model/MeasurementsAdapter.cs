/*
 * Base for adapters that turn a stored protocol into a CustomerType. Adapt resolves the customer
 * from the protocol's location, parses the protocol XML through protocolAdapter, then fills the
 * first fireplace with fuel, boiler, tester and one measurement object. The adapter fields are not
 * assigned here, so a subclass must set them before Adapt runs. AdaptMeasurement picks the
 * measurement adapter by protocol type, and TransformMeasurement is a hook applied only on the oil
 * and gas branch.
 */
using System;
using System.Globalization;
using System.Collections.Generic;
using Obbera.Base;
using VelleRex.Xml;

namespace VelleRex.Model
{
    public abstract class MeasurementsAdapter : IMeasurementsAdapter, IAdapter<ProtocolInfo, CustomerType>
    {
        protected ElnoRex.Obbera330General.Obbera330General device;

        protected ILocationToCustomerAdapter customerAdapter;
        protected FuelAdapter fuelAdapter;
        protected BoilerAdapter boilerAdapter;
        protected TesterAdapter testerAdapter;
        protected ProtocolAdapter protocolAdapter;

        protected OilGasMeasurementAdapter oilGasMeasurementAdapter;
        protected SolidMeasurementAdapter solidMeasurementAdapter;
        protected DustParticleMeasurementAdapter dustParticleMeasurementAdapter;
        protected FourPaMeasurementAdapter fourPaMeasurementAdapter;
        protected HeatingCheckAdapter heatingCheckMeasurementAdapter;
        protected SmokeNumbersAdapter smokeNumbersAdapter;
        protected MeasurementsMerger<VelleRex.Xml.OilGasMeasType, VelleRex.Xml.ItemsChoiceType> smokeNumbersMerger;

        public MeasurementsAdapter(ElnoRex.Device device)
        {
            // The as cast leaves device null, without an exception, when the given device is of
            // another type.
            this.device = device as ElnoRex.Obbera330General.Obbera330General;
        }
        
        public CustomerType Adapt(ProtocolInfo protocol)
        {
            CustomerType customerData = customerAdapter.Adapt(protocol.Protocol.Location);
            App.Logger.Info(string.Format(
                CultureInfo.CurrentCulture,
                Localize.GetText(App.GetResourceManager(), "Logger.R.AdaptedCustomer"),
                protocol.Protocol.Location.strDeleteName
            ));
            // Only the first fireplace the customer adapter returns is filled, so at least one
            // must exist.
            FireplaceType fireplaceData = customerData.Fireplace[0];
            // Leaves a single null slot, which stays when no measurement object is produced below.
            fireplaceData.Items = new object[1];
            
            // Get protocol
            ProtocolData protocolData = this.protocolAdapter.Adapt(protocol);
            
            string fuelName = protocolData.Fuel;
            // The protocol header's fuel wins; the location's fuel is only a fallback.
            if (null == fuelName)
            {
                fuelName = protocol.Protocol.Location.Fuel;
            }
            fireplaceData.Fuel = this.fuelAdapter.Adapt(fuelName);
            // Test gas gets no CO2max or O2Ref. NaN means the header lacked the value or could not
            // parse it, so the Specified flag stays false and the XmlSerializer omits the element.
            if (null != fireplaceData.Fuel && fuelName.ToUpperInvariant() != "TESTGAS" && fuelName.ToUpperInvariant() != "PRÜFGAS")
            {
                if (false == float.IsNaN(protocolData.CO2Max))
                {
                    fireplaceData.Fuel.CO2Max = protocolData.CO2Max;
                    fireplaceData.Fuel.CO2MaxSpecified = true;
                }
                if (false == float.IsNaN(protocolData.O2Ref))
                {
                    fireplaceData.Fuel.O2Ref = protocolData.O2Ref;
                    fireplaceData.Fuel.O2RefSpecified = true;
                }
                App.Logger.Info(string.Format(
                    CultureInfo.CurrentCulture,
                    Localize.GetText(App.GetResourceManager(), "Logger.R.AdaptedFuel"),
                    fuelName, fireplaceData.Fuel.FuelId
                ));
			}
			
            BoilerType boilerData = this.boilerAdapter.Adapt(protocolData);
			if (null != boilerData) {
				fireplaceData.Boiler = boilerData;
                App.Logger.Info(Localize.GetText(App.GetResourceManager(), "Logger.R.CreatedBoiler"));
			}

            TesterType testerData = this.testerAdapter.Adapt(protocolData);
            if (null != testerData)
            {
                fireplaceData.Tester = testerData;
                App.Logger.Info(Localize.GetText(App.GetResourceManager(), "Logger.R.CreatedTester"));
            }

			// The protocol's Type number is used as the MeasurementType that selects the adapter.
			Object singleResultData = this.AdaptMeasurement(protocolData, fireplaceData.Fuel, protocol.Protocol.Type);
            if (null != singleResultData)
			{
				fireplaceData.Items = new Object[1];
				fireplaceData.Items[0] = singleResultData;
                App.Logger.Info(string.Format(
                    CultureInfo.CurrentCulture,
                    Localize.GetText(App.GetResourceManager(), "Logger.R.AdaptedProtocol"),
                    protocol.Protocol.Type, protocol.Protocol.EndTime, fireplaceData.Items[0].GetType().Name
                ));
			}
			
			return customerData;
		}
		
		protected Object AdaptMeasurement(ProtocolData protocolData, FuelType fuel, Int32 measurementType)
		{
            // Without measurements no item is built, so Items keeps its null slot.
            if (protocolData.Measurements.Count == 0)
            {
                return null;
            }
			Object result = null;
			switch((MeasurementType)measurementType)
			{
                case MeasurementType.SmokeNumbers:
                case MeasurementType.Draught:
                case MeasurementType.RingGap:
                case MeasurementType.FlueGas:
                case MeasurementType.BImSchV:
					result = this.oilGasMeasurementAdapter.Adapt(protocolData);
                    // The hook runs before smoke numbers are merged, so a subclass sees only the
                    // flue gas values.
                    result = this.TransformMeasurement(result, measurementType);
                    VelleRex.Xml.OilGasMeasType oilSmokeNumbers = this.smokeNumbersAdapter.Adapt(protocolData);
                    if (null != oilSmokeNumbers) {
                        // The merger gets the main result first and the smoke numbers second. The
                        // cast assumes the oil and gas adapter returns an OilGasMeasType.
                        result = this.smokeNumbersMerger.Adapt(new List<VelleRex.Xml.OilGasMeasType>(){(VelleRex.Xml.OilGasMeasType)result, oilSmokeNumbers});
                    }
					break;
				case MeasurementType.SolidFuel:
                case MeasurementType.SolidFuelMs:
					result = this.solidMeasurementAdapter.Adapt(protocolData);
					break;
                case MeasurementType.DustParticles:
                case MeasurementType.DustParticlesTest:
                case MeasurementType.DustParticlesAcceptance:
					result = this.dustParticleMeasurementAdapter.Adapt(protocolData);
					break;
				case MeasurementType.FourPaMeasurement:
					result = this.fourPaMeasurementAdapter.Adapt(protocolData);
					break;
                case MeasurementType.HeatingCheckExhaustLoss:
                case MeasurementType.HeatingCheckSurfaceLoss:
                case MeasurementType.HeatingCheckVentilationLoss:
				case MeasurementType.HeatingCheckVentilationLossAirRatio:
					result = this.heatingCheckMeasurementAdapter.Adapt(protocolData);
					break;
				case MeasurementType.ItalianMedian:
					// ItalianMedian yields no item, so Items keeps its null slot.
					result = null;
					break;
				default:
					// Types not listed fall back to the oil and gas adapter, without the transform
					// hook or the smoke number merge.
					result = this.oilGasMeasurementAdapter.Adapt(protocolData);
					break;
			}
			
			return result;
		}
		
        /// <summary>
        /// Returns the measurement unchanged; OnlineValuesAdapter overrides it.
        /// </summary>
        protected virtual Object TransformMeasurement(Object measurement, Int32 protocolType)
        {
            return measurement;
        }
    }
}
