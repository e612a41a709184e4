namespace VelleRex.Xml
{
    using System;
    using System.Xml.Serialization;
    using System.Diagnostics;
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public class HeatingCheckType:IMeasurementType<ItemsChoiceType3> {
        private object[] itemsField;
        private ItemsChoiceType3[] itemsElementNameField;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Areas", typeof(string), DataType="nonNegativeInteger")]
        [System.Xml.Serialization.XmlElementAttribute("BoilerDim", typeof(DimensioningType))]
        [System.Xml.Serialization.XmlElementAttribute("BoilerDimPoints", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("BoilerThermPoints", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("BoilerThermSet", typeof(DimensioningType))]
        [System.Xml.Serialization.XmlElementAttribute("Date", typeof(System.DateTime), DataType="date")]
        [System.Xml.Serialization.XmlElementAttribute("Delta_T_Avg", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("ExhaustCrossArea", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("FloorPoints", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("FloorType", typeof(FloorTypeType))]
        [System.Xml.Serialization.XmlElementAttribute("FlueLoss", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("FlueLossPoints", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("GasSpeed", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("HydBal", typeof(HydBalType))]
        [System.Xml.Serialization.XmlElementAttribute("HydBalPoints", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("PumpDim", typeof(PumpDimType))]
        [System.Xml.Serialization.XmlElementAttribute("PumpDimPoints", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("RadThermInst", typeof(ResultType))]
        [System.Xml.Serialization.XmlElementAttribute("RadThermPoints", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("RadThermType", typeof(RadThermTypeType))]
        [System.Xml.Serialization.XmlElementAttribute("SurfaceLoss", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("SurfaceLossPoints", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("T_Flue", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("T_Out", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("Time", typeof(CustomFormatTime))]
        [System.Xml.Serialization.XmlElementAttribute("TubeIns", typeof(TubeInsType))]
        [System.Xml.Serialization.XmlElementAttribute("TubeInsPoints", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("VentilationLoss", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("VentilationLossPoints", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("BoilerThermType", typeof(BoilerThermTypeType))]
        [System.Xml.Serialization.XmlElementAttribute("CondHeat", typeof(bool))]
        [System.Xml.Serialization.XmlElementAttribute("CondHeatPoints", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlElementAttribute("TotalArea", typeof(MeasValueType))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
        public object[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ItemsElementName")]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemsChoiceType3[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
    }
}
