namespace VelleRex.Xml
{
    using System;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Diagnostics;

    // Dieser Quellcode wurde automatisch von xsd, Version=2.0.50727.3038 generiert.


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:ZIV-schema")]
    public class CustomFormatTime {
        [XmlIgnore]
        private System.DateTime time;

        public CustomFormatTime() {
        }

        public CustomFormatTime(DateTime time) {
            this.time = time;
        }

        [XmlText]
        public string Time
        {
            get
            {
                return this.time.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            }
            set
            {
                this.time = DateTime.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
            }
        }

        public static explicit operator System.DateTime(CustomFormatTime time)
        {
            return time.time;
        }
    }
}
