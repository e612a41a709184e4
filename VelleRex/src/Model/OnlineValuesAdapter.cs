/*
 * Builds a FireplaceType from the device's current state instead of a stored protocol. The fuel
 * comes from the device's active fuel data. The live readings go through ActualMeasurementAdapter
 * and then through the inherited AdaptMeasurement as a flue gas measurement. On that path the
 * TransformMeasurement override turns the oil derivative value into a boolean.
 */
using System;
using System.Globalization;
using Obbera.Base;
using VelleRex.Xml;
using ElnoRex.Obbera330General;
using ElnoRex;

namespace VelleRex.Model
{
    public abstract class OnlineValuesAdapter : MeasurementsAdapter, IOnlineValuesAdapter, IAdapter<object, VelleRex.Xml.FireplaceType>
    {
        protected ActualMeasurementAdapter measurementAdapter;

        public OnlineValuesAdapter(Device device, CultureInfo culture) : base(device)
        {
            // The culture reaches only the measurement adapter, where it governs parsing of the
            // reading strings.
            this.measurementAdapter = new ActualMeasurementAdapter(device, culture);
        }

        public FireplaceType Adapt(Object dontCare)
        {
            FireplaceType fireplaceData = new FireplaceType();
            fireplaceData.FireplaceNumber = "0";
            FuelData fuelData = this.device.GetActualFuelData();
            // Without a fuel name no fuel is set, and AdaptMeasurement still runs with a null
            // fuel.
            if (null != fuelData.Name && fuelData.Name.Length > 0)
            {
                fireplaceData.Fuel = this.fuelAdapter.Adapt(fuelData.Name);
                if (null != fireplaceData.Fuel && fuelData.Name.ToUpperInvariant() != "TESTGAS" && fuelData.Name.ToUpperInvariant() != "PRÜFGAS")
                {
                    // Unlike the stored-protocol path, CO2max and O2Ref are always marked
                    // specified, with no NaN check.
                    fireplaceData.Fuel.CO2Max = fuelData.fCO2max;
                    fireplaceData.Fuel.CO2MaxSpecified = true;
                    fireplaceData.Fuel.O2Ref = fuelData.fO2Bezug;
                    fireplaceData.Fuel.O2RefSpecified = true;
                    App.Logger.Info(string.Format(
                        CultureInfo.CurrentCulture,
                        Localize.GetText(App.GetResourceManager(), "Logger.O.AdaptedFuel"),
                        fuelData.Name, fireplaceData.Fuel.FuelId
                    ));
                }
            }

            MeasurementType measurementType = MeasurementType.FlueGas;
            // Must be set before Adapt below, so the reading names are looked up in
            // ItemsChoiceType.
            measurementAdapter.MeasurementType = measurementType;

            ActualMeasurementValue[] measurements = this.device.GetActualMeasurement();
            App.Logger.Info("=== Current values read from analyzer ===");
            for (int i = 0; i < measurements.Length; i++) {
                App.Logger.Info(measurements[i].Name + " " + measurements[i].NameZIV + " " + measurements[i].ValueAsString + " " + measurements[i].Unit + " " + measurements[i].Error);
            }
            ProtocolData protocolData = measurementAdapter.Adapt(measurements);
            App.Logger.Info(Localize.GetText(App.GetResourceManager(), "Logger.O.LoadedProtocol"));

            // FlueGas takes the oil and gas branch, which calls the TransformMeasurement override
            // below.
            object singleResultData = AdaptMeasurement(protocolData, fireplaceData.Fuel, (int)measurementType);
            if (null != singleResultData)
            {
                fireplaceData.Items = new Object[1];
                fireplaceData.Items[0] = singleResultData;
                App.Logger.Info(string.Format(
                    CultureInfo.CurrentCulture,
                    Localize.GetText(App.GetResourceManager(), "Logger.O.AdaptedProtocol"),
                    measurementType, singleResultData.GetType().Name
                ));
            }
            return fireplaceData;
        }
        
        protected override object TransformMeasurement(object measurement, int protocolType)
        {
            OilGasMeasType oilGasMeasurement = (OilGasMeasType)measurement;
            Int32 oilDerivatIndex = -1;
            // Items and ItemsElementName are parallel arrays; only the first OilDeriv entry is
            // searched for.
            for(Int32 channelIndex = 0; channelIndex < oilGasMeasurement.ItemsElementName.Length; ++channelIndex)
            {
                if (ItemsChoiceType.OilDeriv == oilGasMeasurement.ItemsElementName[channelIndex])
                {
                    oilDerivatIndex = channelIndex;
                    break;
                }
            }
            if (-1 != oilDerivatIndex)
            {
                // The cast assumes that entry holds a MeasValueType.
                MeasValueType measuredOilDerivat = (MeasValueType)oilGasMeasurement.Items[oilDerivatIndex];
                // The number is replaced by a boolean that is true only for exactly 0.0; for
                // example, 0.0 gives true and 1.0 gives false.
                oilGasMeasurement.Items[oilDerivatIndex] = (0.0f == measuredOilDerivat.Value);
            }

            return measurement;
        }
    }
}
