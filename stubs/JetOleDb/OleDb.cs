// Stand-in for System.Data.OleDb with the Jet 4.0 provider (Microsoft.Jet.OLEDB.4.0), which Mono does not implement:
// the types Database.cs and HeatingSystem.cs name, compiled into DalmeRex so that they shadow System.Data's. Each database
// is one SQLite file (see StandIn.cs); Provider and password are ignored. A duplicate key is Jet's error 3022.
using System.Data.Common;
using System.Globalization;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using JetOleDb;

namespace System.Data.OleDb
{
    public class OleDbConnection : StandInConnection
    {
        public OleDbConnection(string connectionString) : base(connectionString)
        {
        }

        /// <summary>The database file named by "Data Source".</summary>
        public override string DataSource { get { return Setting("Data Source"); } }

        protected override string FileName { get { return DataSource; } }

        /// <summary>Jet reads a date or number typed as text in the user's locale.</summary>
        internal override CultureInfo DateCulture { get { return CultureInfo.CurrentCulture; } }

        /// <summary>Jet's #month/day/year# literals, compared as dates (a '#' inside a quoted text is text).</summary>
        internal override string Translate(string sql)
        {
            sql = ReplaceOutsideTexts(sql, @"(?<![\w.])([\w.]+)\s*(<=|>=|<>|<|>|=)\s*#([^#']+)#", "JETDATE($1) $2 JETDATELITERAL('$3')");
            return base.Translate(sql);
        }

        protected override DbCommand CreateDbCommand()
        {
            return new OleDbCommand("", this);
        }

        internal override DbException Wrap(SqliteException e)
        {
            string state = e.ErrorCode == SQLiteErrorCode.Constraint && e.Message.Contains("UNIQUE") ? "3022" : ((int)e.ErrorCode).ToString(CultureInfo.InvariantCulture);
            return new OleDbException(e.Message, new OleDbError(state), e);
        }
    }

    public class OleDbCommand : StandInCommand
    {
        public OleDbCommand(string cmdText, OleDbConnection connection) : base(cmdText, connection)
        {
        }
    }

    public class OleDbDataAdapter : DbDataAdapter
    {
    }

    public class OleDbError
    {
        internal OleDbError(string sqlState)
        {
            SQLState = sqlState;
        }

        /// <summary>Jet's error number as text, e.g. "3022" for a duplicate key.</summary>
        public string SQLState { get; private set; }
    }

    public class OleDbErrorCollection
    {
        private readonly OleDbError[] m_errors;

        internal OleDbErrorCollection(params OleDbError[] errors)
        {
            m_errors = errors;
        }

        public OleDbError this[int index] { get { return m_errors[index]; } }
    }

    public class OleDbException : DbException
    {
        internal OleDbException(string message, OleDbError error, Exception inner) : base(message, inner)
        {
            Errors = new OleDbErrorCollection(error);
        }

        public OleDbErrorCollection Errors { get; private set; }
    }

    public class OleDbInfoMessageEventArgs : EventArgs
    {
        public int ErrorCode { get; internal set; }
        public string Message { get; internal set; }
    }
}
