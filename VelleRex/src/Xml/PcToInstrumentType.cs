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
    [System.Xml.Serialization.XmlRootAttribute("PcToInstrument", Namespace = "urn:ZIV-schema", IsNullable = false)]
    public class PcToInstrumentType {
        
        private VersionType versionField;

        private ControlType controlField;

        private CustomerType[] customerField;

        private TesterType[] testerField;

        private string transmissionIdField;
        
                /// <remarks/>
        public VersionType Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
        
        /// <remarks/>
        public ControlType Control {
            get {
                return this.controlField;
            }
            set {
                this.controlField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Customer")]
        public CustomerType[] Customer {
            get {
                return this.customerField;
            }
            set {
                this.customerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Tester")]
        public TesterType[] Tester {
            get {
                return this.testerField;
            }
            set {
                this.testerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TransmissionId {
            get {
                return this.transmissionIdField;
            }
            set {
                this.transmissionIdField = value;
            }
        }
    }
}
