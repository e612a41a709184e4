// Stand-in: the engine behind the Jet (System.Data.OleDb, Microsoft.Jet.OLEDB.4.0) and SQL Server (System.Data.SqlClient)
// stand-ins, neither of which can be had here. Compiled into DalmeRex; keeps each database in one SQLite file through
// Mono.Data.Sqlite (Debian libmono-sqlite4.0-cil) and does what those engines do for DalmeRex's own SQL: UCASE and INT,
// #date# literals, COUNT(*) as Int32, the DBTYPE_* type names, case-insensitive text (compared and LIKE, all letters), dates
// read as the engine reads them. A database file without tables gets DalmeRex's schema (Schema.sql; SQL Server: see
// SqlClient.cs).
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace JetOleDb
{
    /// <summary>A connection to one SQLite file that stands in for an engine's database.</summary>
    public abstract class StandInConnection : DbConnection
    {
        private string m_connectionString;
        private ConnectionState m_state = ConnectionState.Closed;

        protected StandInConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        internal SqliteConnection Inner { get; private set; }

        /// <summary>The culture the engine reads text dates and numbers with.</summary>
        internal abstract CultureInfo DateCulture { get; }

        /// <summary>The SQLite file that holds the database.</summary>
        protected abstract string FileName { get; }

        /// <summary>DalmeRex's resource that a database file without tables gets.</summary>
        protected virtual string SchemaResource { get { return "DalmeRex.Schema.sql"; } }

        internal abstract DbException Wrap(SqliteException e);

        internal virtual string Translate(string sql)
        {
            // the engines compare text case-insensitively: so do the text columns a statement declares. A Memo is
            // text: declared as longtext, SQLite keeps its values as text (as "Memo" it would turn "007" into 7).
            if (Regex.IsMatch(sql, @"^\s*(CREATE|ALTER)\s+TABLE", RegexOptions.IgnoreCase))
            {
                sql = Regex.Replace(sql, @"\bmemo(?=\s*(,|\)|$))", "longtext", RegexOptions.IgnoreCase);
                sql = Regex.Replace(sql, @"\b(n?varchar\s*\(\s*\d+\s*\)|longtext|ntext)(?=\s*(,|\)|$))", "$1 COLLATE NOCASE", RegexOptions.IgnoreCase);
            }
            return sql;
        }

        /// <summary>Replaces the pattern's matches outside quoted texts ('...', with '' inside), which stay as they are.</summary>
        internal static string ReplaceOutsideTexts(string sql, string pattern, string replacement)
        {
            return Regex.Replace(sql, "'[^']*(?:''[^']*)*'|" + pattern, delegate(Match match)
            {
                return match.Value.StartsWith("'") ? match.Value : match.Result(replacement);
            });
        }

        protected string Setting(string key)
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = m_connectionString;
            object value;
            return builder.TryGetValue(key, out value) ? Convert.ToString(value).Trim() : "";
        }

        public override string ConnectionString
        {
            get { return m_connectionString; }
            set { m_connectionString = value ?? ""; }
        }

        public override string Database { get { return Path.GetFileNameWithoutExtension(FileName); } }
        /// <summary>
        /// Gives the SQLite library's version, not the version text of the engine's server that the
        /// real connections report.
        /// </summary>
        public override string ServerVersion { get { return SqliteConnection.SQLiteVersion; } }
        public override ConnectionState State { get { return m_state; } }

        public override void Open()
        {
            JetFunctions.Register();
            string file = FileName;
            if (!File.Exists(file))
                throw Wrap(new SqliteException((int)SQLiteErrorCode.CantOpen, "Could not find file '" + file + "'."));
            Inner = new SqliteConnection("Data Source=" + file + ";Version=3");
            try
            {
                Inner.Open();
                CreateSchemaIfEmpty();
            }
            catch (SqliteException e)
            {
                Inner.Dispose();
                Inner = null;
                throw Wrap(e);
            }
            m_state = ConnectionState.Open;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Closed, ConnectionState.Open));
        }

        public override void Close()
        {
            if (Inner == null)
                return;
            Inner.Close();
            Inner.Dispose();
            Inner = null;
            m_state = ConnectionState.Closed;
            OnStateChange(new StateChangeEventArgs(ConnectionState.Open, ConnectionState.Closed));
        }

        private void CreateSchemaIfEmpty()
        {
            using (SqliteCommand count = Inner.CreateCommand())
            {
                count.CommandText = "SELECT COUNT(*) FROM sqlite_master WHERE type = 'table'";
                if (Convert.ToInt64(count.ExecuteScalar()) > 0)
                    return;
            }
            string schema;
            using (Stream stream = typeof(StandInConnection).Assembly.GetManifestResourceStream(SchemaResource))
            using (StreamReader reader = new StreamReader(stream))
                schema = reader.ReadToEnd();
            foreach (string statement in Regex.Replace(schema, "--[^\n]*", "").Split(';'))
            {
                if (statement.Trim().Length == 0)
                    continue;
                using (SqliteCommand create = Inner.CreateCommand())
                {
                    create.CommandText = Translate(statement.Trim());
                    create.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Always throws, whatever name is given, unlike SqlConnection and OleDbConnection, which
        /// switch an open connection to another database.
        /// </summary>
        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// There are no transactions here: BeginTransaction always throws, whereas the real
        /// connections start one.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new NotSupportedException();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }
    }

    /// <summary>A command run on a stand-in connection: the engine's SQL, translated for SQLite.</summary>
    public abstract class StandInCommand : DbCommand
    {
        private readonly SqliteCommand m_inner = new SqliteCommand();
        private StandInConnection m_connection;

        protected StandInCommand(string commandText, StandInConnection connection)
        {
            CommandText = commandText;
            m_connection = connection;
        }

        public override string CommandText { get; set; }
        /// <summary>
        /// Stored only and never applied to a statement. The real commands default it to 30 seconds
        /// and stop a command that runs longer.
        /// </summary>
        public override int CommandTimeout { get; set; }
        /// <summary>
        /// Also stored only: every command text runs as SQL text, so StoredProcedure or TableDirect
        /// changes nothing, unlike on the real commands.
        /// </summary>
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        /// <summary>
        /// Kept but never passed to SQLite, so a statement never runs inside the transaction set
        /// here.
        /// </summary>
        protected override DbTransaction DbTransaction { get; set; }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
            set { m_connection = (StandInConnection)value; }
        }

        protected override DbParameterCollection DbParameterCollection { get { return m_inner.Parameters; } }

        protected override DbParameter CreateDbParameter()
        {
            return m_inner.CreateParameter();
        }

        /// <summary>A statement the engine answers itself (no SQLite work): true when handled.</summary>
        internal virtual bool ExecuteSpecial()
        {
            return false;
        }

        private SqliteCommand Inner()
        {
            if (m_connection == null || m_connection.Inner == null)
                throw new InvalidOperationException("The connection is not open.");
            m_inner.Connection = m_connection.Inner;
            m_inner.CommandText = m_connection.Translate(CommandText);
            return m_inner;
        }

        public override int ExecuteNonQuery()
        {
            // A statement handled here reports 0 rows, whereas SqlCommand.ExecuteNonQuery reports
            // -1 for a CREATE DATABASE.
            if (ExecuteSpecial())
                return 0;
            try
            {
                return Inner().ExecuteNonQuery();
            }
            catch (SqliteException e)
            {
                throw m_connection.Wrap(e);
            }
        }

        /// <summary>The first column of the first row; a whole number that fits comes back as Int32, as COUNT does.</summary>
        public override object ExecuteScalar()
        {
            using (DbDataReader reader = ExecuteDbDataReader(CommandBehavior.Default))
            {
                if (!reader.Read())
                    return null;
                object value = reader.GetValue(0);
                if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                    return (int)(long)value;
                return value;
            }
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            try
            {
                return new StandInDataReader(Inner().ExecuteReader(), m_connection);
            }
            catch (SqliteException e)
            {
                throw m_connection.Wrap(e);
            }
        }

        /// <summary>
        /// Does nothing, whereas the real commands prepare the statement on the data source.
        /// </summary>
        public override void Prepare()
        {
        }

        /// <summary>
        /// Does nothing, so a running statement cannot be stopped from another thread, unlike with
        /// the real commands' Cancel.
        /// </summary>
        public override void Cancel()
        {
        }
    }

    /// <summary>Reads rows with the engine's types: DBTYPE_* names, Int32 counts, dates as the engine reads them.</summary>
    public class StandInDataReader : DbDataReader
    {
        private readonly SqliteDataReader m_inner;
        private readonly StandInConnection m_connection;
        private readonly string[] m_types;
        private object[] m_row;

        internal StandInDataReader(SqliteDataReader inner, StandInConnection connection)
        {
            m_inner = inner;
            m_connection = connection;
            m_types = new string[inner.FieldCount];
            for (int i = 0; i < m_types.Length; i++)
                m_types[i] = EngineType(inner, i);
        }

        private static string EngineType(SqliteDataReader inner, int i)
        {
            string declared = Regex.Replace(inner.GetDataTypeName(i) ?? "", @"\(.*$", "").Trim().ToLowerInvariant();
            switch (declared)
            {
                case "varchar": case "nvarchar": case "char": case "nchar": case "text":
                    return "DBTYPE_WVARCHAR";
                case "memo": case "longtext": case "ntext":
                    return "DBTYPE_WLONGVARCHAR";
                case "int": case "integer": case "long":
                    return "DBTYPE_I4";
                case "smallint": case "short":
                    return "DBTYPE_I2";
                case "float": case "double": case "real":
                    return "DBTYPE_R8";
                case "currency": case "money":
                    return "DBTYPE_CY";
                case "bit": case "yesno":
                    return "DBTYPE_BOOL";
                case "date": case "datetime":
                    return "DBTYPE_DATE";
            }
            // an expression (COUNT(*), UCASE(..)): the engine's type for what SQLite computes
            Type type = inner.GetFieldType(i);
            if (type == typeof(long) || type == typeof(int))
                return "DBTYPE_I4";
            if (type == typeof(double))
                return "DBTYPE_R8";
            return "DBTYPE_WVARCHAR";
        }

        private static Type ClrType(string engineType)
        {
            switch (engineType)
            {
                case "DBTYPE_I4": return typeof(int);
                case "DBTYPE_I2": return typeof(short);
                case "DBTYPE_R8": return typeof(double);
                case "DBTYPE_CY": return typeof(decimal);
                case "DBTYPE_BOOL": return typeof(bool);
                case "DBTYPE_DATE": return typeof(DateTime);
            }
            return typeof(string);
        }

        /// <summary>The stored value as SQLite holds it: text, whole number or real.</summary>
        private object Raw(int i)
        {
            if (m_inner.IsDBNull(i))
                return DBNull.Value;
            try { return m_inner.GetString(i); } catch (InvalidCastException) { }
            try { return m_inner.GetInt64(i); } catch (InvalidCastException) { }
            return m_inner.GetDouble(i);
        }

        private object Convert(int i)
        {
            object raw = Raw(i);
            if (raw is DBNull)
                return raw;
            string text = raw as string;
            try
            {
                switch (m_types[i])
                {
                    case "DBTYPE_DATE":
                        return ReadDate(raw, m_connection.DateCulture);
                    case "DBTYPE_BOOL":
                        bool flag;
                        if (text != null && bool.TryParse(text, out flag))
                            return flag;
                        return System.Convert.ToDouble(raw, CultureInfo.InvariantCulture) != 0;
                    case "DBTYPE_I4":
                        if (raw is long && ((long)raw < int.MinValue || (long)raw > int.MaxValue))
                            return raw;
                        goto default;
                    default:
                        if (text != null && text.Length == 0 && ClrType(m_types[i]) != typeof(string))
                            return DBNull.Value;
                        return System.Convert.ChangeType(raw, ClrType(m_types[i]), text != null ? m_connection.DateCulture : CultureInfo.InvariantCulture);
                }
            }
            catch (FormatException)
            {
                return DBNull.Value;
            }
        }

        /// <summary>A date as the engine reads it: text in the engine's culture, a number as an OLE date.</summary>
        internal static DateTime ReadDate(object raw, CultureInfo culture)
        {
            string text = raw as string;
            double number;
            if (text == null)
                return DateTime.FromOADate(System.Convert.ToDouble(raw));
            DateTime date;
            if (DateTime.TryParse(text, culture, DateTimeStyles.None, out date))
                return date;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return DateTime.FromOADate(number);
            throw new FormatException("'" + text + "' is not a date.");
        }

        private object Value(int i)
        {
            if (m_row == null)
                throw new InvalidOperationException("No current row.");
            if (m_row[i] == null)
                m_row[i] = Convert(i);
            return m_row[i];
        }

        private T Get<T>(int i)
        {
            object value = Value(i);
            if (value is DBNull)
                throw new InvalidCastException("The value is NULL.");
            return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }

        public override bool Read()
        {
            m_row = null;
            try
            {
                if (!m_inner.Read())
                    return false;
            }
            catch (SqliteException e)
            {
                throw m_connection.Wrap(e);
            }
            m_row = new object[m_types.Length];
            return true;
        }

        public override string GetDataTypeName(int i) { return m_types[i]; }
        public override Type GetFieldType(int i) { return ClrType(m_types[i]); }
        public override object GetValue(int i) { return Value(i); }
        public override bool IsDBNull(int i) { return Value(i) is DBNull; }
        public override string GetString(int i) { return Get<string>(i); }
        public override int GetInt32(int i) { return Get<int>(i); }
        public override short GetInt16(int i) { return Get<short>(i); }
        public override long GetInt64(int i) { return Get<long>(i); }
        public override double GetDouble(int i) { return Get<double>(i); }
        public override float GetFloat(int i) { return Get<float>(i); }
        public override decimal GetDecimal(int i) { return Get<decimal>(i); }
        public override bool GetBoolean(int i) { return Get<bool>(i); }
        public override byte GetByte(int i) { return Get<byte>(i); }
        public override char GetChar(int i) { return Get<char>(i); }
        public override DateTime GetDateTime(int i) { return Get<DateTime>(i); }
        public override Guid GetGuid(int i) { return new Guid(Get<string>(i)); }
        public override string GetName(int i) { return m_inner.GetName(i); }
        public override int GetOrdinal(string name) { return m_inner.GetOrdinal(name); }
        public override object this[int i] { get { return Value(i); } }
        public override object this[string name] { get { return Value(GetOrdinal(name)); } }
        public override int FieldCount { get { return m_types.Length; } }
        public override bool HasRows { get { return m_inner.HasRows; } }
        public override bool IsClosed { get { return m_inner.IsClosed; } }
        public override int RecordsAffected { get { return m_inner.RecordsAffected; } }
        public override int Depth { get { return 0; } }
        /// <summary>
        /// Always false: a batch of statements yields one result here, while the real readers move
        /// on to the next statement's rows.
        /// </summary>
        public override bool NextResult() { return false; }
        public override void Close() { m_inner.Close(); }
        /// <summary>
        /// Built by Mono.Data.Sqlite from the SQLite columns, not from the DBTYPE_* types this
        /// reader gives through GetDataTypeName and GetFieldType.
        /// </summary>
        public override DataTable GetSchemaTable() { return m_inner.GetSchemaTable(); }
        public override System.Collections.IEnumerator GetEnumerator() { return new DbEnumerator(this); }

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            for (int i = 0; i < n; i++)
                values[i] = Value(i);
            return n;
        }

        /// <summary>
        /// Throws for any column, unlike the real readers, which copy a binary value's bytes into
        /// the buffer.
        /// </summary>
        public override long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Throws for any column, unlike the real readers, which copy a text value's characters
        /// into the buffer.
        /// </summary>
        public override long GetChars(int i, long fieldOffset, char[] buffer, int bufferOffset, int length)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>The engine functions DalmeRex's SQL calls, registered with SQLite once.</summary>
    internal static class JetFunctions
    {
        private static bool s_registered;

        internal static void Register()
        {
            lock (typeof(JetFunctions))
            {
                if (s_registered)
                    return;
                SqliteFunction.RegisterFunction(typeof(UCase));
                SqliteFunction.RegisterFunction(typeof(Int));
                SqliteFunction.RegisterFunction(typeof(StoredDate));
                SqliteFunction.RegisterFunction(typeof(LiteralDate));
                SqliteFunction.RegisterFunction(typeof(SqlServerDate));
                SqliteFunction.RegisterFunction(typeof(NoCase));
                SqliteFunction.RegisterFunction(typeof(Like));
                s_registered = true;
            }
        }

        /// <summary>A date in a form that sorts as text.</summary>
        internal static string Sortable(DateTime date)
        {
            return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>The text columns' collation: equal regardless of case for all letters (SQLite's own folds A-Z only).</summary>
        [SqliteFunction(Name = "NOCASE", FuncType = FunctionType.Collation)]
        private class NoCase : SqliteFunction
        {
            public override int Compare(string param1, string param2)
            {
                return string.Compare(param1, param2, StringComparison.OrdinalIgnoreCase);
            }
        }

        /// <summary>X LIKE pattern (called as like(pattern, X)): % and _ as wildcards, regardless of case for all letters.</summary>
        [SqliteFunction(Name = "LIKE", Arguments = 2, FuncType = FunctionType.Scalar)]
        private class Like : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull || args[1] is DBNull)
                    return DBNull.Value;
                string pattern = Regex.Escape(System.Convert.ToString(args[0], CultureInfo.InvariantCulture)).Replace("%", ".*").Replace("_", ".");
                string text = System.Convert.ToString(args[1], CultureInfo.InvariantCulture);
                return Regex.IsMatch(text, @"\A" + pattern + @"\z", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline) ? 1L : 0L;
            }
        }

        [SqliteFunction(Name = "UCASE", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class UCase : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return args[0] is DBNull ? args[0] : System.Convert.ToString(args[0], CultureInfo.InvariantCulture).ToUpper();
            }
        }

        /// <summary>Jet's Int(): the whole part (rounded down) of a number; text that is no number is a type mismatch.</summary>
        [SqliteFunction(Name = "INT", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class Int : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                if (args[0] is DBNull)
                    return args[0];
                double value;
                if (!double.TryParse(System.Convert.ToString(args[0], CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
                    return new InvalidOperationException("Data type mismatch in criteria expression.");
                return (long)Math.Floor(value);
            }
        }

        /// <summary>A stored date (text in the current culture, or an OLE date number) in sortable form.</summary>
        [SqliteFunction(Name = "JETDATE", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class StoredDate : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return args[0] is DBNull ? args[0] : Sortable(StandInDataReader.ReadDate(args[0], CultureInfo.CurrentCulture));
            }
        }

        /// <summary>A date stored by SQL Server (text read as a US date, month/day/year) in sortable form.</summary>
        [SqliteFunction(Name = "SQLSERVERDATE", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class SqlServerDate : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return args[0] is DBNull ? args[0] : Sortable(StandInDataReader.ReadDate(args[0], CultureInfo.InvariantCulture));
            }
        }

        /// <summary>A #date# literal, or a date text compared with a date on SQL Server (always month/day/year), in sortable form.</summary>
        [SqliteFunction(Name = "JETDATELITERAL", Arguments = 1, FuncType = FunctionType.Scalar)]
        private class LiteralDate : SqliteFunction
        {
            public override object Invoke(object[] args)
            {
                return Sortable(DateTime.Parse((string)args[0], CultureInfo.InvariantCulture));
            }
        }
    }
}
