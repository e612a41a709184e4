using System;
using System.Collections.Generic;
using System.Globalization;

namespace VelleRex.Xml
{
    using System.Xml.Serialization;

    /// <summary>
    /// Class to serialize a list of floats into single string
    /// </summary>
    [Serializable]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "urn:ZIV-schema")]
    public class CustomFormatFloatList
    {
        public CustomFormatFloatList()
        {
        }

        public CustomFormatFloatList(List<float> values)
        {
            this.values = values;
        }
        [XmlIgnore]
        private List<float> values = new List<float>();

        [XmlText]
        public string Values
        {
            get
            {
                // get single string: each value converted from float to string and separated with spaces
                List<string> strings = new List<string>();

                foreach (float value in values)
                {
                    strings.Add(value.ToString(NumberFormatInfo.InvariantInfo));
                }

                return string.Join(@" ", strings.ToArray());
            }

            set
            {
                // deserialize: split value
                values = new List<float>();

                string[] strings = value.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (string s in strings)
                {
                    values.Add(float.Parse(s, NumberFormatInfo.InvariantInfo));
                }
            }
        }

        public static explicit operator List<float>(CustomFormatFloatList values)
        {
            return values.values;
        }
    }
}
