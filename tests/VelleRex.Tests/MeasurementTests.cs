/*
 * Builds protocol data by hand and checks how it becomes measurement records. Channel, Point and
 * Protocol assemble the ProtocolData that OilGasMeasurementAdapter or
 * DustParticleMeasurementAdapter turns into an OilGasMeasType or SolidMeasType. MeasurementsMerger
 * then folds several such records into one. Value reads one measured value back out of a record's
 * parallel Items and ItemsElementName arrays. FlueGasProtocol and DustProtocol are internal so
 * that XmlSchemaTests can feed the same adapter output into its schema round trips.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VelleRex.Model;
using VelleRex.Xml;
using Xunit;

namespace VelleRex.Tests
{
    // Protocol data as ProtocolAdapter builds it from a protocol the driver reads: one channel per measured value,
    // its Id the value's choice element, one Measurement per recorded point.
    public class MeasurementTests
    {
        /// <summary>
        /// The channel Id is the integer value of the choice element the adapter writes, and Index
        /// and Name are derived from it. Every channel is left without averaging, so any averaging
        /// a test sees comes from the adapter.
        /// </summary>
        private static ChannelData Channel(int id, UnitType unit)
        {
            return new ChannelData { Id = id, Index = id, Name = "Ch" + id, Unit = unit, Average = AvgType.AVG_NONE };
        }

        /// <summary>
        /// Keys the point's values by channel, and each value pairs the reading with its error.
        /// Passing the same ChannelData twice makes ToDictionary throw an ArgumentException.
        /// </summary>
        private static Measurement Point(DateTime time, params Tuple<ChannelData, float, ErrorType>[] values)
        {
            return new Measurement
            {
                Time = time,
                MeasuredValues = values.ToDictionary(v => v.Item1, v => Tuple.Create(v.Item2, v.Item3))
            };
        }

        private static ProtocolData Protocol(DateTime end, List<ChannelData> channels, params Measurement[] points)
        {
            // Start and end time are both the given time. The counts are copied from the lists so
            // they always agree with them.
            return new ProtocolData { Type = 1, StartTime = end, EndTime = end, Channels = channels, Measurements = points.ToList(), ChannelCount = channels.Count, ValueCount = points.Length };
        }

        internal static ProtocolData FlueGasProtocol(DateTime end, float co2)
        {
            // CO2 and T_Flue are cast from ItemsChoiceType, so the adapter should write them under
            // those elements.
            ChannelData co2Channel = Channel((int)ItemsChoiceType.CO2, UnitType.UNIT_VOL_PERCENT);
            ChannelData flue = Channel((int)ItemsChoiceType.T_Flue, UnitType.UNIT_DEG_C);
            // A channel with ProtocolAdapter.IgnoredChannelId is included so the tests can show it
            // gets dropped.
            ChannelData ignored = Channel(ProtocolAdapter.IgnoredChannelId, UnitType.UNIT_NONE);
            return Protocol(end, new List<ChannelData> { co2Channel, flue, ignored },
                Point(end, Tuple.Create(co2Channel, co2, ErrorType.ERR_NONE), Tuple.Create(flue, 180.5f, ErrorType.ERR_NONE), Tuple.Create(ignored, 1f, ErrorType.ERR_NONE)));
        }

        internal static ProtocolData DustProtocol()
        {
            // Three points of a dust measurement: CO averaged over its valid points, O2 never valid, the dust
            // mass (channel 6, mg) taken from the last point.
            ChannelData co = Channel((int)ItemsChoiceType1.CO_Dil, UnitType.UNIT_PPM);
            // O2 is invalid at every point, so its averaging has nothing to work with.
            ChannelData o2 = Channel((int)ItemsChoiceType1.O2, UnitType.UNIT_VOL_PERCENT);
            ChannelData mass = Channel((int)ItemsChoiceType1.Dust_Norm, UnitType.UNIT_MG);
            // The points lie at 0, 300 and 600 s, and the protocol's time is taken from the last
            // point.
            var start = new DateTime(2026, 12, 18, 9, 0, 0);
            return Protocol(start.AddSeconds(600), new List<ChannelData> { co, o2, mass },
                Point(start, Tuple.Create(co, 10f, ErrorType.ERR_NONE), Tuple.Create(o2, 0f, ErrorType.ERR_NOT_VALID), Tuple.Create(mass, 0.01f, ErrorType.ERR_NONE)),
                Point(start.AddSeconds(300), Tuple.Create(co, 999f, ErrorType.ERR_OVERFLOW), Tuple.Create(o2, 0f, ErrorType.ERR_NOT_VALID), Tuple.Create(mass, 0.015f, ErrorType.ERR_NONE)),
                Point(start.AddSeconds(600), Tuple.Create(co, 20f, ErrorType.ERR_NONE), Tuple.Create(o2, 0f, ErrorType.ERR_NOT_VALID), Tuple.Create(mass, 0.02f, ErrorType.ERR_NONE)));
        }

        /// <summary>
        /// Finds the first position of the choice in ItemsElementName and casts the Items entry at
        /// the same position. If an element occurs twice, only the first one is returned. If it is
        /// missing, IndexOf gives -1 and the indexing throws.
        /// </summary>
        private static MeasValueType Value<TChoice>(IMeasurementType<TChoice> measurement, TChoice choice)
        {
            return (MeasValueType)measurement.Items[Array.IndexOf(measurement.ItemsElementName, choice)];
        }

        [Fact]
        public void FlueGasProtocolBecomesAnOilGasMeasurement()
        {
            // The driver reported the measurement at 10:05 on that day with 9.8 % CO2.
            OilGasMeasType meas = new OilGasMeasurementAdapter().Adapt(FlueGasProtocol(new DateTime(2026, 12, 18, 10, 5, 0), 9.8f));

            // Date and time first, then each measured value under its channel's element; the ignored channel is left out.
            Assert.Equal(new[] { ItemsChoiceType.Date, ItemsChoiceType.Time, ItemsChoiceType.CO2, ItemsChoiceType.T_Flue }, meas.ItemsElementName);
            // The Date item holds only the day of the end time, without its 10:05.
            Assert.Equal(new DateTime(2026, 12, 18), meas.Items[0]);
            Assert.Equal(9.8f, Value(meas, ItemsChoiceType.CO2).Value);
            Assert.Equal(UnitType.UNIT_DEG_C, Value(meas, ItemsChoiceType.T_Flue).Unit);
        }

        [Fact]
        public void ProtocolWithOnlyIgnoredChannelsGivesNoMeasurement()
        {
            ChannelData ignored = Channel(ProtocolAdapter.IgnoredChannelId, UnitType.UNIT_NONE);
            DateTime end = new DateTime(2026, 12, 18, 10, 5, 0);
            ProtocolData data = Protocol(end, new List<ChannelData> { ignored }, Point(end, Tuple.Create(ignored, 1f, ErrorType.ERR_NONE)));

            // When nothing is left after the ignored channel is dropped, Adapt returns null rather
            // than a record with only a date and time.
            Assert.Null(new OilGasMeasurementAdapter().Adapt(data));
        }

        [Fact]
        public void InvalidValuesAreWrittenAsZeroWithTheirError()
        {
            ChannelData o2 = Channel((int)ItemsChoiceType.O2, UnitType.UNIT_VOL_PERCENT);
            DateTime end = new DateTime(2026, 12, 18, 10, 5, 0);
            ProtocolData data = Protocol(end, new List<ChannelData> { o2 }, Point(end, Tuple.Create(o2, 3.2f, ErrorType.ERR_OVERFLOW)));

            MeasValueType value = Value(new OilGasMeasurementAdapter().Adapt(data), ItemsChoiceType.O2);
            Assert.Equal(ErrorType.ERR_OVERFLOW, value.Error);
            // The reading was 3.2, but a value with an error is written as 0.
            Assert.Equal(0f, value.Value);
        }

        [Fact]
        public void DustMeasurementAveragesValidPointsOnly()
        {
            SolidMeasType meas = new DustParticleMeasurementAdapter().Adapt(DustProtocol());

            // 900 s: from the first to the last point plus one more period.
            Assert.Equal("900", meas.Items[Array.IndexOf(meas.ItemsElementName, ItemsChoiceType1.Duration)]);
            MeasValueType co = Value(meas, ItemsChoiceType1.CO_Dil);
            // 15 is (10 + 20) / 2, because the 999 at the overflowing middle point is left out of
            // the average.
            Assert.Equal(15f, co.Value);
            Assert.Equal(ErrorType.ERR_NONE, co.Error);
            // No valid point in the averaging.
            MeasValueType o2 = Value(meas, ItemsChoiceType1.O2);
            // Every O2 point is ERR_NOT_VALID, and the result carries ERR_TEMPORARY rather than
            // that error.
            Assert.Equal(ErrorType.ERR_TEMPORARY, o2.Error);
            Assert.Equal(0f, o2.Value);
            // The total mass from the last point, mg to mg/m3.
            MeasValueType mass = Value(meas, ItemsChoiceType1.Dust_Norm);
            Assert.Equal(UnitType.UNIT_MG_M3, mass.Unit);
            // The last point holds 0.02 and the expected value is 20, a factor of 1000, compared
            // to three decimal places.
            Assert.Equal(20f, mass.Value, 3);
        }

        [Fact]
        public void MergerKeepsTheLatestValueOfEachElementAndUnit()
        {
            // The instrument delivers O2, T1 and T2 in separate measurements that are merged into one.
            var adapter = new OilGasMeasurementAdapter();
            // The early record (10:00, CO2 9.0) and the late one (10:07, CO2 10.0) have the same
            // elements, so only their times decide which values win.
            OilGasMeasType early = adapter.Adapt(FlueGasProtocol(new DateTime(2026, 12, 18, 10, 0, 0), 9.0f));
            OilGasMeasType late = adapter.Adapt(FlueGasProtocol(new DateTime(2026, 12, 18, 10, 7, 0), 10.0f));
            ChannelData o2 = Channel((int)ItemsChoiceType.O2, UnitType.UNIT_VOL_PERCENT);
            // This CO2 channel uses UNIT_PERCENT instead of UNIT_VOL_PERCENT.
            ChannelData co2Percent = Channel((int)ItemsChoiceType.CO2, UnitType.UNIT_PERCENT);
            DateTime middle = new DateTime(2026, 12, 18, 10, 3, 0);
            OilGasMeasType other = adapter.Adapt(Protocol(middle, new List<ChannelData> { o2, co2Percent },
                Point(middle, Tuple.Create(o2, 4.1f, ErrorType.ERR_NONE), Tuple.Create(co2Percent, 7f, ErrorType.ERR_NONE))));

            // The list is passed as late, other, early, so the result depends on the merger
            // sorting the records, not on the order it receives them in.
            OilGasMeasType merged = new MeasurementsMerger<OilGasMeasType, ItemsChoiceType>().Adapt(new List<OilGasMeasType> { late, other, early });

            // Sorted by date and time, so the latest measurement's date, time and values win.
            Assert.Equal(new[] { ItemsChoiceType.Date, ItemsChoiceType.Time, ItemsChoiceType.CO2, ItemsChoiceType.T_Flue, ItemsChoiceType.O2, ItemsChoiceType.CO2 }, merged.ItemsElementName);
            // The Time item is a CustomFormatTime, and its text comes from the latest record.
            Assert.Equal("10:07:00", ((CustomFormatTime)merged.Items[1]).Time);
            Assert.Equal(10.0f, ((MeasValueType)merged.Items[2]).Value);
            Assert.Equal(4.1f, ((MeasValueType)merged.Items[4]).Value);
            // The same element in another unit is kept apart.
            Assert.Equal(UnitType.UNIT_PERCENT, ((MeasValueType)merged.Items[5]).Unit);
        }

        [Fact]
        public void MergerPassesASingleMeasurementAndNothing()
        {
            var merger = new MeasurementsMerger<OilGasMeasType, ItemsChoiceType>();
            OilGasMeasType only = new OilGasMeasurementAdapter().Adapt(FlueGasProtocol(new DateTime(2026, 12, 18, 10, 0, 0), 9.0f));

            // A single record comes back as the same instance, not as a merged copy.
            Assert.Same(only, merger.Adapt(new List<OilGasMeasType> { only }));
            // An empty list gives null.
            Assert.Null(merger.Adapt(new List<OilGasMeasType>()));
        }
    }
}
