using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalmeRex;
using Obbera.Base;
using Obbera.Base.Log;
using Xunit;

// One Windows Forms message loop at a time: the tests answer DalmeRex's message boxes on their own thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalmeRex.Tests
{
    /// <summary>A new database file in its own folder, connected the way the program connects (connectJET, UpdateTables).</summary>
    public sealed class TestDatabase : IDisposable
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "DalmeRexTests", Guid.NewGuid().ToString("N"));
        public readonly string File;
        public readonly Database Database = new Database();
        public readonly List<LogEventArgs> Log = new List<LogEventArgs>();

        public TestDatabase(bool update = true)
        {
            Directory.CreateDirectory(Folder);
            File = Path.Combine(Folder, "Analyser.mdb");
            System.IO.File.Create(File).Dispose();
            Database.LogMessage += (sender, e) => Log.Add(e);
            Assert.Equal(DatabaseError.NoError, Database.connectJET(File));
            if (update)
                Database.UpdateTables();
        }

        public int Sql(string sql, params object[] values)
        {
            return Command(sql, values).ExecuteNonQuery();
        }

        public object Scalar(string sql, params object[] values)
        {
            return Command(sql, values).ExecuteScalar();
        }

        private DbCommand Command(string sql, object[] values)
        {
            DbCommand command = Database.Connection.CreateCommand();
            command.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                DbParameter parameter = command.CreateParameter();
                parameter.ParameterName = "@p" + i;
                parameter.Value = values[i];
                command.Parameters.Add(parameter);
            }
            return command;
        }

        /// <summary>Inserts a heating system through HeatingSystem.Insert; returns its SystemID (a GUID).</summary>
        public string AddSystem(string shownID, string city = "", string zip = "", string identifier = "")
        {
            FieldList fields = new FieldList();
            fields.AddField("SystemID", shownID);
            fields.AddField("City", city);
            fields.AddField("ZIPCode", zip);
            fields.AddField("Identifier", identifier);
            Assert.Equal(DatabaseError.NoError, new HeatingSystem(Database).Insert(fields));
            return fields.GetField("SystemID");
        }

        public void Dispose()
        {
            Database.disconnect();
            try { Directory.Delete(Folder, true); } catch (IOException) { }
        }
    }

    /// <summary>
    /// Answers the message boxes shown on this thread while it lives (DalmeRex's are modal): records each text and
    /// presses the button given (OK where the box has no such button).
    /// </summary>
    public sealed class MessageBoxes : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly Timer m_timer = new Timer { Interval = 50 };

        public MessageBoxes(string answer = "OK")
        {
            m_timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToArray())
                {
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Texts.Add(text != null ? (string)text.GetValue(box) : box.Text);
                    Button[] buttons = box.Controls.OfType<Button>().ToArray();
                    (buttons.FirstOrDefault(b => b.Text.Replace("&", "") == answer) ?? buttons.First()).PerformClick();
                }
            };
            m_timer.Start();
        }

        public void Dispose()
        {
            m_timer.Dispose();
        }
    }
}
