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
    public class VisualInspectionType:IMeasurementType<ItemsChoiceType4> {
        private object[] itemsField;
        private ItemsChoiceType4[] itemsElementNameField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BurnerGas", typeof(ResultType))]
        [System.Xml.Serialization.XmlElementAttribute("Condition", typeof(ResultType))]
        [System.Xml.Serialization.XmlElementAttribute("AirSupply", typeof(ResultType))]
        [System.Xml.Serialization.XmlElementAttribute("Flap", typeof(ResultType))]
        [System.Xml.Serialization.XmlElementAttribute("Distances", typeof(ResultType))]
        [System.Xml.Serialization.XmlElementAttribute("Connector", typeof(ResultType))]
        [System.Xml.Serialization.XmlElementAttribute("Flame", typeof(ResultType))]
        [System.Xml.Serialization.XmlElementAttribute("ExhaustBurner", typeof(ResultType))]
        [System.Xml.Serialization.XmlElementAttribute("ExhaustOther", typeof(ResultType))]
        [System.Xml.Serialization.XmlElementAttribute("ExhaustProtection", typeof(ResultType))]
        [System.Xml.Serialization.XmlElementAttribute("Date", typeof(System.DateTime), DataType="date")]
        [System.Xml.Serialization.XmlElementAttribute("Time", typeof(CustomFormatTime))]
        [System.Xml.Serialization.XmlElementAttribute("Remarks", typeof(string))]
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
        public ItemsChoiceType4[] ItemsElementName {
            get {
                return this.itemsElementNameField;
            }
            set {
                this.itemsElementNameField = value;
            }
        }
    }
}
