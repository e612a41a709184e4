/*
 * Covers three helpers. FieldList is an ordered name/value list that finds names
 * case-insensitively. Localize.GetText falls back to the key when the resource manager has no text
 * for it. SecureFile compresses and restores a file while reporting progress. The Localize test
 * passes a ResourceManager subclass that returns the same in-memory resource set for every
 * culture, so no resource file is needed.
 */
using System.Globalization;
using System.IO;
using System.Resources;
using System.Threading;
using Obbera.Base;
using Obbera.Crypt;
using Xunit;

namespace ObberaBase.Tests
{
    public class FieldListTests
    {
        [Fact]
        public void KeepsTheOrderAndFindsNamesCaseInsensitively()
        {
            var fields = new FieldList();
            fields.AddField("Name", "Muster");
            fields.AddField("City", null);
            // SetField with an existing name in a different case replaces that field's value and
            // keeps its original spelling. With a new name it appends a field, so Count becomes 3.
            fields.SetField("CITY", "Bonn");
            fields.SetField("ZIP", "53111");

            Assert.Equal(3, fields.Count);
            Assert.Equal("City", fields.GetFieldName(1));
            Assert.Equal("Bonn", fields.GetField("city"));
            Assert.Equal("53111", fields[2]);
            // A name that is not in the list gives an empty string, not null.
            Assert.Equal("", fields.GetField("Street"));
            Assert.True(fields.IsAvailable("NAME"));
            Assert.False(fields.IsAvailable("Street"));

            fields.Clear();
            Assert.Equal(0, fields.Count);
        }
    }

    public class LocalizeTests
    {
        private class Texts : ResourceSet
        {
            public Texts() : base(new MemoryStream(Resource("Key.Hello", "Hallo"))) { }
        }

        private class Manager : ResourceManager
        {
            /// <summary>
            /// Every culture gets the same Texts set, built from one written resource, so only
            /// Key.Hello can be found.
            /// </summary>
            protected override ResourceSet InternalGetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
            {
                return new Texts();
            }
        }

        /// <summary>
        /// ResourceWriter.Generate writes the resource format into the memory stream, and
        /// ResourceSet reads those bytes back.
        /// </summary>
        private static byte[] Resource(string key, string text)
        {
            var stream = new MemoryStream();
            var writer = new ResourceWriter(stream);
            writer.AddResource(key, text);
            writer.Generate();
            return stream.ToArray();
        }

        [Fact]
        public void GivesTheTextOrTheKeyItself()
        {
            var rm = new Manager();
            Assert.Equal("Hallo", Localize.GetText(rm, "Key.Hello"));
            // When no text exists, the key comes back unchanged, including its placeholder.
            Assert.Equal("Key.Missing {0}", Localize.GetText(rm, "Key.Missing {0}"));
        }
    }

    public class SecureFileTests
    {
        [Fact]
        public void CompressedCopyRestoresTheSameBytes()
        {
            string source = Path.GetTempFileName(), packed = Path.GetTempFileName(), restored = Path.GetTempFileName();
            try
            {
                byte[] data = new byte[200000];
                // The data repeats the values 0 to 6, which compresses well, so the packed file
                // must be smaller than the 200000 source bytes.
                for (int i = 0; i < data.Length; i++) data[i] = (byte)(i % 7);
                File.WriteAllBytes(source, data);
                var file = new SecureFile();
                int events = 0;
                file.Progress += (s, e) => events++;

                Assert.True(file.CopyCompress(source, packed));
                // Progress reads 100 after a finished copy, and across both copies the Progress
                // event fires more than twice.
                Assert.Equal(100, file.GetProgress());
                Assert.True(new FileInfo(packed).Length < data.Length);
                Assert.True(file.CopyDecompress(packed, restored));
                Assert.Equal(data, File.ReadAllBytes(restored));
                Assert.True(events > 2);
                // A missing source makes CopyCompress return false rather than throw.
                Assert.False(file.CopyCompress(source + ".missing", packed));
            }
            finally
            {
                // GetTempFileName created all three files, so all three are deleted even when an
                // assertion fails.
                File.Delete(source); File.Delete(packed); File.Delete(restored);
            }
        }
    }
}
