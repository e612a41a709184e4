/*
 * Runs the analyser drivers against a simulated device. Each test first points the inherited
 * Connect at a sample of one model, then builds the matching driver and connects it before reading
 * the identity, stored locations, protocols, online values or error log. The simulated device must
 * be set up before the driver connects, and the inherited Dispose removes it after each test, so
 * every test starts from a fresh copy of its sample. Expected serial numbers, fuels and error
 * numbers come from the samples as the driver reads them back. The edge cases covered include a
 * full memory, an empty log and no analyser at all.
 */
using System;
using System.Linq;
using System.Xml;
using ElnoRex;
using ElnoRex.Obbera330General;
using ElnoRex.Obbera350_2010;
using Xunit;
using Obbera330 = ElnoRex.Obbera330.Obbera330;

namespace Drivers.Tests
{
    public class DriverTests : SimulatedAnalyser
    {
        /// <summary>
        /// Picks the driver by model name. "330-2004" gets Obbera330 and "320" gets Obbera320. Any
        /// other name gets Obbera330_2010, and these last two use USB. The static Connect has to
        /// run first, because it sets OBBERA_DEVICE, which is how the driver finds the sample.
        /// </summary>
        private static Obbera330General Connected(string model)
        {
            Connect(model);
            Obbera330General device = model == "330-2004" ? new Obbera330(0, false, 0)
                : model == "320" ? new Obbera320(Obbera330Connection.Usb, false, 0) : (Obbera330General)new Obbera330_2010(Obbera330Connection.Usb, false, 0);
            device.Connect();
            return device;
        }

        [Theory]
        [InlineData("330-2004", DeviceType.T330, "30012345", "0632 3301", "2026-12-18T09:58:30")]
        [InlineData("330-2010", DeviceType.T330_2010, "45012345", "0632 3306", "2026-12-18T10:00:00")]
        public void Connect_ReadsTheAnalysersIdentityAndClock(string model, DeviceType type, string serial, string order, string clock)
        {
            // The using block disposes only the driver; the simulated analyser is removed by the
            // test class's Dispose.
            using (Obbera330General device = Connected(model))
            {
                Assert.Equal(type, device.DeviceType);
                Assert.Equal(serial, device.SerialNumber);
                Assert.Equal(order, device.OrderNumber);
                // The driver's clock must fall between the sample's time and five minutes after
                // it. A clock that reads earlier than the sample fails.
                Assert.InRange(device.DateTime - DateTime.Parse(clock), TimeSpan.Zero, TimeSpan.FromMinutes(5));
            }
        }

        [Theory]
        [InlineData("330-2004")]
        [InlineData("330-2010")]
        public void NoAnalyser_ConnectThrowsNoConnection(string model)
        {
            // Connect is not called here, so OBBERA_DEVICE is unset and the driver finds no
            // analyser.
            Obbera330General device = model == "330-2004" ? new Obbera330(0, false, 0) : (Obbera330General)new Obbera330_2010(Obbera330Connection.Usb, false, 0);
            DeviceException e = Assert.Throws<DeviceException>(() => device.Connect());
            Assert.Equal(DeviceError.NoConnection, e.DeviceError);
            // After a failed Connect, later calls fail with the same NoConnection error rather
            // than returning an empty list.
            Assert.Equal(DeviceError.NoConnection, Assert.Throws<DeviceException>(() => device.GetAllLocations()).DeviceError);
        }

        [Theory]
        [InlineData("330-2004")]
        [InlineData("330-2010")]
        public void LoadLocations_AreReadBackWithTheirAddress_UntilTheMemoryIsFull(string model)
        {
            using (Obbera330General device = Connected(model))
            {
                // The sample already holds some locations, so only the free slots are filled. For
                // example, with a limit of 10 and 1 stored, 9 are sent, named Attic 1 to Attic 9.
                int stored = device.GetAllLocations().Length;
                LocationDescr[] sent = Enumerable.Range(1, device.MaxAllowedLocations - stored).Select(i => new LocationDescr
                {
                    strFolder = "Weber", strLocation = "Attic " + i, strName = "Jo Weber", strRoad = "Lake road 7", strZIP = "79822", strCity = "Titisee"
                }).ToArray();
                // Locations are sent one per call, so the full count at the end holds only if each
                // call adds to the memory rather than replacing it.
                foreach (LocationDescr location in sent) device.LoadLocations(new[] { location });

                LocationDescr[] all = device.GetAllLocations();
                Assert.Equal(device.MaxAllowedLocations, all.Length);
                // The last entry read back is the last one sent, which means new locations are
                // appended in the order they are sent.
                LocationDescr last = all.Last();
                Assert.Equal(new[] { "Weber", "Attic " + sent.Length, "Jo Weber", "Lake road 7", "79822", "Titisee" },
                    new[] { last.strFolder, last.strLocation, last.strName, last.strRoad, last.strZIP, last.strCity });

                // a refused send changes nothing, not even the address of the folder it names
                DeviceException full = Assert.Throws<DeviceException>(() => device.LoadLocations(new[]
                {
                    new LocationDescr { strFolder = "Weber", strLocation = "Roof", strName = "Jo Weber", strRoad = "Hill 4", strZIP = "79822", strCity = "Titisee" }
                }));
                Assert.Equal(DeviceError.OutOfMemory, full.DeviceError);
                // Comparing each location with its road catches both an extra entry and a changed
                // address in the Weber folder.
                Assert.Equal(all.Select(l => l.strLocation + "/" + l.strRoad), device.GetAllLocations().Select(l => l.strLocation + "/" + l.strRoad));
            }
        }

        [Fact]
        public void LoadLocations_WithoutAddress_IsReadBackWithEmptyFields()
        {
            using (Obbera330General device = Connected("330-2010"))
            {
                // Only the folder and location are set; the other strings stay null in the
                // descriptor that is sent, yet they come back empty.
                device.LoadLocations(new[] { new LocationDescr { strFolder = "Lang", strLocation = "Roof" } });
                LocationDescr stored = device.GetAllLocations().Last();
                Assert.Equal(new[] { "Lang", "Roof", "", "", "", "" },
                    new[] { stored.strFolder, stored.strLocation, stored.strName, stored.strRoad, stored.strZIP, stored.strCity });
                // One location is sent and two are read back, so the 330-2010 sample starts with
                // one stored location.
                Assert.Equal(2, device.GetAllLocations().Length);
            }
        }

        [Theory]
        [InlineData("330-2004", "Fuel oil EL", "15.4", "AVG_30", "4.6")]
        [InlineData("330-2010", "Natural gas", "11.7", "AVG_NONE", "3.4")]
        public void ReadProtocol_GivesThePrtXmlThatVelleRexReads(string model, string fuel, string co2max, string average, string firstO2)
        {
            using (Obbera330General device = Connected(model))
            {
                Protocols protocols = device.Protocols;
                Protocol protocol = protocols.First();
                Assert.Equal(3000, protocol.Type);
                Assert.NotNull(protocol.Location.strName);

                XmlDocument xml = new XmlDocument();
                // ReadProtocol returns the protocol as XML text, and its EndTime must match the
                // EndTime in the protocol list.
                xml.LoadXml(device.ReadProtocol(protocol));
                Assert.Equal(protocol.EndTime, DateTime.Parse(xml.SelectSingleNode("//EndTime").InnerText));
                Assert.NotNull(xml.SelectSingleNode("//StartTime"));
                Assert.Equal(fuel, xml.SelectSingleNode("//Fuel").InnerText);
                Assert.Equal(co2max, xml.SelectSingleNode("//CO2max").InnerText);
                Assert.Equal("3.0", xml.SelectSingleNode("//O2Ref").InnerText);
                Assert.Equal("O2", xml.SelectSingleNode("//ChannelInfo1//Name_ZIV").InnerText);
                Assert.Equal("UNIT_VOL_PERCENT", xml.SelectSingleNode("//ChannelInfo1//Unit_ZIV").InnerText);
                Assert.Equal("0.1", xml.SelectSingleNode("//ChannelInfo1//Precision").InnerText);
                // The averaging value differs by model: AVG_30 for the 2004 sample and AVG_NONE
                // for the 2010 sample.
                Assert.Equal(average, xml.SelectSingleNode("//ChannelInfo1//Average").InnerText);
                Assert.Equal("T_Flue", xml.SelectSingleNode("//ChannelInfo4//Name_ZIV").InnerText);
                Assert.Equal("UNIT_DEG_C", xml.SelectSingleNode("//ChannelInfo4//Unit_ZIV").InnerText);
                Assert.NotNull(xml.SelectSingleNode("//M1//Time"));
                // Ch1 of the first measurement M1 is the channel that ChannelInfo1 names O2 in
                // vol%, so it holds the first O2 value.
                Assert.Equal(firstO2, xml.SelectSingleNode("//M1/Ch1").InnerText);
                // the header comes first: VelleRex skips the root's first child and reads ChannelInfoN and MN after it
                Assert.Equal("ChannelInfo1", xml.DocumentElement.ChildNodes[1].Name);
            }
        }

        [Theory]
        [InlineData("330-2004", "Fuel oil EL", 15.4f)]
        [InlineData("320", "Propane", 13.7f)]
        public void OnlineValues_CarryTheirZivNames_AndTheCurrentFuel(string model, string fuel, float co2max)
        {
            using (Obbera330General device = Connected(model))
            {
                // The fuel currently set on the analyser must also appear among the fuels listed
                // in FuelList.
                FuelData actual = device.GetActualFuelData();
                Assert.Equal(fuel, actual.Name);
                Assert.Equal(co2max, actual.fCO2max);
                Assert.Contains(device.FuelList, f => f.Name == fuel);

                ActualMeasurementValue co = device.GetActualMeasurement().Single(v => v.Name == "CO");
                // Online values carry ZIV names and units as strings, and a valid value has the
                // Error ERR_NONE.
                Assert.Equal(new[] { "CO_Dil", "UNIT_PPM", "ERR_NONE" }, new[] { co.NameZIV, co.UnitZIV, co.Error });
            }
        }

        [Fact]
        public void OnlineValue_ShownInvalid_HasTheErrorNotValid()
        {
            using (Obbera330General device = Connected("330-2010"))
            {
                // In the 330-2010 sample, NO is the value shown as invalid.
                ActualMeasurementValue no = device.GetActualMeasurement().Single(v => v.Name == "NO");
                Assert.Equal("ERR_NOT_VALID", no.Error);
            }
        }

        [Fact]
        public void ErrorState_TellsWarningsFromErrors_AndConfirmsTheWarnings()
        {
            using (Obbera330General device = Connected("330-2010"))
            {
                // The first read returns both entries: a warning from sensor slot 3, then an
                // error.
                ErrorState[] states = device.GetErrorState();
                Assert.Equal(2, states.Length);
                Assert.Equal(DeviceErrorLevel.Warning, states[0].ErrorLevel);
                Assert.Equal(401, states[0].Number);
                Assert.Equal(3, states[0].SensorSlotNumber);
                Assert.Equal(DeviceErrorLevel.Error, states[1].ErrorLevel);
                Assert.Equal(1208, states[1].Number);

                // A second read returns only the error. The first read confirmed the warning, so
                // it is not reported again, while the error remains.
                Assert.Equal(new[] { 1208 }, device.GetErrorState().Select(s => s.Number));
            }
        }

        [Fact]
        public void ErrorState_OfALogLongerThanTheBuffer_GivesTheEntriesThatFit()
        {
            // 71 entries in the log, 70 fit into the driver's buffer; the third (46/24) is confirmed without being shown
            Connect("330-2010", Enumerable.Repeat("log = 12 | 8 | 5 | 0 | 0", 68).ToArray());
            // The driver is built directly rather than through Connected, because the Connect call
            // above has to add the extra log lines.
            using (Obbera330_2010 device = new Obbera330_2010(Obbera330Connection.Usb, false, 0))
            {
                device.Connect();
                ErrorState[] states = device.GetErrorState();
                // Of the 70 entries that fit in the buffer, one is confirmed without being shown,
                // which leaves 69.
                Assert.Equal(69, states.Length);
                Assert.Equal(1208, states.Last().Number);
            }
        }

        [Fact]
        public void ErrorState_OfAnEmptyLog_IsNone()
        {
            using (Obbera330General device = Connected("320"))
            {
                // An empty log gives null rather than an empty array.
                Assert.Null(device.GetErrorState());
            }
        }

        [Fact]
        public void ErrorState_Of2004Model_TellsWarningsFromErrors()
        {
            // One log line is appended to the 2004 sample, and the levels are compared through
            // their enum names.
            Connect("330-2004", "log = 5 | 16 | 1 | 0 | 0");
            using (Obbera330 device = new Obbera330(0, false, 0))
            {
                device.Connect();
                Assert.Equal(new[] { "Warning", "Error" }, device.GetErrorState().Select(s => s.ErrorLevel.ToString()));
            }
        }
    }
}
