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
    public class InstrumentType {
        
        private string manufacturerField;

        private string typeField;

        private string serialNumberField;

        private string certificationsField;

        private InstrumentPropertiesType propertiesField;

        private bool propertiesFieldSpecified;

        private System.DateTime lastCheckDateField;

        private bool lastCheckDateFieldSpecified;

        private string testCenterField;

        private string maxNumCustomersField;

        private string maxNumFireplacesField;

        private string maxNumTestersField;

        private string maxNumMeasurementsField;

        private string customerIdLengthField;

        private string fireplaceIdLengthField;

        private string numCustomersField;

        private string numFireplacesField;

        private string numTestersField;

        private string numMeasurementsField;

        private System.DateTime lastMeasurementDateField;

        private bool lastMeasurementDateFieldSpecified;

        private string selectedTesterField;

        private bool timeValidField;

        private bool timeValidFieldSpecified;
        
        /// <remarks/>
        public string Manufacturer {
            get {
                return this.manufacturerField;
            }
            set {
                this.manufacturerField = value;
            }
        }
        
        /// <remarks/>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string SerialNumber {
            get {
                return this.serialNumberField;
            }
            set {
                this.serialNumberField = value;
            }
        }
        
        /// <remarks/>
        public string Certifications {
            get {
                return this.certificationsField;
            }
            set {
                this.certificationsField = value;
            }
        }
        
        /// <remarks/>
        public InstrumentPropertiesType Properties {
            get {
                return this.propertiesField;
            }
            set {
                this.propertiesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PropertiesSpecified {
            get {
                return this.propertiesFieldSpecified;
            }
            set {
                this.propertiesFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime LastCheckDate {
            get {
                return this.lastCheckDateField;
            }
            set {
                this.lastCheckDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastCheckDateSpecified {
            get {
                return this.lastCheckDateFieldSpecified;
            }
            set {
                this.lastCheckDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public string TestCenter {
            get {
                return this.testCenterField;
            }
            set {
                this.testCenterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string MaxNumCustomers {
            get {
                return this.maxNumCustomersField;
            }
            set {
                this.maxNumCustomersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string MaxNumFireplaces {
            get {
                return this.maxNumFireplacesField;
            }
            set {
                this.maxNumFireplacesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string MaxNumTesters {
            get {
                return this.maxNumTestersField;
            }
            set {
                this.maxNumTestersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string MaxNumMeasurements {
            get {
                return this.maxNumMeasurementsField;
            }
            set {
                this.maxNumMeasurementsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string CustomerIdLength {
            get {
                return this.customerIdLengthField;
            }
            set {
                this.customerIdLengthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string FireplaceIdLength {
            get {
                return this.fireplaceIdLengthField;
            }
            set {
                this.fireplaceIdLengthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumCustomers {
            get {
                return this.numCustomersField;
            }
            set {
                this.numCustomersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumFireplaces {
            get {
                return this.numFireplacesField;
            }
            set {
                this.numFireplacesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumTesters {
            get {
                return this.numTestersField;
            }
            set {
                this.numTestersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumMeasurements {
            get {
                return this.numMeasurementsField;
            }
            set {
                this.numMeasurementsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime LastMeasurementDate {
            get {
                return this.lastMeasurementDateField;
            }
            set {
                this.lastMeasurementDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastMeasurementDateSpecified {
            get {
                return this.lastMeasurementDateFieldSpecified;
            }
            set {
                this.lastMeasurementDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string SelectedTester {
            get {
                return this.selectedTesterField;
            }
            set {
                this.selectedTesterField = value;
            }
        }
        
        /// <remarks/>
        public bool TimeValid {
            get {
                return this.timeValidField;
            }
            set {
                this.timeValidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeValidSpecified {
            get {
                return this.timeValidFieldSpecified;
            }
            set {
                this.timeValidFieldSpecified = value;
            }
        }
    }
}
