/*
 * Sets up the measurement import for the 2010 variant with the 2010 customer and fuel adapters and
 * the shared adapters for everything else. It also adjusts smoke-number measurements:
 * TransformMeasurement rewrites the oil-derivative entry in place and returns the same object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Obbera.Base;
using ElnoRex;

using VelleRex.Xml;

namespace VelleRex.Model.Obbera330_2010 {
    public class MeasurementsAdapter330_2010 : MeasurementsAdapter {
        public MeasurementsAdapter330_2010(Device device) : base(device) {
            customerAdapter = new LocationToCustomerAdapter330_2010();
            fuelAdapter = new FuelAdapter330_2010(device);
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

        /// <summary>
        /// Only smoke-number protocols are changed. Every other measurement, and any smoke-number
        /// measurement without an OilDeriv entry, comes back untouched.
        /// </summary>
        protected override object TransformMeasurement(object measurement, Int32 protocolType) {
            if ((int)MeasurementType.SmokeNumbers == protocolType) {
                var oilGasMeasurement = (OilGasMeasType)measurement;

                // Items and ItemsElementName are parallel arrays, so the index of the first
                // OilDeriv name locates its value in Items; -1 means there is none.
                var oilDerivateIndex = -1;
                for (var i = 0; i < oilGasMeasurement.ItemsElementName.Length; ++i) {
                    if (ItemsChoiceType.OilDeriv == oilGasMeasurement.ItemsElementName[i]) {
                        oilDerivateIndex = i;
                        break;
                    }
                }
                if (-1 != oilDerivateIndex) {
                    var oilDerivate = (MeasValueType)oilGasMeasurement.Items[oilDerivateIndex];
                    App.Logger.Info("OilDerivate: " + oilDerivate.Value + " Error: " + oilDerivate.Error);

                    // An invalid reading is removed from both arrays together, keeping the others
                    // in order, so every name still lines up with its value.
                    if (oilDerivate.Error == ErrorType.ERR_NOT_VALID) {
                        var elementNames = new List<ItemsChoiceType>();
                        var items = new List<Object>();

                        for (var i = 0; i < oilGasMeasurement.Items.Length; ++i) {
                            if (i != oilDerivateIndex) {
                                elementNames.Add(oilGasMeasurement.ItemsElementName[i]);
                                items.Add(oilGasMeasurement.Items[i]);
                            }
                        }

                        oilGasMeasurement.ItemsElementName = elementNames.ToArray();
                        oilGasMeasurement.Items = items.ToArray();

                    } else {
                        // A valid reading is replaced by a Boolean: exactly 1.0 becomes true, and
                        // any other value, such as 0.0 or 0.5, becomes false.
                        oilGasMeasurement.Items[oilDerivateIndex] = 1.0f == oilDerivate.Value;
                    }
                }
            }

            return measurement;
        }
    }
}
