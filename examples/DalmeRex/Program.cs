/*
 * Runs DalmeRex end to end in a fresh folder. It opens an empty database file and updates its
 * tables, then writes and reads settings. It inserts, changes, searches for and deletes heating
 * systems, then makes a full backup, adds one more system and restores, printing each result. Main
 * never calls Application.Run, so the Windows Forms timer only ticks while a modal message box
 * pumps messages. Each tick presses that box's first button, so the run needs no user.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalmeRex;
using Obbera.Base;
using Obbera.Base.Log;

// DalmeRex in short: a new database, settings, heating systems, backup and restore.
// Run under a display (xvfb-run -a mono DalmeRexExample.exe [folder]): DalmeRex reports through message boxes, which
// this example answers itself and prints.
class Program
{
    static void Main(string[] args)
    {
        // The first argument names the folder; without one a folder under the temp path is used.
        // Either way it is deleted with all its contents first.
        string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "DalmeRexExample");
        if (Directory.Exists(folder))
            Directory.Delete(folder, true);
        Directory.CreateDirectory(folder);
        string file = Path.Combine(folder, "Analyser.mdb");
        File.Create(file).Dispose();    // an empty database file gets DalmeRex's schema when it is opened

        Timer answer = new Timer { Interval = 100 };
        answer.Tick += (sender, e) => AnswerMessageBoxes();
        answer.Start();

        Database database = new Database();
        // Only log entries numbered 9100 of error type are printed; all others are dropped.
        database.LogMessage += (sender, e) => { if (e.Number == 9100 && e.Type == LogType.OBBERA_ERROR) Console.WriteLine("  log: " + e.Text); };
        Console.WriteLine("connectJET: " + database.connectJET(file));
        database.UpdateTables();

        Config config = new Config(database);
        config.OwnerCompany = "Heating & Co";
        config.BackupDirectory = Path.Combine(folder, "Backup");
        config.setValue("Example.Greeting", "hello");
        config.IsSystemIDNumeric = true;
        Console.WriteLine("settings: OwnerCompany=" + config.OwnerCompany + ", Example.Greeting=" + config.getValue("Example.Greeting", "")
            + ", System.IsNumeric=" + config.IsSystemIDNumeric + ", LastFullBackup=" + config.LastFullBackup.ToString("yyyy-MM-dd"));

        HeatingSystem systems = new HeatingSystem(database);
        // Each result pairs the record's SystemID (index 0), which Update, FillSystemData and
        // Delete take, with the shown ID (index 1).
        string[] first = Insert(systems, "Boiler room", "Berlin", "10115");
        string[] second = Insert(systems, "Cellar", "Bern", "3011");
        string[] third = Insert(systems, "Roof", "Hamburg", "20095");

        // The change names its record by SystemID next to the field to set.
        FieldList change = new FieldList();
        change.AddField("SystemID", first[0]);
        change.AddField("City", "Berlin-Mitte");
        Console.WriteLine("update: " + systems.Update(change));
        FieldList report = new FieldList();
        systems.FillSystemData(first[0], report, true);
        Console.WriteLine("system " + systems.GetSystemIDShown(first[0]) + ": " + report.GetField("SystemIdentifier") + ", " + report.GetField("SystemCityComplete"));
        Console.WriteLine("shown ID 2 is the Cellar: " + (systems.GetSystemIDFromShownID("2") == second[0]) + "; next ID " + systems.GetNextSystemID());

        FieldList filter = new FieldList();
        // After the update above the cities are Berlin-Mitte, Bern and Hamburg; the first two
        // start with Ber.
        filter.AddField("City", "Ber*");
        DataTable found = database.FillDataSet("SYSTEM", filter, false, false).Tables[0];
        Console.WriteLine("search City LIKE 'Ber*': " + string.Join(", ", found.Rows.Cast<DataRow>().Select(r => r["SystemIDShown"] + " " + r["City"])));

        systems.Delete(third[0]);
        Console.WriteLine("deleted system " + third[1] + ": " + database.GetNumberOfRows("SYSTEM") + " systems, " + database.GetNumberOfRows("DeletedID") + " in DeletedID");

        // The backup goes to the BackupDirectory set in the settings above, and the loop lists the
        // .fdb files there.
        database.FullBackup();
        foreach (string backup in Directory.GetFiles(config.BackupDirectory, "*.fdb"))
            Console.WriteLine("backup file: " + backup + " (" + new FileInfo(backup).Length + " bytes)");
        Console.WriteLine("backup necessary: " + database.BackupNecessary());

        // The Garage is added after the backup, so the row counts before and after Restore show
        // what Restore put back.
        Insert(systems, "Garage", "Bremen", "28195");
        Console.WriteLine("before restore: " + database.GetNumberOfRows("SYSTEM") + " systems");
        database.Restore();
        Console.WriteLine("after restore: " + database.GetNumberOfRows("SYSTEM") + " systems");
        Console.WriteLine("disconnect: " + database.disconnect());
    }

    /// <summary>
    /// After Insert, SystemID and SystemIDShown are read back from the same FieldList, which Insert
    /// fills in.
    /// </summary>
    static string[] Insert(HeatingSystem systems, string identifier, string city, string zip)
    {
        FieldList fields = new FieldList();
        fields.AddField("SystemID", systems.GetNextSystemID());    // the shown ID; Insert gives the record a new GUID
        fields.AddField("Identifier", identifier);
        fields.AddField("City", city);
        fields.AddField("ZIPCode", zip);
        DatabaseError result = systems.Insert(fields);
        Console.WriteLine("insert " + identifier + ": " + result + ", shown ID " + fields.GetField("SystemIDShown"));
        return new string[] { fields.GetField("SystemID"), fields.GetField("SystemIDShown") };
    }

    /// <summary>Prints each open message box and presses its first button (OK, or Yes).</summary>
    static void AnswerMessageBoxes()
    {
        // ToArray copies the matches first, because pressing a button closes the box and changes
        // OpenForms while it is being enumerated.
        foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
        {
            // The message text is read by reflection from a private field; if that field is
            // missing, the caption is printed instead.
            FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            Console.WriteLine("  message box: " + (text != null ? text.GetValue(box) : box.Text));
            box.Controls.OfType<Button>().First().PerformClick();
        }
    }
}
