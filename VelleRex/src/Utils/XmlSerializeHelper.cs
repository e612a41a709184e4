/*
 * Writes an object of type T to an XML file with XmlSerializer and reads one back, checking the
 * file against the driver schema through XmlValidator. Checks run after writing and before
 * reading, so a non-conforming file makes either call throw.
 */
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace VelleRex.Utils
{
    /// <summary>
    /// This class helps serializing and deserializing objects to/from xml files
    /// </summary>
    public class XmlSerializeHelper
    {
        public static void Serialize<T>(T data, string filePath)
        {
            var serializer = new XmlSerializer(typeof(T));

            var directoryName = Path.GetDirectoryName(filePath);

            // create ressping directories if not existent
            if (!string.IsNullOrEmpty(directoryName))
            {
                // Skipped for a bare file name, where the directory is empty and CreateDirectory
                // would throw.
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            }

            // Ohne Angabe des XML Schemas wird standardmäßig ein xml file in UTF-16 erstellt. Bevor der neue Standard XML in 
            // UTF-8 festgelegt wird, muss der Check von XML-Dateien entsprechend angepasst werden.
            var latin1 = Encoding.GetEncoding("iso-8859-1");

            // Any existing file is overwritten, and the text is written in ISO-8859-1.
            using (TextWriter writer = new StreamWriter(filePath, false, latin1))
            {
                serializer.Serialize(writer, data);
                writer.Close();
            }
            
            // Runs after the writer is disposed so the complete file is checked. On failure it
            // throws, but the written file stays on disk.
            XmlValidator.Instance.Validate(filePath);
        }

        public static T Deserialize<T>(string filePath)
        {
            XmlValidator.Instance.Validate(filePath);

            T data;

            var serializer = new XmlSerializer(typeof(T));

            using (var reader = new XmlTextReader(filePath))
            {
                // External DTDs and entities are not fetched while reading.
                reader.XmlResolver = null;
                data = (T)serializer.Deserialize(reader);
                reader.Close();
            }

            return data;
        }
    }
}
