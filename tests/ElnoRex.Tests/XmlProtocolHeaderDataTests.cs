/*
 * Tests XmlProtocolHeaderData, which fills a dictionary passed in by the caller with header tags.
 * The Try methods return true and add an entry for a usable value. For an empty, missing or
 * unusable value they return false and add nothing. A bad key or format throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using ElnoRex;
using Xunit;

namespace ElnoRex.Tests
{
    public class XmlProtocolHeaderDataTests
    {
        [Fact]
        public void CollectsTheHeaderTagsAndRefusesEmptyValues()
        {
            var tags = new Dictionary<string, string>();
            var header = new XmlProtocolHeaderData(ref tags);

            Assert.True(header.TryAddingText("Customer", "Muster"));
            Assert.False(header.TryAddingText("Street", ""));
            Assert.False(header.TryAddingText("City", null));
            // Flag1 tests bit 0x4 of 0x5, which is set, so it is stored as "1". Flag2 tests bit
            // 0x2, which is clear, so it is stored as "0". Both calls return true.
            Assert.True(header.TryAddingFlagAsBool("Flag1", 0x5, 0x4));
            Assert.True(header.TryAddingFlagAsBool("Flag2", 0x5, 0x2));

            Assert.Same(tags, header.Dictionary);
            Assert.Equal(new[] { "Customer", "Flag1", "Flag2" }, tags.Keys);
            Assert.Equal("1", tags["Flag1"]);
            Assert.Equal("0", tags["Flag2"]);
            Assert.Throws<ArgumentException>(() => header.TryAddingText("", "x"));
        }

        [Fact]
        public void FormatsFloatsInvariantlyAndLeavesNaNOut()
        {
            var tags = new Dictionary<string, string>();
            var header = new XmlProtocolHeaderData(ref tags);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The de-DE culture writes a decimal comma, so the stored "11.7" shows that floats are
            // formatted with the invariant culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(header.TryAddingFloat("CO2max", 11.7f, "F1"));
                Assert.False(header.TryAddingFloat("O2Ref", float.NaN, "F1"));
                // float.MinValue is refused in the same way as NaN.
                Assert.False(header.TryAddingFloat("Draft", float.MinValue, "F2"));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Assert.Equal("11.7", tags["CO2max"]);
            Assert.Single(tags);
        }

        [Fact]
        public void RefusesABadFormat()
        {
            var tags = new Dictionary<string, string>();
            var header = new XmlProtocolHeaderData(ref tags);

            // Each of these three formats throws, and the dictionary is left empty.
            Assert.Throws<ArgumentException>(() => header.TryAddingFloat("T", 1f, "00"));
            Assert.Throws<ArgumentException>(() => header.TryAddingFloat("T", 1f, "FF"));
            Assert.Throws<ArgumentException>(() => header.TryAddingFloat("T", 1f, ""));
            Assert.Empty(tags);
        }
    }
}
