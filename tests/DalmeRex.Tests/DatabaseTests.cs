/*
 * Exercises Database on Jet files opened through TestDatabase and, in one test, on a SQL Server
 * connection. The tests cover connecting and disconnecting with their error codes and log entries,
 * wildcard and prefix searches, typed row reading and insert building, deletes logged in DeletedID
 * and their purge, schema updates, and repair, full and incremental backup and restore.
 * MessageBoxes collects the texts of boxes shown while it is open, so a test can expect an exact
 * list of messages, or none. Tests that need a database not yet brought to the current layout pass
 * update: false.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using DalmeRex;
using Obbera.Base;
using Xunit;

namespace DalmeRex.Tests
{
    public class DatabaseTests
    {
        [Fact]
        public void ConnectJET_OpensANewDatabaseWithTheSchema_AndDisconnects()
        {
            // Opened without the schema update, the new file still has an empty SYSTEM table, and
            // the state change is logged as entry 9100 ending with the old and new state.
            using (TestDatabase db = new TestDatabase(update: false))
            {
                Assert.Equal(ConnectionState.Open, db.Database.Connection.State);
                Assert.Equal(DatabaseType.JET, db.Database.Type);
                Assert.Equal(0, db.Database.GetNumberOfRows("SYSTEM"));
                Assert.Contains(db.Log, e => e.Number == 9100 && e.Text.EndsWith("from Closed to Open"));
                // A second connect on an open connection is refused and leaves the connection
                // open.
                Assert.Equal(DatabaseError.AlreadyConnected, db.Database.connectJET(db.File));

                // The first disconnect succeeds and logs Open to Closed; a second one answers
                // NotConnected.
                Assert.Equal(DatabaseError.NoError, db.Database.disconnect());
                Assert.Contains(db.Log, e => e.Number == 9100 && e.Text.EndsWith("from Open to Closed"));
                Assert.Equal(DatabaseError.NotConnected, db.Database.disconnect());
            }
        }

        [Fact] // a file that is no database, and no file
        public void ConnectJET_ShowsTheErrorAndAnswersCannotOpen_ForAFileThatIsNoDatabase()
        {
            // A temporary file of 4096 x characters exists but is not a Jet database.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, new string('x', 4096));
            using (MessageBoxes boxes = new MessageBoxes())
            {
                // Each failed open answers CannotOpen and adds one box: for the bad file only the
                // count is checked, and the missing file gets a fixed text as the second box.
                Assert.Equal(DatabaseError.CannotOpen, new Database().connectJET(file));
                Assert.Single(boxes.Texts);
                Assert.Equal(DatabaseError.CannotOpen, new Database().connectJET(file + ".missing"));
                Assert.Equal("Database file does not exist", boxes.Texts[1]);
            }
            File.Delete(file);
        }

        [Fact]
        public void ConnectSQL_CreatesTheDatabaseOnceWithTheCurrentLayout()
        {
            // A new instance name per run gives a fresh folder under the temp path, which finally
            // deletes with everything in it.
            string instance = "Test" + Guid.NewGuid().ToString("N");
            string folder = Path.Combine(Path.GetTempPath(), "SqlServerStandIn", "server_" + instance);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The using wraps the whole try statement, so the collected boxes are disposed only
            // after finally has restored the culture and deleted the folder.
            using (MessageBoxes boxes = new MessageBoxes())    // SQL errors are shown in boxes
            try
            {
                // German culture makes the comma the decimal separator, so the altitude 1,5 below
                // is in the user's format and must be stored as 1.5.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                Database first = new Database();
                Assert.Equal(DatabaseError.NoError, first.ConnectSQL("server", instance, "Analyser", Path.Combine(folder, "x.mdb")));
                Assert.Equal(DatabaseType.SQLServer, first.Type);
                // On SQL Server UpdateTables throws rather than changing the schema.
                Assert.Throws<NotImplementedException>(() => first.UpdateTables());
                HeatingSystem systems = new HeatingSystem(first);
                DbCommand alter = first.Connection.CreateCommand();

                FieldList fields = new FieldList();
                fields.AddField("SystemID", "1");    // the shown ID
                fields.AddField("Altitude", "1,5");    // the user's format; SQL Server takes the invariant one
                Assert.Equal(DatabaseError.NoError, systems.Insert(fields));

                // RemoveOldDeletedID compares DeleteTime with a US date text: SQL Server compares them as dates
                alter.CommandText = "INSERT INTO DeletedID (ReplikID, TableName, DeleteTime) VALUES (@old, @table, @oldTime), (@recent, @table, @recentTime)";
                // Parameters are added by name. The old row's time is a fixed date in 2000 and the
                // recent one is the connection's current timestamp, so only the recent row may
                // survive the purge.
                foreach (var value in new[] { Tuple.Create("@old", "old"), Tuple.Create("@table", "Task"), Tuple.Create("@oldTime", "12/31/2000 10:00:00"), Tuple.Create("@recent", "recent"), Tuple.Create("@recentTime", first.CurrentTimestamp) })
                {
                    DbParameter parameter = alter.CreateParameter();
                    parameter.ParameterName = value.Item1;
                    parameter.Value = value.Item2;
                    alter.Parameters.Add(parameter);
                }
                alter.ExecuteNonQuery();
                first.RemoveOldDeletedID();
                Assert.Equal(1, first.GetNumberOfRows("DeletedID"));
                first.disconnect();

                Database second = new Database();    // CREATE DATABASE fails now (it exists); the data stays
                Assert.Equal(DatabaseError.NoError, second.ConnectSQL("server", instance, "Analyser", Path.Combine(folder, "x.mdb")));
                // Read through a new connection, the altitude comes back as 1.5, so the comma
                // value was converted on the way in.
                Assert.Equal("1.5", new HeatingSystem(second).GetSystemDetails(fields.GetField("SystemID"), true).GetField("Altitude"));
                new HeatingSystem(second).Delete(fields.GetField("SystemID"));
                Assert.Equal(0, second.GetNumberOfRows("SYSTEM"));
                // No box was shown in the whole run, including the second connect whose CREATE
                // DATABASE fails.
                Assert.Empty(boxes.Texts);
                second.disconnect();
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FillDataSet_SearchesWithWildcardsExactlyOrByPrefix()
        {
            using (TestDatabase db = new TestDatabase())
            {
                db.AddSystem("1", "Berlin");
                db.AddSystem("2", "Bern");
                db.AddSystem("3", "Hamburg");
                db.AddSystem("4", "O'Berlin");

                // The lambda searches City with the given flags, checks that the data set is named
                // Tabelle, and joins the found cities in sorted order so the result does not
                // depend on row order.
                Func<string, bool, bool, string> search = (city, exact, prefix) =>
                {
                    FieldList filter = new FieldList();
                    filter.AddField("City", city);
                    filter.AddField("Street", "");    // empty: no condition
                    DataSet set = db.Database.FillDataSet("SYSTEM", filter, exact, prefix);
                    Assert.Equal("Tabelle", set.DataSetName);
                    return string.Join(",", set.Tables[0].Rows.Cast<DataRow>().Select(r => (string)r["City"]).OrderBy(c => c));
                };
                // ? stands for one character and * for any rest: B?r* finds Berlin and Bern but
                // not O'Berlin, whose first letter is O, nor Hamburg.
                Assert.Equal("Berlin,Bern", search("B?r*", false, false));
                // With the prefix flag, ber matches at the start of a city regardless of case.
                // Without wildcards or flags the same text matches nothing, not even as part of
                // Berlin, and the exact flag matches whole values only.
                Assert.Equal("Berlin,Bern", search("ber", false, true));
                Assert.Equal("", search("ber", false, false));
                Assert.Equal("Bern", search("bern", true, false));
                // An apostrophe in the pattern does not break the query, and umlauts match
                // regardless of case both exactly and with a wildcard.
                Assert.Equal("O'Berlin", search("O'*", false, false));
                db.AddSystem("5", "Öhringen");
                Assert.Equal("Öhringen", search("öhringen", true, false));
                Assert.Equal("Öhringen", search("öh*", false, false));
            }
        }

        [Fact]
        public void RowHelpers_ReadTypedValues_CountRows_AndBuildInserts()
        {
            using (TestDatabase db = new TestDatabase())
            {
                // The date is written as current-culture text; the other values are an integer, a
                // double, 1 for the flag column and a string, and City is left NULL.
                db.Sql("INSERT INTO SYSTEM (SystemID, MaintenanceInterval, Altitude, InstallDate, ComplThirdPSameasFolder, Remark) VALUES (@p0, @p1, @p2, @p3, @p4, @p5)",
                    "A", 12, 1.5, new DateTime(2024, 3, 1, 8, 30, 0).ToString("G", CultureInfo.CurrentCulture), 1, "long text");
                DbCommand select = db.Database.Connection.CreateCommand();
                select.CommandText = "SELECT * FROM SYSTEM";
                DbDataReader reader = select.ExecuteReader();
                Assert.True(reader.Read());
                // FillFromDataReader turns each value into invariant text. The double gets a
                // point, the date is month first with a 24-hour clock and the flag is 1, while a
                // NULL column is left out of the list.
                FieldList row = db.Database.FillFromDataReader(reader, true);
                reader.Close();
                Assert.Equal("12", row.GetField("MaintenanceInterval"));
                Assert.Equal("1.5", row.GetField("Altitude"));
                Assert.Equal("03/01/2024 08:30:00", row.GetField("InstallDate"));
                Assert.Equal("1", row.GetField("ComplThirdPSameasFolder"));
                Assert.Equal("long text", row.GetField("Remark"));
                Assert.False(row.IsAvailable("City"));    // NULL

                Assert.Equal(1, db.Database.GetNumberOfRows("SYSTEM"));
                // A table that does not exist counts as zero rows instead of failing.
                Assert.Equal(0, db.Database.GetNumberOfRows("NoSuchTable"));

                FieldList fields = new FieldList();
                fields.AddField("City", "O'Hara");
                fields.AddField("Street", "");
                fields.AddField("OffsetFactorDefault", "1");
                // In the expected start, the empty Street and OffsetFactorDefault are left out,
                // City is quoted with its apostrophe doubled, and LastChange and ReplikID follow
                // it. A list with no fields throws a plain Exception.
                string insert = db.Database.MakeInsert("CUSTOMER", fields);
                Assert.StartsWith("INSERT INTO CUSTOMER (City,LastChange,ReplikID) VALUES ('O''Hara','", insert);
                Assert.Throws<Exception>(() => db.Database.MakeInsert("CUSTOMER", new FieldList()));
            }
        }

        [Fact]
        public void Delete_LogsTheReplikID_AndOldEntriesArePurged()
        {
            using (TestDatabase db = new TestDatabase())
            {
                string id = db.AddSystem("1");
                // The row's ReplikID, not its SystemID, is what lands in DeletedID, together with
                // the table name as passed.
                string replikID = (string)db.Scalar("SELECT ReplikID FROM SYSTEM");
                Assert.Equal(0, db.Database.Delete("System", "SystemID", id));
                Assert.Equal(0, db.Database.GetNumberOfRows("SYSTEM"));
                Assert.Equal("System", db.Scalar("SELECT TableName FROM DeletedID WHERE ReplikID = @p0", replikID));
                // Deleting an ID that does not exist answers 1 and writes no DeletedID row, so the
                // count stays at one.
                Assert.Equal(1, db.Database.Delete("System", "SystemID", "missing"));
                Assert.Equal(1, db.Database.GetNumberOfRows("DeletedID"));

                // Both rows are written as current-culture text. The purge drops the row 91 days
                // old and keeps the one 89 days old, which leaves it and the entry from the delete
                // above.
                db.Sql("INSERT INTO DeletedID (ReplikID, TableName, DeleteTime) VALUES (@p0, @p1, @p2)", "old", "Task",
                    DateTime.Now.AddDays(-91).ToString("G", CultureInfo.CurrentCulture));
                db.Sql("INSERT INTO DeletedID (ReplikID, TableName, DeleteTime) VALUES (@p0, @p1, @p2)", "recent", "Task",
                    DateTime.Now.AddDays(-89).ToString("G", CultureInfo.CurrentCulture));
                db.Database.RemoveOldDeletedID();
                Assert.Equal(2, db.Database.GetNumberOfRows("DeletedID"));
                Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM DeletedID WHERE ReplikID = @p0", "old"));
            }
        }

        [Fact]
        public void UpdateTables_AddsTablesAndColumns_AndFillsTheShownIDs()
        {
            using (TestDatabase db = new TestDatabase(update: false))
            {
                // Rows written before the update have no shown ID; UpdateTables copies each
                // internal ID into the new shown-ID column.
                db.Sql("INSERT INTO SYSTEM (SystemID, ReplikID) VALUES (@p0, @p1)", "S1", "r1");
                db.Sql("INSERT INTO CUSTOMER (CustomerID, ReplikID) VALUES (@p0, @p1)", "C1", "r2");
                db.Database.UpdateTables();
                Assert.Equal("S1", db.Scalar("SELECT SystemIDShown FROM SYSTEM"));
                Assert.Equal("C1", db.Scalar("SELECT CustomerIDShown FROM CUSTOMER"));
                // The queries below succeed only if the SystemData table and the new columns
                // exist; they also expect the existing system to get no altitude or fuel type
                // above zero.
                Assert.Equal(0, db.Database.GetNumberOfRows("SystemData"));
                Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM SYSTEM WHERE Altitude > 0 OR ComplFuelType > 0"));
                Assert.Equal(0, (int)db.Scalar("SELECT COUNT(*) FROM TASK WHERE Signature <> @p0 OR TaskZone <> @p0", ""));

                // Running the update again neither fails nor changes the data.
                db.Database.UpdateTables();    // a second run changes nothing
                Assert.Equal(1, db.Database.GetNumberOfRows("SYSTEM"));
            }
        }

        [Fact]
        public void Repair_CompactsIntoTheFile_KeepsABackup_AndReconnects()
        {
            using (TestDatabase db = new TestDatabase())
            using (MessageBoxes boxes = new MessageBoxes())
            {
                db.AddSystem("1");
                // Repair leaves the previous file beside it as .BAK, reopens the connection, keeps
                // the row and reports with exactly one box.
                db.Database.Repair();
                Assert.True(File.Exists(db.File + ".BAK"));
                Assert.Equal(ConnectionState.Open, db.Database.Connection.State);
                Assert.Equal(1, db.Database.GetNumberOfRows("SYSTEM"));
                Assert.Equal(new[] { "The database has been repaired." }, boxes.Texts);
            }
        }

        [Fact]
        public void FullBackup_WritesTheCompressedDatabaseAndXMLFiles_AndKeepsTheNewestThree()
        {
            using (TestDatabase db = new TestDatabase())
            using (MessageBoxes boxes = new MessageBoxes())
            {
                Config config = new Config(db.Database);
                string backupDir = Path.Combine(db.Folder, "Backup");
                config.BackupDirectory = backupDir;
                File.WriteAllText(Path.Combine(db.Folder, "Protocol.xml"), "<Protocol/>");
                Directory.CreateDirectory(backupDir);
                // Three older backups are in place before the new one is written; their names sort
                // in the order of their time stamps.
                for (int i = 1; i <= 3; i++)
                    File.WriteAllText(Path.Combine(backupDir, "FullBackup2001010100000" + i + ".fdb"), "old");
                int progress = 0;
                // Each Progress event stores GetProgress, so the last value seen must be 100.
                db.Database.Progress += (sender, e) => progress = db.Database.GetProgress();
                db.AddSystem("1");

                db.Database.FullBackup();

                Assert.Equal(new[] { "The backup is complete." }, boxes.Texts);
                Assert.Equal(100, progress);
                Assert.Equal(DateTime.Today, config.LastFullBackup.Date);
                Assert.True(File.Exists(Path.Combine(backupDir, "Protocol.xml")));
                // After the new backup only the three newest .fdb files remain, and the oldest,
                // ending in 01, is gone. No uncompressed .mdb is left beside the newest, and the
                // live database still has its row.
                string[] backups = Directory.GetFiles(backupDir).Where(f => f.EndsWith(".fdb")).OrderBy(f => f).ToArray();
                Assert.Equal(3, backups.Length);
                Assert.DoesNotContain(backups, f => f.EndsWith("01.fdb"));
                Assert.False(File.Exists(backups[2].Replace(".fdb", ".mdb")));
                Assert.Equal(1, db.Database.GetNumberOfRows("SYSTEM"));
            }
        }

        [Fact] // backup folder cannot be made
        public void FullBackup_AsksWhenTheBackupFolderCannotBeReached_AndStopsOnNo()
        {
            using (TestDatabase db = new TestDatabase())
            using (MessageBoxes boxes = new MessageBoxes("No"))
            {
                // A plain file stands where the backup folder's parent should be, so the folder
                // cannot be created.
                string file = Path.Combine(db.Folder, "file");
                File.WriteAllText(file, "");
                new Config(db.Database).BackupDirectory = Path.Combine(file, "Backup");
                // The retry question is shown once and answered No, so the backup stops, and
                // BackupNecessary stays true because no backup was made.
                db.Database.FullBackup();
                Assert.Equal(new[] { "The backup folder cannot be reached. Try again?" }, boxes.Texts);
                Assert.True(db.Database.BackupNecessary());
            }
        }

        [Fact]
        public void IncrementalBackup_CopiesChangedXMLFiles_AndRestoreReturnsTheLastFullBackup()
        {
            using (TestDatabase db = new TestDatabase())
            using (MessageBoxes boxes = new MessageBoxes())
            {
                Config config = new Config(db.Database);
                string backupDir = Path.Combine(db.Folder, "Backup");    // the default
                // A backup is needed until the first full backup has been made.
                Assert.True(db.Database.BackupNecessary());
                db.AddSystem("1");
                db.Database.FullBackup();
                Assert.False(db.Database.BackupNecessary());

                File.WriteAllText(Path.Combine(db.Folder, "Measurement.xml"), "<Measurement/>");
                // The XML file's write time is a minute ahead and the last incremental backup an
                // hour back. The file therefore counts as changed and is copied, and the
                // incremental time moves to now.
                File.SetLastWriteTime(Path.Combine(db.Folder, "Measurement.xml"), DateTime.Now.AddMinutes(1));
                config.LastIncrementalBackup = DateTime.Now.AddHours(-1);
                db.Database.IncrementalBackup();
                Assert.True(File.Exists(Path.Combine(backupDir, "Measurement.xml")));
                Assert.True(config.LastIncrementalBackup > DateTime.Now.AddMinutes(-1));

                // The system added after the full backup is gone after Restore, which reopens the
                // connection on the backed-up data.
                db.AddSystem("2");
                db.Database.Restore();
                Assert.Equal(ConnectionState.Open, db.Database.Connection.State);
                Assert.Equal("1", db.Scalar("SELECT SystemIDShown FROM SYSTEM"));
                Assert.Equal(1, db.Database.GetNumberOfRows("SYSTEM"));
            }
        }
    }
}
