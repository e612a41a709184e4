using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using wcl;
using Infragistics.Documents.Excel;
using Obbera.Base;

namespace ElnoRex
{
    public class XmlProtocolException: XmlException
    {
        public XmlProtocolException(string message) : base(message)
        {
        }
    }

    class Channel
    {
        public string Name;
        public string NameZIV2013;
        public string Unit;
        public string UnitZIV2013;
        public Int32 Exponent;
        public string Format;
        public string Precision;
        public uint ViewIdentObbera330;
        public string Average;
        public string Tag;
    }

    /// <summary>
    /// Provides extra header data used to add XML header data of the PRT file. Enables that the loading and saving process of PRT
    /// files do not depend on any UI, making it possible to use the loading and saving logic in a PC tool, and control the data of
    /// XML header fields with these objects.
    /// </summary>
    public class XmlProtocolHeaderData
    {
        public Dictionary<string, string> Dictionary { get { return xmlHeaderExtras; } }
        private Dictionary<string, string> xmlHeaderExtras;

        public XmlProtocolHeaderData(ref Dictionary<string, string> headerExtras)
        {
            InitList(headerExtras);
        }

        protected void InitList(Dictionary<string, string> headerExtras)
        {
            NValidate.Framework.Demand.That(headerExtras, "headerExtras").IsNotNull();
            xmlHeaderExtras = headerExtras;
        }

        /// <summary>
        /// Adds the text to the internal collection, that will be written to the prt - file, when <see cref="SetPipeline"/> is called.
        /// No exceptions are thrown, if you try to add an empty string.
        /// </summary>
        /// <param name="strTagName"> The tag name of the corresponding xml tag.</param>
        /// <param name="strValue"> The text content of the corresponding xml tag for the specified strTagName.</param>        
        public bool TryAddingText(string strTagName, string strValue)
        {
            NValidate.Framework.Demand.That(strTagName, "strTagName").IsNotNullOrEmpty();

            if (String.IsNullOrEmpty(strValue) == false)
            {
                xmlHeaderExtras[strTagName] = strValue;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Formats a float to string, using float.ToString(string) and then calls TryAddingText(strTagName, resultOfToString).
        /// Invalid floats, like if float == float.NaN, are NOT saved.
        /// </summary>
        /// <param name="strTagName"></param>
        /// <param name="fValue"> The value to save. Must not be float.NaN - otherwise returns false and the value will not be saved!</param>
        /// <param name="strFormat"> The strFormat argument to use - raises exception, if null,
        /// starts with different character than 'F' or the remaining digits do not represent a number. 
        /// Example: "F0" or "F5", but not "00", "FF", "F5haha", "F-4","F 2".</param>     
        public bool TryAddingFloat(string strTagName, float fValue, string strFormat)
        {
            NValidate.Framework.Demand.That(strFormat, "strFormat").IsNotNullOrEmpty();
            NValidate.Framework.Demand.That(strFormat[0], "first character of strFormat").IsEqualTo('F');
            int formatDigits;
            NValidate.Framework.Demand.That(Int32.TryParse(strFormat.Replace("F", ""), out formatDigits), "strFormat contains only numbers after F").IsTrue();

            if (float.IsNaN(fValue) == false && fValue != float.MinValue)
            {
                try
                {
                    string saveValue = fValue.ToString(strFormat, NumberFormatInfo.InvariantInfo);
                    return TryAddingText(strTagName, saveValue);                    
                }
                catch
                {                    
                    return false;
                }                    
            }
            else
            {                
                return false;
            }            
        }

        /// <summary>
        /// Adds a formatted string to the internal collection, that will be written to the prt - file, when <see cref="SetPipeline"/>
        /// is called. It calls TryAddingText(string
        /// </summary>
        /// <param name="strTagName"> The tag name of the corresponding xml tag.</param>
        /// <param name="dwFlags"> The unsigned integer to insert into this object's internal list, that will be written to the prt-file.
        /// Is used in concatenation with dwTheFlag using bitwise and ( a & b = c ), meaning: if (c == b) then set </param>
        /// <param name="dwTheFlag"> The flag by which the flag dwFlags decides if it is set. This must be of numerable power of two, meaning
        /// exactly one bit must be set.</param>        
        public bool TryAddingFlagAsBool(string strTagName, uint dwFlags, uint dwTheFlag)
        {
            return (TryAddingText(strTagName, (dwFlags.IsFlagSet(dwTheFlag) ? "1" : "0")));
        }
    }
}
