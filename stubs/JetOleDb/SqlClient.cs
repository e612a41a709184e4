// Stand-in for a SQL Server instance reached through System.Data.SqlClient (no server can be had here): the types
// Database.ConnectSQL, CreateSQLServerDatabase and HeatingSystem.Insert name, compiled into DalmeRex so that they shadow
// System.Data's. "Data Source=server\instance" is a folder under the temp directory, each "Initial Catalog" one SQLite
// file in it (see StandIn.cs); CREATE DATABASE [name] on master creates that file, which gets DalmeRex's SQL Server
// layout (SchemaSQLServer.sql) when it is first opened. A duplicate key is error 2627.
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using JetOleDb;

namespace System.Data.SqlClient
{
    public class SqlConnection : StandInConnection
    {
        public SqlConnection(string connectionString) : base(connectionString)
        {
        }

        public override string DataSource { get { return Setting("Data Source"); } }

        private string Catalog { get { return Setting("Initial Catalog"); } }

        /// <summary>The folder that holds this server instance's databases.</summary>
        internal string ServerFolder
        {
            get { return Path.Combine(Path.GetTempPath(), "SqlServerStandIn", Regex.Replace(DataSource, @"[\\/:]", "_")); }
        }

        protected override string FileName { get { return Path.Combine(ServerFolder, Catalog + ".sqlite"); } }

        /// <summary>A new catalogue starts with DalmeRex's current layout for SQL Server.</summary>
        protected override string SchemaResource { get { return "DalmeRex.SchemaSQLServer.sql"; } }

        /// <summary>SQL Server reads text dates as US dates.</summary>
        internal override CultureInfo DateCulture { get { return CultureInfo.InvariantCulture; } }

        /// <summary>SQL Server compares a date column with a 'month/day/year' text as dates.</summary>
        internal override string Translate(string sql)
        {
            sql = ReplaceOutsideTexts(sql, @"(?<![\w.])([\w.]+)\s*(<=|>=|<|>)\s*'(\d{1,2}/\d{1,2}/\d{4}[^']*)'", "SQLSERVERDATE($1) $2 JETDATELITERAL('$3')");
            return base.Translate(sql);
        }

        public override void Open()
        {
            if (Catalog.Equals("master", StringComparison.OrdinalIgnoreCase) && !File.Exists(FileName))
            {
                Directory.CreateDirectory(ServerFolder);
                using (SqliteConnection master = new SqliteConnection("Data Source=" + FileName + ";Version=3"))
                {
                    master.Open();
                    using (SqliteCommand command = master.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE sysdatabases (name varchar(128))";
                        command.ExecuteNonQuery();
                    }
                }
            }
            base.Open();
        }

        protected override DbCommand CreateDbCommand()
        {
            return new SqlCommand("", this);
        }

        internal override DbException Wrap(SqliteException e)
        {
            int number = e.ErrorCode == SQLiteErrorCode.Constraint && e.Message.Contains("UNIQUE") ? 2627 : 50000 + (int)e.ErrorCode;
            return new SqlException(e.Message, number, e);
        }
    }

    public class SqlCommand : StandInCommand
    {
        private readonly SqlConnection m_connection;

        public SqlCommand(string cmdText, SqlConnection connection) : base(cmdText, connection)
        {
            m_connection = connection;
        }

        /// <summary>CREATE DATABASE [name]: a new, empty database file in the server's folder.</summary>
        internal override bool ExecuteSpecial()
        {
            Match create = Regex.Match(CommandText, @"^\s*CREATE\s+DATABASE\s+\[(.*)\]\s*$", RegexOptions.IgnoreCase);
            if (!create.Success)
                return false;
            string name = create.Groups[1].Value.Replace("]]", "]");
            string file = Path.Combine(m_connection.ServerFolder, name + ".sqlite");
            if (File.Exists(file))
                throw new SqlException("Database '" + name + "' already exists. Choose a different database name.", 1801, null);
            File.Create(file).Dispose();
            return true;
        }
    }

    public class SqlDataAdapter : DbDataAdapter
    {
    }

    public class SqlError
    {
        internal SqlError(int number)
        {
            Number = number;
        }

        public int Number { get; private set; }
    }

    public class SqlErrorCollection
    {
        private readonly SqlError[] m_errors;

        internal SqlErrorCollection(params SqlError[] errors)
        {
            m_errors = errors;
        }

        public SqlError this[int index] { get { return m_errors[index]; } }
    }

    public class SqlException : DbException
    {
        internal SqlException(string message, int number, Exception inner) : base(message, inner)
        {
            Errors = new SqlErrorCollection(new SqlError(number));
        }

        public SqlErrorCollection Errors { get; private set; }
    }
}
