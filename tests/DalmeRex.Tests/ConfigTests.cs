/*
 * Exercises Config against a fresh test database: plain and long settings with their per-user,
 * per-machine and default fallbacks, the box shown when a setting cannot be stored, typed
 * properties built on those settings, the numeric ID policy that checks existing rows, a
 * culture-dependent flag, owner data and formula columns. Each test opens its own TestDatabase in
 * a using block and builds Config on that database. Tests that change the thread's UI culture put
 * it back in finally.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DalmeRex;
using Obbera.Base;
using Xunit;
using ZenlaLix;

namespace DalmeRex.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void Settings_AreReadPerUserThenPerMachineThenDefault_ShortAndLong()
        {
            using (TestDatabase db = new TestDatabase())
            {
                Config config = new Config(db.Database);
                // With no row for the key, the default passed in is answered; after a machine-wide
                // write, the per-user read falls back to the machine value.
                Assert.Equal("default", config.getValue("Greeting", "default"));
                Assert.Equal(0, config.setValueMachine("Greeting", "machine"));
                Assert.Equal("machine", config.getValue("Greeting", "default"));

                // A per-user write hides the machine value for getValue, and getValueMachine is
                // expected to answer it too; the count then expects two rows whose key ends in
                // Greeting, one per write, so neither write replaced the other.
                Assert.Equal(0, config.setValue("Greeting", "it's me"));
                Assert.Equal("it's me", config.getValue("Greeting", "default"));
                Assert.Equal("it's me", config.getValueMachine("Greeting", "default"));
                Assert.Equal(2, (int)db.Scalar("SELECT COUNT(*) FROM CONFIG WHERE ConfigKey LIKE @p0", "%Greeting"));

                string text = string.Concat(Enumerable.Repeat("0123456789ABCDEF", 320));    // 5,120 hex characters
                Stopwatch watch = Stopwatch.StartNew();
                Assert.Equal(0, config.setValueLong("Notes", text));
                // The long write must finish within 2000 ms, and both the per-user and the machine
                // read must return the text unchanged.
                Assert.InRange(watch.ElapsedMilliseconds, 0, 2000);
                Assert.Equal(text, config.getValueLong("Notes", ""));
                Assert.Equal(text, config.getValueLongMachine("Notes", ""));
                Assert.Equal(0, config.setValueLong("Serials", "0123"));    // a long value is text, even where it looks like a number
                Assert.Equal("0123", config.getValueLong("Serials", ""));
                // Writing null as a long value is accepted with 0, and a key never written answers
                // its default.
                Assert.Equal(0, config.setValueLong("Notes", null));
                Assert.Equal("none", config.getValueLong("Other", "none"));
            }
        }

        [Fact] // a setting that cannot be stored
        public void SetValue_ShowsError3000WithTheKey_WhenTheSettingCannotBeStored()
        {
            using (TestDatabase db = new TestDatabase())
            using (MessageBoxes boxes = new MessageBoxes())
            {
                // With CONFIG dropped the write cannot be stored: setValue answers 1, exactly one
                // box names the key, and a read falls back to the default instead of failing.
                db.Sql("DROP TABLE CONFIG");
                Config config = new Config(db.Database);
                Assert.Equal(1, config.setValue("Greeting", "hello"));
                Assert.Equal(new[] { "The setting Greeting could not be saved." }, boxes.Texts);
                Assert.Equal("default", config.getValue("Greeting", "default"));
            }
        }

        [Fact]
        public void TypedSettings_StoreTheirValues_AndFallBackAsTheCodeSays()
        {
            using (TestDatabase db = new TestDatabase())
            {
                Config config = new Config(db.Database);
                // The date is kept under the machine key Backup.LastFull as month-first text with
                // a 24-hour clock, and it reads back to the same second.
                config.LastFullBackup = new DateTime(2024, 5, 6, 7, 8, 9);
                Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 9), config.LastFullBackup);
                Assert.Equal("05/06/2024 07:08:09", config.getValueMachine("Backup.LastFull", ""));

                // Unset typed settings answer their defaults: Standard for the colour scheme and
                // NewestWins for the sync strategy.
                Assert.Equal(ColorSchemeType.Standard, config.ColorSchemeType);
                config.ColorSchemeType = ColorSchemeType.Office2007Blue;
                Assert.Equal(ColorSchemeType.Office2007Blue, config.ColorSchemeType);
                Assert.Equal(SyncConflict.NewestWins, config.SyncStrategie);

                // Only the old key is written; Connection350 is expected to read its value 64 as a
                // USB serial adapter at address 10.
                config.setValue("Instrument.SerialPort", "64");    // the old setting
                Obbera350Connection connection = config.Connection350;
                Assert.Equal(Obbera350ConnectionType.USBSerialAdapter, connection.Type);
                Assert.Equal(10, connection.Address);

                // Bounds far larger than the screen come back with the working area's size, and
                // the left edge moves from -50 to the working area's X.
                config.MainWindowBounds = new Rectangle(-50, 20, 100000, 100000);
                Assert.Equal(SystemInformation.WorkingArea.Size, config.MainWindowBounds.Size);
                Assert.Equal(SystemInformation.WorkingArea.X, config.MainWindowBounds.X);

                // Each list is read, extended and assigned back; the next read keeps the entries
                // in the order they were added.
                CalibrationGasList gases = config.ComplianceTestCalibrationGases;
                gases.Add("CO 100 ppm");
                gases.Add("NO 50 ppm");
                config.ComplianceTestCalibrationGases = gases;
                Assert.Equal(new[] { "CO 100 ppm", "NO 50 ppm" }, config.ComplianceTestCalibrationGases);
                ComplianceTestingFuelList fuels = config.ComplianceTestFuelList;
                fuels.Add("Natural gas");
                config.ComplianceTestFuelList = fuels;
                Assert.Equal(new[] { "Natural gas" }, config.ComplianceTestFuelList);
            }
        }

        [Fact] // the ID policy is refused while an ID is no number
        public void NumericIDPolicy_IsRefused_WhileAShownIDIsNoNumber()
        {
            using (TestDatabase db = new TestDatabase())
            {
                Config config = new Config(db.Database);
                // A system shown as A1 and a customer shown as Folder make both switches refuse
                // true, so the reads stay false.
                string id = db.AddSystem("A1");
                db.Sql("INSERT INTO CUSTOMER (CustomerID, CustomerIDShown, ReplikID) VALUES (@p0, @p1, @p2)", "C", "Folder", "r");
                config.IsSystemIDNumeric = true;
                config.IsCustomerIDNumeric = true;
                Assert.False(config.IsSystemIDNumeric);
                Assert.False(config.IsCustomerIDNumeric);

                // Once the only system is deleted and every customer shows 17, the same writes are
                // taken.
                new HeatingSystem(db.Database).Delete(id);
                db.Sql("UPDATE CUSTOMER SET CustomerIDShown = @p0", "17");
                config.IsSystemIDNumeric = true;
                config.IsCustomerIDNumeric = true;
                Assert.True(config.IsSystemIDNumeric);
                Assert.True(config.IsCustomerIDNumeric);
            }
        }

        [Fact] // Location
        public void ShowOffsetFactor_IsOnInChinese()
        {
            using (TestDatabase db = new TestDatabase())
            {
                Config config = new Config(db.Database);
                // The UI culture is saved and restored in finally, so a failed assert cannot leave
                // zh-CN behind for later tests on this thread.
                CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
                try
                {
                    // The flag follows the UI culture: it is off for en-US and on for zh-CN.
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                    Assert.False(config.ShowOffsetFactor);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh-CN");
                    Assert.True(config.ShowOffsetFactor);
                }
                finally
                {
                    Thread.CurrentThread.CurrentUICulture = culture;
                }
            }
        }

        [Fact]
        public void OwnerData_AndFormulaColumns()
        {
            using (TestDatabase db = new TestDatabase())
            {
                Config config = new Config(db.Database);
                config.OwnerCompany = "Heating & Co";
                config.OwnerCity = "Berlin";
                FieldList owner = new FieldList();
                // FillOwnerData adds eight fields whether they are set or not; an owner value that
                // was never written comes out as an empty string.
                config.FillOwnerData(owner);
                Assert.Equal(8, owner.Count);
                Assert.Equal("Heating & Co", owner.GetField("OwnerCompany"));
                Assert.Equal("Berlin", owner.GetField("OwnerCity"));
                Assert.Equal("", owner.GetField("OwnerEmail"));

                // Formulas are keyed by a number and a name. GetAdditionalColumns(3) answers the
                // names under 3 sorted, Alpha before Zeta although Zeta was written first. It
                // skips names under 4 and answers an empty list for a number with none.
                config.setValueLongMachine("Formula.3.Zeta", "a*b");
                config.setValueLongMachine("Formula.3.Alpha", "c");
                config.setValueLongMachine("Formula.4.Other", "d");
                Assert.Equal(new[] { "Alpha", "Zeta" }, config.GetAdditionalColumns(3));
                Assert.Empty(config.GetAdditionalColumns(5));
            }
        }
    }
}
