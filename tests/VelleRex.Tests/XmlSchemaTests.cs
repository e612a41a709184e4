/*
 * Serializes the data of each VelleRex command file with XmlSerializer in ISO-8859-1 and validates
 * the text against the schema found in the test's base directory. RoundTrip checks that the text
 * is valid and that deserializing and serializing again produces exactly the same text.
 * SchemasRefuseAWrongElement inserts an unknown element into otherwise valid text and expects
 * validation to fail. The measurement records inside the command files come from the adapters
 * through MeasurementTests' internal protocol builders.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using VelleRex.Xml;
using Xunit;

namespace VelleRex.Tests
{
    // XmlSerializeHelper and XmlValidator log through App (WPF), so they cannot run under Mono: these tests write,
    // check and read the files the same way, with XmlSerializer and the schemas shipped beside VelleRex.exe.
    public class XmlSchemaTests
    {
        /// <summary>
        /// The schema is looked up by this name in AppDomain.CurrentDomain.BaseDirectory, so it
        /// must be copied next to the test assembly.
        /// </summary>
        private const string ZivSchema = "ZIV-Messgeraeteschnittstelle-Schema_V1_2012-08-01.xsd";

        /// <summary>
        /// The schema violations of an XML text, checked as XmlValidator does: the ZIV schema (the file named by
        /// Properties.Settings.VelleRexSchema), which imports Driver_3.0.xsd.
        /// </summary>
        private static List<string> Violations(string xml)
        {
            // Every message raised during validation lands here, so an empty list means the reader
            // met no violation.
            var errors = new List<string>();
            var settings = new XmlReaderSettings { ValidationType = ValidationType.Schema };
            // A null target namespace makes the schema set take the namespace from the schema file
            // itself.
            settings.Schemas.Add(null, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ZivSchema));
            // Because a handler is attached, violations are collected rather than thrown, so one
            // test can see all of them.
            settings.ValidationEventHandler += (sender, e) => errors.Add(e.Message);
            using (var reader = XmlReader.Create(new StringReader(xml), settings))
            {
                // Validation happens only while the reader advances, so the whole document has to
                // be read with an empty loop.
                while (reader.Read())
                {
                }
            }
            return errors;
        }

        private static string Serialize<T>(T data)
        {
            // XmlSerializeHelper writes ISO-8859-1.
            var stream = new MemoryStream();
            // The writer is disposed before ToArray so that its buffered text is flushed. A
            // MemoryStream still returns its bytes after being closed.
            using (var writer = new StreamWriter(stream, Encoding.GetEncoding("iso-8859-1")))
            {
                // typeof(T) is the concrete type of the data, which fixes the root element.
                new XmlSerializer(typeof(T)).Serialize(writer, data);
            }
            // Decoding with the same encoding turns the bytes back into text that can be compared
            // character by character.
            return Encoding.GetEncoding("iso-8859-1").GetString(stream.ToArray());
        }

        private static T Deserialize<T>(string xml)
        {
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml));
        }

        private static InstrumentType Instrument()
        {
            // TimeValidSpecified has to be true, or XmlSerializer leaves TimeValid out of the
            // output.
            return new InstrumentType { Manufacturer = "Obbera", Type = "obbera 330-2", SerialNumber = "01234567", TimeValid = true, TimeValidSpecified = true };
        }

        /// <summary>
        /// One customer with one fireplace whose Items are the given measurements. With no
        /// arguments, Items is an empty array.
        /// </summary>
        private static CustomerType Customer(params object[] measurements)
        {
            return new CustomerType
            {
                CustomerId = "K-0815",
                Address = new AddressType { Name = "Meier", Street = "Hauptstr. 1", Postcode = "79100", City = "Freiburg" },
                Fireplace = new[]
                {
                    new FireplaceType { FireplaceId = "F1", FireplaceNumber = "1", Fuel = new FuelType { Name = "Heizoel EL" }, Items = measurements }
                }
            };
        }

        // The input and output of each command: I writes InstrumentInfo; S reads PcToInstrument and writes
        // TransmissionResult; R reads TransmissionInfo and writes InstrumentToPc; O reads SingleStart and writes
        // SingleResult. The measurements come from the adapters, as R and O produce them.
        public static IEnumerable<object[]> CommandFiles()
        {
            // Only the choice elements kept by the adapter appear here, so the schema is checked
            // against what R and O really write.
            OilGasMeasType oilGas = new Model.OilGasMeasurementAdapter().Adapt(MeasurementTests.FlueGasProtocol(new DateTime(2026, 12, 18, 10, 5, 0), 9.8f));
            SolidMeasType dust = new Model.DustParticleMeasurementAdapter().Adapt(MeasurementTests.DustProtocol());
            // InstrumentInfo carries its Version as an array, whereas the other commands carry a
            // single value.
            yield return new object[] { new InstrumentInfoType { Version = new[] { VersionType.Item100 }, Instrument = Instrument(), TransmissionState = TransmissionStateType.STATE_OK, ErrorText = "" } };
            yield return new object[] { new PcToInstrumentType { Version = VersionType.Item100, TransmissionId = "T1", Customer = new[] { Customer() } } };
            // A failed transmission also has to validate, with its error state and error text.
            yield return new object[] { new TransmissionResultType { Version = VersionType.Item100, TransmissionId = "T1", Instrument = Instrument(), TransmissionState = TransmissionStateType.STATE_ERROR, ErrorText = "Installed driver is not as expected!" } };
            yield return new object[] { new TransmissionInfoType { Version = VersionType.Item100, TransmissionId = "T2" } };
            yield return new object[] { new InstrumentToPcType { Version = VersionType.Item100, TransmissionId = "T2", Instrument = Instrument(), Customer = new[] { Customer(oilGas, dust) }, TransmissionState = TransmissionStateType.STATE_OK, ErrorText = "" } };
            yield return new object[] { new SingleStartType { Version = VersionType.Item100, TransmissionId = "T3" } };
            yield return new object[] { new SingleResultType { Version = VersionType.Item100, TransmissionId = "T3", Instrument = Instrument(), Fireplace = Customer(oilGas).Fireplace[0], TransmissionState = TransmissionStateType.STATE_OK, ErrorText = "" } };
        }

        [Theory]
        [MemberData(nameof(CommandFiles))]
        public void EachCommandsFileRoundTripsThroughTheSchema(object data)
        {
            // MemberData hands over the data only as object, so RoundTrip<T> is invoked through
            // reflection with the runtime type. Otherwise XmlSerializer would be built for object.
            var roundTrip = typeof(XmlSchemaTests).GetMethod(nameof(RoundTrip), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            roundTrip.MakeGenericMethod(data.GetType()).Invoke(null, new[] { data });
        }

        private static void RoundTrip<T>(T data)
        {
            string xml = Serialize(data);
            Assert.Empty(Violations(xml));
            // If the second serialization matches the first, deserialization lost nothing the
            // serializer writes.
            Assert.Equal(xml, Serialize(Deserialize<T>(xml)));
        }

        [Fact]
        public void FloatListReadsBackEmptyAndSpacedText()
        {
            // The 4 Pa values of an empty list, and a list with a double space.
            var list = new CustomFormatFloatList(new List<float>());
            // Assigning the list its own text reads back what an empty list is written as.
            list.Values = list.Values;
            // The explicit cast to List<float> exposes the parsed values.
            Assert.Empty((List<float>)list);
            // The two spaces must not produce an extra value between 1.5 and 2.
            list.Values = "1.5  2";
            Assert.Equal(new List<float> { 1.5f, 2f }, (List<float>)list);
        }

        /// <summary>
        /// Each sample pairs valid data with a closing tag after which an unknown element gets
        /// inserted.
        /// </summary>
        public static IEnumerable<object[]> SchemaSamples()
        {
            // This PcToInstrument has no TransmissionId and still has to pass validation before it
            // is altered.
            yield return new object[] { new PcToInstrumentType { Version = VersionType.Item100, Customer = new[] { Customer() } }, "</Customer>" };
            yield return new object[] { new TransmissionInfoType { Version = VersionType.Item100, TransmissionId = "T2" }, "</Version>" };
            yield return new object[] { new InstrumentInfoType { Version = new[] { VersionType.Item100 }, Instrument = Instrument(), ErrorText = "" }, "</Manufacturer>" };
        }

        [Theory]
        [MemberData(nameof(SchemaSamples))]
        public void SchemasRefuseAWrongElement(object data, string after)
        {
            string xml = (string)typeof(XmlSchemaTests).GetMethod(nameof(Serialize), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .MakeGenericMethod(data.GetType()).Invoke(null, new[] { data });
            Assert.Empty(Violations(xml));

            // Replace inserts the element after every occurrence of the tag.
            string wrong = xml.Replace(after, after + "<Colour>red</Colour>");
            // If the tag is missing, the text stays the same and the test fails here instead of at
            // the schema check.
            Assert.NotEqual(xml, wrong);
            Assert.NotEmpty(Violations(wrong));
        }
    }
}
