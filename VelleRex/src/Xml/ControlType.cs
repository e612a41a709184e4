namespace VelleRex.Xml
{
    using System.Xml.Serialization;

    // Dieser Quellcode wurde automatisch von xsd, Version=2.0.50727.3038 generiert.


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public class ControlType {
        
        private bool deleteMeasurementsField;

        private bool deleteMeasurementsFieldSpecified;

        private bool deleteCustomersField;

        private bool deleteCustomersFieldSpecified;

        private bool deleteTestersField;

        private bool deleteTestersFieldSpecified;

        private bool lockClockField;

        private bool lockClockFieldSpecified;

        private bool synchronizeClockField;

        private bool synchronizeClockFieldSpecified;

        private string selectTesterField;
        
        /// <remarks/>
        public bool DeleteMeasurements {
            get {
                return this.deleteMeasurementsField;
            }
            set {
                this.deleteMeasurementsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeleteMeasurementsSpecified {
            get {
                return this.deleteMeasurementsFieldSpecified;
            }
            set {
                this.deleteMeasurementsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool DeleteCustomers {
            get {
                return this.deleteCustomersField;
            }
            set {
                this.deleteCustomersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeleteCustomersSpecified {
            get {
                return this.deleteCustomersFieldSpecified;
            }
            set {
                this.deleteCustomersFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool DeleteTesters {
            get {
                return this.deleteTestersField;
            }
            set {
                this.deleteTestersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DeleteTestersSpecified {
            get {
                return this.deleteTestersFieldSpecified;
            }
            set {
                this.deleteTestersFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool LockClock {
            get {
                return this.lockClockField;
            }
            set {
                this.lockClockField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LockClockSpecified {
            get {
                return this.lockClockFieldSpecified;
            }
            set {
                this.lockClockFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        public bool SynchronizeClock {
            get {
                return this.synchronizeClockField;
            }
            set {
                this.synchronizeClockField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SynchronizeClockSpecified {
            get {
                return this.synchronizeClockFieldSpecified;
            }
            set {
                this.synchronizeClockFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string SelectTester {
            get {
                return this.selectTesterField;
            }
            set {
                this.selectTesterField = value;
            }
        }
    }
}
