/*
 * Maps the 330 family's channel names, units and averaging times to the ZIV interface's names
 * through three fixed tables, and writes a stored protocol as PRT XML. ToChannel serves both the
 * online values and Write. Write first collects the header tags in an XmlProtocolHeaderData, then
 * writes a Protocol element holding the Header, one ChannelInfoN element per channel and one MN
 * element per row, numbered from 1.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace ElnoRex.Obbera330General
{
    /// <summary>
    /// The 330 family's channels with their names and units in the ZIV interface, and the PRT protocol XML built from them.
    /// </summary>
    internal static class ProtocolXml
    {
        /// <summary>
        /// Keys are compared case-sensitively with the analyser's exact spelling, e.g. "CO" gives
        /// "CO_Dil" but "co" gives no ZIV name.
        /// </summary>
        private static readonly Dictionary<string, string> NamesZIV = new Dictionary<string, string>
        {
            { "O2", "O2" }, { "CO2", "CO2" }, { "CO", "CO_Dil" }, { "uCO", "CO_Norm" }, { "NO", "NO_Dil" }, { "NOx", "NOx_Dil" },
            { "SO2", "SO2_Dil" }, { "FT", "T_Flue" }, { "AT", "T_Air" }, { "Td", "T_Dew" }, { "qA", "Q_Flue" }, { "Eta", "Efficiency" },
            { "Lambda", "Lambda" }, { "Draught", "P_Draft" }
        };

        /// <summary>
        /// The empty unit is a key, so a channel without a unit still gets UNIT_NONE.
        /// </summary>
        private static readonly Dictionary<string, string> UnitsZIV = new Dictionary<string, string>
        {
            { "", "UNIT_NONE" }, { "%", "UNIT_PERCENT" }, { "Vol%", "UNIT_VOL_PERCENT" }, { "°C", "UNIT_DEG_C" }, { "ppm", "UNIT_PPM" },
            { "mg/m3", "UNIT_MG_M3" }, { "mg/kWh", "UNIT_MG_KWH" }, { "Pa", "UNIT_PA" }, { "hPa", "UNIT_HPA" }, { "mbar", "UNIT_MBAR" },
            { "m/s", "UNIT_MPS" }
        };

        /// <summary>
        /// Keyed by the averaging time in seconds as text; "180" gives AVG_3M, while an unlisted
        /// time such as "60" leaves Average null.
        /// </summary>
        private static readonly Dictionary<string, string> Averages = new Dictionary<string, string>
        {
            { "0", "AVG_NONE" }, { "30", "AVG_30" }, { "180", "AVG_3M" }, { "900", "AVG_900" }, { "1800", "AVG_1800" }
        };

        /// <summary>A channel of the analyser (name | unit | precision | averaging seconds) with its ZIV names, null where there is none.</summary>
        internal static Channel ToChannel(string[] fields)
        {
            Channel channel = new Channel { Name = fields[0], Unit = fields[1] };
            // TryGetValue sets the out field to null when the key is missing, which is how unknown
            // names and units stay null.
            NamesZIV.TryGetValue(channel.Name, out channel.NameZIV2013);
            UnitsZIV.TryGetValue(channel.Unit, out channel.UnitZIV2013);
            if (fields.Length > 2) channel.Precision = fields[2];
            if (fields.Length > 3) Averages.TryGetValue(fields[3], out channel.Average);
            return channel;
        }

        /// <summary>The ZIV error of a value as the analyser shows it ("-" invalid, "++++++" etc. out of range).</summary>
        internal static string ErrorZIV(string value)
        {
            // Only these exact strings count as errors; any other text, including an empty one or
            // a number, gives ERR_NONE.
            switch (value)
            {
                case "-": return "ERR_NOT_VALID";
                case "+----+":
                case "-++++-":
                case "+-+-+-":
                case "++++++": return "ERR_OVERFLOW";
            }
            return "ERR_NONE";
        }

        /// <summary>
        /// The PRT XML of a protocol: a header (header: type | start | end | folder | location | fuel | CO2max | O2ref), one
        /// ChannelInfoN node per channel and one MN node per row (row: time | one value per channel).
        /// </summary>
        internal static string Write(string[] header, string[][] channels, string[][] rows)
        {
            Dictionary<string, string> headerTags = new Dictionary<string, string>();
            XmlProtocolHeaderData headerData = new XmlProtocolHeaderData(ref headerTags);
            // Of the header only start, end, fuel, CO2max and O2ref are written; type, folder and
            // location are not.
            headerData.TryAddingText("StartTime", header[1]);
            headerData.TryAddingText("EndTime", header[2]);
            headerData.TryAddingText("Channels", channels.Length.ToString(CultureInfo.InvariantCulture));
            headerData.TryAddingText("Values", rows.Length.ToString(CultureInfo.InvariantCulture));
            headerData.TryAddingText("Fuel", header[5]);
            headerData.TryAddingFloat("CO2max", float.Parse(header[6], CultureInfo.InvariantCulture), "F1");
            headerData.TryAddingFloat("O2Ref", float.Parse(header[7], CultureInfo.InvariantCulture), "F1");

            // Because a StringWriter is the target, the XML declaration states utf-16 whatever
            // encoding the text is later saved in.
            StringWriter text = new StringWriter(CultureInfo.InvariantCulture);
            // Disposing the XmlWriter flushes it, so the text is read only after the using block.
            using (XmlWriter xml = XmlWriter.Create(text, new XmlWriterSettings { Indent = true }))
            {
                xml.WriteStartElement("Protocol");
                xml.WriteStartElement("Header");
                foreach (KeyValuePair<string, string> tag in headerData.Dictionary) xml.WriteElementString(tag.Key, tag.Value);
                xml.WriteEndElement();
                for (int i = 0; i < channels.Length; i++)
                {
                    Channel channel = ToChannel(channels[i]);
                    xml.WriteStartElement("ChannelInfo" + (i + 1));
                    xml.WriteElementString("Name", channel.Name);
                    xml.WriteElementString("Unit", channel.Unit);
                    // Elements without a ZIV name, unit, precision or average are left out, so an
                    // unknown channel has only Name and Unit.
                    if (channel.NameZIV2013 != null) xml.WriteElementString("Name_ZIV", channel.NameZIV2013);
                    if (channel.UnitZIV2013 != null) xml.WriteElementString("Unit_ZIV", channel.UnitZIV2013);
                    if (channel.Precision != null) xml.WriteElementString("Precision", channel.Precision);
                    if (channel.Average != null) xml.WriteElementString("Average", channel.Average);
                    xml.WriteEndElement();
                }
                for (int r = 0; r < rows.Length; r++)
                {
                    xml.WriteStartElement("M" + (r + 1));
                    xml.WriteElementString("Time", rows[r][0]);
                    // Values start at column 1 and become Ch1 onward, so ChN lines up with
                    // ChannelInfoN; e.g. row {"10:00:05", "20.9", "3.1"} gives M1 with Time, Ch1
                    // 20.9 and Ch2 3.1.
                    for (int c = 1; c < rows[r].Length; c++) xml.WriteElementString("Ch" + c, rows[r][c]);
                    xml.WriteEndElement();
                }
                xml.WriteEndElement();
            }
            return text.ToString();
        }
    }
}
