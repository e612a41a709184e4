// Stand-in for JRO (Jet and Replication Objects, COM, Windows only): JetEngine.CompactDatabase, which Database.Repair and
// Database.FullBackup call. It writes a compacted copy of the source database (a SQLite file, see StandIn.cs) to the
// destination's "Data Source" with VACUUM INTO. Provider, engine type and password in the connection strings are ignored.
using System.Data.Common;
using System.IO;
using Mono.Data.Sqlite;

namespace JRO
{
    public class JetEngine
    {
        public void CompactDatabase(string SourceConnection, string Destconnection)
        {
            string source = DataSource(SourceConnection);
            string destination = DataSource(Destconnection);
            if (!File.Exists(source))
                throw new FileNotFoundException("Could not find file '" + source + "'.", source);
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + source + ";Version=3"))
            {
                connection.Open();
                using (SqliteCommand command = connection.CreateCommand())
                {
                    command.CommandText = "VACUUM INTO @destination";
                    command.Parameters.Add(new SqliteParameter("@destination", destination));
                    command.ExecuteNonQuery();
                }
            }
        }

        private static string DataSource(string connectionString)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = connectionString;
            return System.Convert.ToString(builder["Data Source"]).Trim();
        }
    }
}
