/*
 * Exercises HeatingSystem over a test database: inserting, reading, updating and deleting systems
 * with their dependent rows, and the lookups between internal IDs, shown IDs, identifiers and
 * customer folders. It also covers the export of system fields, the per-system data sheet and the
 * filling of missing shown IDs. Systems are added through TestDatabase.AddSystem, which answers
 * the internal ID, and related rows are inserted with plain SQL to set up the relations the class
 * must follow.
 */
using System;
using System.Globalization;
using System.Threading;
using DalmeRex;
using Obbera.Base;
using Xunit;

namespace DalmeRex.Tests
{
    public class HeatingSystemTests
    {
        [Fact]
        public void Systems_AreInsertedReadUpdatedAndDeletedWithTheirData()
        {
            using (TestDatabase db = new TestDatabase())
            {
                HeatingSystem systems = new HeatingSystem(db.Database);
                string id = db.AddSystem("7", "Berlin", "10115", "Boiler room");
                string other = db.AddSystem("8");
                // The internal ID must be a GUID; Parse throws and fails the test if it is not.
                Guid.Parse(id);
                FieldList details = systems.GetSystemDetails(id, true);
                Assert.Equal("7", details.GetField("SystemIDShown"));
                Assert.Equal("Berlin", details.GetField("City"));
                // An unknown ID answers an empty list.
                Assert.Equal(0, systems.GetSystemDetails("missing", true).Count);

                FieldList change = new FieldList();
                change.AddField("SystemID", id);
                change.AddField("City", "Bern");
                change.AddField("Remark", "Düse = #3# links");    // a '#' in a text is text
                // Empty date and interval fields are not stored as empty: the date becomes today
                // at midnight in invariant G format, and the interval becomes 0.
                change.AddField("InstallDate", "");
                change.AddField("MaintenanceInterval", "");
                Assert.True(systems.Update(change));
                details = systems.GetSystemDetails(id, true);
                Assert.Equal("Bern", details.GetField("City"));
                Assert.Equal("Düse = #3# links", details.GetField("Remark"));
                Assert.Equal(DateTime.Today.ToString("G", CultureInfo.InvariantCulture), details.GetField("InstallDate"));
                Assert.Equal("0", details.GetField("MaintenanceInterval"));

                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                try
                {
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");    // Jet reads a number in the user's format
                    FieldList altitude = new FieldList();
                    altitude.AddField("SystemID", id);
                    // The comma value is converted on the way in and reads back with a point.
                    altitude.AddField("Altitude", "1,5");
                    Assert.True(systems.Update(altitude));
                    Assert.Equal("1.5", systems.GetSystemDetails(id, true).GetField("Altitude"));
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }

                // These are dependent rows of the system, plus a task of the other system that
                // must survive the delete.
                db.Sql("INSERT INTO TASK (TaskID, SystemID, ReplikID) VALUES (@p0, @p1, @p2)", "T1", id, "rT1");
                db.Sql("INSERT INTO TASK (TaskID, SystemID, ReplikID) VALUES (@p0, @p1, @p2)", "T2", other, "rT2");
                db.Sql("INSERT INTO MEASUREMENT (MeasurementID, SystemID, ReplikID) VALUES (@p0, @p1, @p2)", "M1", id, "rM1");
                db.Sql("INSERT INTO SystemData (SystemDataID, SystemID, ReplikID) VALUES (@p0, @p1, @p2)", "D1", id, "rD1");
                // Delete removes the system with its tasks, measurements and system data, leaves
                // the other system and its task, and logs exactly one DeletedID row per table
                // name.
                systems.Delete(id);
                Assert.Equal(other, db.Scalar("SELECT SystemID FROM SYSTEM"));
                Assert.Equal("T2", db.Scalar("SELECT TaskID FROM TASK"));
                Assert.Equal(0, db.Database.GetNumberOfRows("MEASUREMENT") + db.Database.GetNumberOfRows("SystemData"));
                foreach (string table in new[] { "Task", "SystemData", "Measurement", "System" })
                    Assert.Equal(1, (int)db.Scalar("SELECT COUNT(*) FROM DeletedID WHERE TableName = @p0", table));
            }
        }

        [Fact] // a database not yet updated has no SystemIDShown column
        public void IsSystemIDShownUsed_ShowsAQueryErrorAndAnswersUsed()
        {
            using (TestDatabase db = new TestDatabase(update: false))
            using (MessageBoxes boxes = new MessageBoxes())
            {
                // Without the column the query fails, one box is shown and the ID is answered as
                // used.
                Assert.True(new HeatingSystem(db.Database).IsSystemIDShownUsed("1"));
                Assert.Single(boxes.Texts);
            }
        }

        [Fact]
        public void SystemIDServices_ProposeCheckAndLookUpIDs()
        {
            using (TestDatabase db = new TestDatabase())
            {
                HeatingSystem systems = new HeatingSystem(db.Database);
                // With no systems the proposal is 1. After 5 and 10 it is 11, the highest number
                // plus one, where text order would have ranked 5 above 10.
                Assert.Equal("1", systems.GetNextSystemID());
                db.AddSystem("5");
                string id10 = db.AddSystem("10", identifier: "Roof");
                Assert.Equal("11", systems.GetNextSystemID());    // by number, not by text
                Assert.True(systems.AllSystemIDNumeric());

                string idAbc = db.AddSystem("abc", identifier: "Cellar");
                Assert.False(systems.AllSystemIDNumeric());
                string proposal = systems.GetNextSystemID();    // not all numbers: a free random number
                int.Parse(proposal);
                // The random proposal parses as an integer and is not yet shown by any system.
                Assert.False(systems.IsSystemIDShownUsed(proposal));

                Assert.True(systems.IsSystemIDUsed(id10));
                // Lookups by shown ID and identifier ignore case. Lookups that find nothing answer
                // their input, except GetLastChange, which answers DateTime.MinValue.
                Assert.True(systems.IsSystemIDShownUsed("ABC"));
                Assert.False(systems.IsSystemIDShownUsed("11"));
                Assert.True(systems.IsSystemIdentifierUsed("cellar"));
                Assert.Equal(idAbc, systems.GetSystemIDFromFolder("CELLAR"));
                Assert.Equal("nowhere", systems.GetSystemIDFromFolder("nowhere"));
                Assert.Equal(id10, systems.GetSystemIDFromShownID("10"));
                Assert.Equal("99", systems.GetSystemIDFromShownID("99"));
                Assert.Equal("10", systems.GetSystemIDShown(id10));
                Assert.Equal("missing", systems.GetSystemIDShown("missing"));
                Assert.Equal(id10, systems.GetSystemIDSingle("10"));
                // The LastChange of a system just added lies within the last minute.
                Assert.InRange(systems.GetLastChange(id10), DateTime.Now.AddMinutes(-1), DateTime.Now.AddSeconds(1));
                Assert.Equal(DateTime.MinValue, systems.GetLastChange("missing"));

                // A customer with internal ID C1 and shown ID F1 now owns the system shown as 10;
                // the other two have no customer, and the count expects one.
                db.Sql("INSERT INTO CUSTOMER (CustomerID, CustomerIDShown, ReplikID) VALUES (@p0, @p1, @p2)", "C1", "F1", "r");
                db.Sql("UPDATE SYSTEM SET CustomerID = @p0 WHERE SystemID = @p1", "C1", id10);
                Assert.Equal(1, systems.GetNumberOfSystemsWithoutNoname());
                // IsSystemIDShownUsedFolder takes the internal customer ID. The other folder
                // lookups take the customer's shown ID, matched regardless of case, together with
                // a system's identifier or shown ID.
                Assert.True(systems.IsSystemIDShownUsedFolder("C1", "10"));
                Assert.False(systems.IsSystemIDShownUsedFolder("C1", "5"));
                Assert.True(systems.IsSystemIDFolderUsed("f1", "roof"));
                Assert.True(systems.IsSystemIDFolderIDUsed("F1", "10"));
                Assert.Equal(id10, systems.GetSystemIDFolderLocation("F1", "Roof"));
                // A system outside the folder gives -, and GetSystemID for an unknown folder
                // answers the shown ID passed in.
                Assert.Equal("-", systems.GetSystemIDFolderLocation("F1", "Cellar"));
                Assert.Equal(id10, systems.GetSystemID("F1", "10"));
                Assert.Equal("10", systems.GetSystemID("F2", "10"));
            }
        }

        [Fact]
        public void FillSystemData_ExportsPrefixedFieldsAndTheCityLine()
        {
            using (TestDatabase db = new TestDatabase())
            {
                HeatingSystem systems = new HeatingSystem(db.Database);
                FieldList data = new FieldList();
                // Exported names are the column names prefixed with System. CityComplete joins zip
                // and city with a space, and LastChange and ReplikID are not exported.
                systems.FillSystemData(db.AddSystem("3", "Berlin", "10115"), data, true);
                Assert.Equal("3", data.GetField("SystemSystemIDShown"));
                Assert.Equal("Berlin", data.GetField("SystemCity"));
                Assert.Equal("10115 Berlin", data.GetField("SystemCityComplete"));
                Assert.False(data.IsAvailable("SystemLastChange") || data.IsAvailable("SystemReplikID"));

                FieldList noZip = new FieldList();
                // Without a zip code, CityComplete is the city alone with no leading space.
                systems.FillSystemData(db.AddSystem("4", "Bern"), noZip, true);
                Assert.Equal("Bern", noZip.GetField("SystemCityComplete"));
            }
        }

        [Fact]
        public void DataSheet_IsWrittenAsXMLAndReadBack()
        {
            using (TestDatabase db = new TestDatabase())
            {
                HeatingSystem systems = new HeatingSystem(db.Database);
                string id = db.AddSystem("1");
                FieldList sheet = new FieldList();
                // Values with XML special characters and an apostrophe must come back unchanged
                // from the stored sheet.
                sheet.AddField("Burner", "A & B <2>");
                sheet.AddField("Note", "it's new");
                Assert.Equal(DatabaseError.NoError, systems.SetDataSheet(id, sheet));

                FieldList read = new FieldList();
                systems.GetDataSheet(id, read);
                Assert.Equal("A & B <2>", read.GetField("Burner"));
                Assert.Equal("it's new", read.GetField("Note"));
                // A system without a sheet adds no fields to the list passed in.
                FieldList none = new FieldList();
                systems.GetDataSheet(db.AddSystem("2"), none);
                Assert.Equal(0, none.Count);
            }
        }

        [Fact]
        public void SetSystemIDShown_ShowsTheSystemIDOfOldRecords()
        {
            using (TestDatabase db = new TestDatabase())
            {
                // The row is inserted with no shown ID and no LastChange; afterwards it has its
                // SystemID as the shown ID and a LastChange value.
                db.Sql("INSERT INTO SYSTEM (SystemID, ReplikID) VALUES (@p0, @p1)", "OLD-1", "r1");
                new HeatingSystem(db.Database).SetSystemIDShown();
                Assert.Equal("OLD-1", db.Scalar("SELECT SystemIDShown FROM SYSTEM"));
                Assert.Equal(1, (int)db.Scalar("SELECT COUNT(*) FROM SYSTEM WHERE LastChange IS NOT NULL"));
            }
        }
    }
}
