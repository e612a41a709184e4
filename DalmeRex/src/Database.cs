/*
 * Wraps one database connection, either a password-protected Jet file opened through OLE DB or a
 * SQL Server database reached with integrated security, and builds the queries, inserts, deletes
 * and schema changes that run against it. A connect method opens the connection and stores the
 * provider in m_type. That field then decides which adapter and command classes are created, how
 * timestamps are formatted and which date delimiter a query uses. MakeInsert adds LastChange and
 * ReplikID columns to each row, and Delete records the removed row's ReplikID in a DeletedID table
 * that RemoveOldDeletedID prunes. Repair and FullBackup first read the open Jet connection's data
 * source, then close it, compact the file with JRO and reconnect. Many failures are reported
 * through message boxes and the LogMessage event instead of being thrown.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.Data.SqlClient;

using System.IO;

using System.Resources;
using System.Globalization;

using Obbera.Base;
using Obbera.Base.Log;
using ZenlaLix;
using ZenlaLix.Errors;
using Obbera.Crypt;


namespace DalmeRex
{
	public class Database
	{
        /// <summary>
        /// Raised through OnLogMessage. It is declared virtual, so a derived class may override the
        /// event accessors.
        /// </summary>
        public virtual event LogEvent LogMessage;
        /// <summary>
        /// Raised from OnProgress each time the SecureFile used by FullBackup reports progress;
        /// GetProgress then returns the cached value.
        /// </summary>
        public event EventHandler Progress;

		// Locals
		private bool                    bConnected;
        /// <summary>
        /// When false, ShowDBError suppresses its message box; the constructor sets it to true.
        /// </summary>
        private bool bShowSQLError;
        /// <summary>
        /// Null until a connect method builds it, and null again after disconnect succeeds. The
        /// casts in CreateDbCommand assume its concrete class matches m_type.
        /// </summary>
        private DbConnection m_dbConnection;
		/// <summary>
		/// Path given to the last connect call: the Jet file, or the strFile argument for SQL
		/// Server. Directory derives its result from it.
		/// </summary>
		private string                  m_strFileName;
		private ResourceManager         m_rm;
		/// <summary>
		/// Created anew in each FullBackup run; OnProgress reads from it, so it must be assigned
		/// before its Progress event is wired.
		/// </summary>
		private SecureFile              m_secureFile;
        /// <summary>
        /// Last value copied from m_secureFile; it stays 0 until the first progress event arrives.
        /// </summary>
        private int m_iProgress;
		
		/// <summary>
		/// Set to JET by the constructor, so CreateDbCommand, CreateDbDataAdapter and
		/// CurrentTimestamp act as for Jet before any connect call. A connect method changes it
		/// only after Open succeeds.
		/// </summary>
		private DatabaseType            m_type;

		///////////////////////////////////////////////////////////////////

		public Database()
		{
			m_iProgress = 0;
			bConnected = false;
            bShowSQLError = true;
			
			m_dbConnection = null;
			m_type = DatabaseType.JET;
			// GetType() returns the runtime type, so a subclass in another assembly would look up
			// the DalmeRex.DalmeRex resources in that assembly.
			m_rm = new ResourceManager("DalmeRex.DalmeRex", this.GetType().Assembly);
			m_strFileName = "";
		}

        public bool ShowSQLError
        {
            set
            {
                this.bShowSQLError = value;
            }
            get
            {
                return this.bShowSQLError;
            }
        }

        public DbConnection Connection
        {
            get
            {
                return this.m_dbConnection;
            }
        }

        public DatabaseType Type
        {
            get
            {
                return this.m_type;
            }
        }

        /// <summary>
        /// Jet gets the "G" format of the current culture and SQL Server the invariant one, which
        /// is MM/dd/yyyy HH:mm:ss; any other type falls back to the current culture.
        /// </summary>
        public string CurrentTimestamp
        {
            get
            {
                switch (this.m_type)
                {
                    case DatabaseType.JET:
                        return DateTime.Now.ToString("G", DateTimeFormatInfo.CurrentInfo);
                    case DatabaseType.SQLServer:
                        return DateTime.Now.ToString("G", DateTimeFormatInfo.InvariantInfo);
                }
                return DateTime.Now.ToString("G", DateTimeFormatInfo.CurrentInfo);
            }
        }

        public ResourceManager ResourceManager
        {
            get
            {
                return this.m_rm;
            }
        }

        /// <summary>
        /// Shows only the exception message, and only while ShowSQLError is true. Nothing is logged
        /// here.
        /// </summary>
        public void ShowDBError(DbException e)
        {
            if (bShowSQLError == true)
            {
                TMessageBox.Show(e.Message);
            }
            return;

        }

        /// <summary>
        /// Public so that other objects can route their log events through this one; the event is
        /// raised only when it has a subscriber.
        /// </summary>
        public void OnLogMessage(object sender, LogEventArgs logArgs)
        {
            if (LogMessage != null)
                LogMessage(sender, logArgs);
        }

		/// <summary>
		/// Builds a 12-character password by moving an index with iLast = (39 * iLast + 11) mod 47
		/// and taking one character of strBasis at each step. Starting from 13, the indexes go 518
		/// mod 47 = 1, then 50 mod 47 = 3, then 128 mod 47 = 34. Indexes lie in 0..46, so strBasis
		/// must hold at least 47 characters. The result is the same on every call, which lets
		/// connectJET, Repair and FullBackup open files and build compaction targets with one
		/// password.
		/// </summary>
		private string GetPassword()
		{
			string strPassword = string.Empty;
			string strBasis = "PASSWORD_BASIS_PLACEHOLDER_000000000000000000000000";

			int iLast = 13;

			for (int i = 0; i < 12; i++)
			{
				iLast = (39 * iLast + 11) % 47;
				string strNextChar = strBasis.Substring(iLast, 1);
				strPassword += strNextChar;
			}

			return strPassword;
		}

        /// <summary>
        /// Connect Database. Throws exceptions if database cannot be connected to.
        /// </summary>
        /// <param name="strJETFile">filename</param>
        /// <returns></returns>
        public DatabaseError connectJET(string strJETFile)
        {
            // Returns without touching the open connection, so a caller has to disconnect before
            // switching to another file.
            if (bConnected)
                return DatabaseError.AlreadyConnected;

            // Stored before the existence check, so Directory reports this path even when opening
            // fails.
            m_strFileName = strJETFile;

            // A missing file shows a message box and returns CannotOpen before any connection
            // object is built.
            if (File.Exists(strJETFile) == false)
            {
                System.Windows.Forms.MessageBox.Show("Database file does not exist");
                return DatabaseError.CannotOpen;
            }

            // is it read-only file ?
            FileAttributes attrib = System.IO.File.GetAttributes(strJETFile);
            // A read-only file only produces a warning; the open still goes ahead.
            if ((attrib & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                System.Windows.Forms.MessageBox.Show("Database file is read only");
            }
			
			string strConnectionString = 
				"Provider=Microsoft.Jet.OLEDB.4.0; Data Source=" + 
                strJETFile + ";Jet OLEDB:Database Password=" + this.GetPassword();

            this.m_dbConnection = new OleDbConnection(strConnectionString);
            // Attached before Open, so the log also gets the first transition from Closed to Open.
            this.m_dbConnection.StateChange += new StateChangeEventHandler(this.OnStateChange);

            try
            {
                this.m_dbConnection.Open();
			}
            catch (DbException e)
			{
                // Skips the message box when the provider's message contains the password text, so
                // a message that echoes the connection string is not displayed. After this
                // failure, m_dbConnection keeps the unopened object and bConnected stays false.
                if (e.Message.IndexOf(this.GetPassword()) < 0)
                    this.ShowDBError(e);
                return DatabaseError.CannotOpen;
			}

            // Connected state and type are changed only after Open succeeds.
            this.bConnected = true;
            this.m_type = DatabaseType.JET;
			return DatabaseError.NoError;
		}

        /// <summary>
        /// Unlike connectJET, this method does not check bConnected and catches nothing. Failures
        /// in CreateSQLServerDatabase or Open reach the caller as exceptions.
        /// </summary>
        public DatabaseError ConnectSQL(string strServer, 
                                        string strInstance,
                                        string strDatabase,
                                        string strFile)
        {
            m_strFileName = strFile;

            // Runs first so that the Initial Catalog named below exists. Errors from CREATE
            // DATABASE, such as the database already existing, are swallowed inside.
            this.CreateSQLServerDatabase(strServer, strInstance, strDatabase);

            // Data Source is server\instance; for example, "srv" and "SQLEXPRESS" give
            // "srv\SQLEXPRESS". No StateChange handler is attached on this path.
            string strConnectionString = "Integrated Security=SSPI;Initial Catalog=" +
                strDatabase + ";Data Source=" + strServer + "\\" + strInstance;

            m_dbConnection = new SqlConnection(strConnectionString);
            this.m_dbConnection.Open();

            bConnected = true;
            this.m_type = DatabaseType.SQLServer;
            return DatabaseError.NoError;
        }

        /// <summary>
        /// Returns null for any type other than the two handled here; FillDataSet would then fail
        /// when it sets SelectCommand.
        /// </summary>
        public DbDataAdapter CreateDbDataAdapter()
        {
            switch (m_type)
            {
                case DatabaseType.JET:
                    return new OleDbDataAdapter();
                case DatabaseType.SQLServer:
                    return new SqlDataAdapter();
                default:
                    return null;
            }
        }

        public DbCommand CreateDbCommand(string strCommand)
        {
            switch (m_type)
            {
                case DatabaseType.JET:
                    // The cast throws InvalidCastException if m_type is JET while the connection
                    // is a SqlConnection. A null connection gives a command with no connection.
                    return new OleDbCommand(strCommand, (OleDbConnection)m_dbConnection);
                case DatabaseType.SQLServer:
                    return new SqlCommand(strCommand, (SqlConnection)m_dbConnection);
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Returns the folder part of m_strFileName; for example, C:\data\x.mdb gives C:\data.
        /// FileInfo throws ArgumentException for the empty name set by the constructor, so a
        /// connect call must come first.
        /// </summary>
        public string Directory
        {
            get
            {
                FileInfo info = new FileInfo(m_strFileName);
                return info.DirectoryName;
            }
        }
        
        // Event Handlers
        private void OnInfoMessage(object sender, OleDbInfoMessageEventArgs e)
        {
            // Forwards an OLE DB info message as a log entry with the provider's error code and
            // text.
            this.OnLogMessage(sender, new LogEventArgs(LogType.OBBERA_ERROR, e.ErrorCode, e.Message));
        }

        private void OnStateChange(object sender, StateChangeEventArgs e)
        {
            // Logs each state transition, for example Open to Closed during disconnect, under the
            // error log type.
            this.OnLogMessage(sender, new LogEventArgs(LogType.OBBERA_ERROR, 9100, "Database state changed from " +
                           e.OriginalState.ToString() + " to " + e.CurrentState.ToString()));
        }
        ///////////////////////////////////////////////////////////////////

        /// <summary>
        /// Disconnect Database. Only if connectJET or connectSQL is executed.
        /// </summary>
        /// <returns></returns>
		public DatabaseError disconnect()
		{
			// Returns NotConnected both for an object that never connected and for a second
			// disconnect.
			if (bConnected == false)
				return DatabaseError.NotConnected;
						
			if(m_dbConnection != null)
			{
				try
				{
					// Exceptions from Close are swallowed. If Close throws, the field stays set
					// but bConnected is still cleared, so the next connect builds a new
					// connection.
					m_dbConnection.Close();
					m_dbConnection = null;
				}
				catch
				{
				}
			}

			bConnected = false;
			return DatabaseError.NoError;
		}

		///////////////////////////////////////////////////////////////////

		public DataSet FillDataSet(string tableName, FieldList fieldList, bool bExact, bool bImplicitStern)
		{
			// Example: with bExact true and fields City="O'Hara" and Zip="", the result is SELECT
			// * FROM T WHERE City = 'O''Hara'.
			string strSQL = "SELECT * FROM " + tableName;
			bool bFirst = true;
			for (int i = 0; i < fieldList.Count; i++ )
			{
				// Empty values add no condition. The first value kept gets WHERE and each later
				// one gets AND.
				if(fieldList.GetField(i).Length > 0)
				{
					if(bFirst == false)
					{
						 strSQL = strSQL + " AND ";
					}
					else
					{
						strSQL += " WHERE ";
						bFirst = false;
					}

					if(bExact == true)
					{
						// Exact mode compares with = after doubling single quotes.
						strSQL = strSQL + fieldList.GetFieldName(i) + " = '"+
							fieldList.GetField(i).Replace("'", "''") + "'";
					}
					else
					{
						// Pattern mode maps * to % and ? to _. For example, Name="Mü*er" gives
						// Name LIKE 'Mü%er', and with bImplicitStern it gives Name LIKE 'Mü%er%'.
						string strTmp = fieldList.GetField(i).Replace("*","%").Replace("?","_").Replace("'","''");
						strSQL = strSQL + fieldList.GetFieldName(i) + " LIKE '" + strTmp;
                        if (strTmp.Length == 0 || bImplicitStern == true)
                        {
							strSQL += "%";
                        }
                        strSQL += "'";
					}
				}				
			}
            // Each generated query is logged with code 123 before it runs.
            OnLogMessage(this, new LogEventArgs(LogType.OBBERA_ERROR, 123, "FillDataSet " + strSQL));
			return FillDataSet(strSQL);
		}

		public DataSet FillDataSet(string strSelectCommand)
		{
			// The DataSet is named "Tabelle"; Fill puts the result rows into its first table.
			DataSet dataSet = new DataSet("Tabelle");
            // Taken from the connection so that the command class matches the provider;
            // CreateDbDataAdapter picks the matching adapter from m_type.
            DbCommand selectCommand = m_dbConnection.CreateCommand();

            selectCommand.CommandText = strSelectCommand;

            DbDataAdapter myAdapter = CreateDbDataAdapter();

			myAdapter.SelectCommand = selectCommand;
			// The connection is already open, so Fill leaves it open afterwards.
			myAdapter.Fill(dataSet);
            myAdapter.ContinueUpdateOnError = true;

			return dataSet;
		}

        /// <summary>
        /// Converts the reader's current row into a FieldList of strings keyed by column name; the
        /// caller must have called Read first.
        /// </summary>
        public FieldList FillFromDataReader(DbDataReader reader, bool bInvariant)
		{
            FieldList fieldList = new FieldList();

			for(int i=0 ; i<reader.FieldCount ; i++)
			{
                // NULL columns are left out completely, so a caller finds no field instead of an
                // empty string.
                if (reader.IsDBNull(i) == false)
                {
                    // OLE DB type names such as DBTYPE_WVARCHAR are tested first, and CLR field
                    // types serve as a fallback for providers that report other names.
                    if (reader.GetDataTypeName(i).Equals("DBTYPE_WVARCHAR"))
                    {
                        fieldList.AddField(reader.GetName(i), reader.GetString(i));
                    }
                    else if (reader.GetFieldType(i) == typeof(System.String))
                    {
                        fieldList.AddField(reader.GetName(i), reader.GetString(i));
                    }
                    else if (reader.GetDataTypeName(i).Equals("DBTYPE_WLONGVARCHAR"))
                    {
                        fieldList.AddField(reader.GetName(i), reader.GetString(i));
                    }
                    else if (reader.GetDataTypeName(i).Equals("DBTYPE_I2"))
                    {
                        Int16 value = reader.GetInt16(i);
                        // Integer and decimal values are formatted with Convert.ToString and the
                        // current culture, whatever bInvariant says.
                        fieldList.AddField(reader.GetName(i), Convert.ToString(value));
                    }
                    else if (reader.GetDataTypeName(i).Equals("DBTYPE_I4"))
                    {
                        Int32 value = reader.GetInt32(i);
                        fieldList.AddField(reader.GetName(i), Convert.ToString(value));
                    }
                    else if (reader.GetFieldType(i) == typeof(System.Int32))
                    {
                        Int32 value = reader.GetInt32(i);
                        fieldList.AddField(reader.GetName(i), Convert.ToString(value));
                    }
                    else if (reader.GetDataTypeName(i).Equals("DBTYPE_R8"))
                    {
                        Double value = reader.GetDouble(i);
                        // Doubles follow bInvariant: 3.5 becomes "3.5" in the invariant culture
                        // and "3,5" under a German culture.
                        fieldList.AddField(reader.GetName(i), 
                            Convert.ToString(value, bInvariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture));
                    }
                    else if (reader.GetFieldType(i) == typeof(System.Double))
                    {
                        Double value = reader.GetDouble(i);
                        fieldList.AddField(reader.GetName(i),
                            Convert.ToString(value, bInvariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture));
                    }
                    else if (reader.GetDataTypeName(i).Equals("DBTYPE_CY"))  // Decimal
                    {
                        Decimal value = reader.GetDecimal(i);
                        fieldList.AddField(reader.GetName(i), Convert.ToString(value));
                    }
                    else if (reader.GetDataTypeName(i).Equals("DBTYPE_BOOL"))
                    {
                        Boolean bValue = reader.GetBoolean(i);
                        // Booleans are stored as "1" or "0", so they can be written back as text.
                        if (bValue == true)
                        {
                            fieldList.AddField(reader.GetName(i), "1");
                        }
                        else
                        {
                            fieldList.AddField(reader.GetName(i), "0");
                        }
                    }
                    else if (reader.GetFieldType(i) == typeof(System.Boolean))
                    {
                        Boolean bValue = reader.GetBoolean(i);
                        if (bValue == true)
                        {
                            fieldList.AddField(reader.GetName(i), "1");
                        }
                        else
                        {
                            fieldList.AddField(reader.GetName(i), "0");
                        }
                    }
                    else if (reader.GetDataTypeName(i).Equals("DBTYPE_DATE"))
                    {
                        // Dates use the "G" pattern of the selected culture.
                        fieldList.AddField(reader.GetName(i), 
                            reader.GetDateTime(i).ToString("G", bInvariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture));
                    }
                    else if (reader.GetFieldType(i) == typeof(System.DateTime))
                    {
                        fieldList.AddField(reader.GetName(i),
                            reader.GetDateTime(i).ToString("G", bInvariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture));
                    }
                    else 
                    {
                        // A column of any other type shows a message box and is left out of the
                        // list; the loop continues with the next column.
                        System.Windows.Forms.MessageBox.Show("unsupported DBType:" + reader.GetDataTypeName(i) + " " + reader.GetFieldType(i).ToString());
                    }
                }
            }

            return fieldList;
		}

		/// <summary>
		/// Returns the row count of strTable, or 0 on any failure.
		/// </summary>
		public int GetNumberOfRows(string strTable)
		{
			string strSQL = "SELECT COUNT(*) FROM "+strTable;
			
			try
			{
				DbCommand countCommand = this.Connection.CreateCommand();
				countCommand.CommandText = strSQL;
				// The cast needs ExecuteScalar to return a boxed Int32. Any exception, including a
				// failed cast or a missing table, gives 0, so an empty table and a failure look
				// the same.
				return (int)countCommand.ExecuteScalar();
            }
			catch
			{
                return 0;
			}
		}

		/// <summary>
		/// Builds an INSERT statement as text without running it. Example: table T with Name="A"
		/// and City="" gives INSERT INTO T (Name,LastChange,ReplikID) VALUES
		/// ('A','&lt;timestamp&gt;','&lt;id&gt;').
		/// </summary>
		public string MakeInsert(string table, FieldList fields)
		{
            // Throws when the list is empty, naming the table in the message.
            if (fields.Count == 0)
                throw new System.Exception("Database.MakeInsert: No fields specified to insert. Table " + table);

			string strSQL = "INSERT INTO "+table+" (";
			string strSQL1 = "VALUES (";
			bool first = true;

			for(int i = 0; i < fields.Count; i++)
			{
                // A null value throws and names the field.
                if (fields[i] == null)
                    throw new System.Exception("Database.MakeInsert: Value of field " + fields.GetFieldName(i) + " is null");

                // Empty values and the OffsetFactorDefault field are left out of both the column
                // list and the value list.
                if (fields[i].Length > 0 
					& fields.GetFieldName(i) != "OffsetFactorDefault")
				{
					// remove sql injection !
					// OffsetFactorDefault is a global between three targets. Do not store in database
					string strTmp = fields[i].Replace("'","''");
					
                    if (first)
                    {
                        strSQL += fields.GetFieldName(i);
                        strSQL1 = strSQL1 + "'" + strTmp + "'";
                        first = false;
                    }
                    else
                    {
                        strSQL = strSQL + "," + fields.GetFieldName(i);
                        strSQL1 = strSQL1 + ",'" + strTmp + "'";
                    }
                }
			}

			// LastChange is always added. If no field was kept, first is still true, so both lists
			// begin without a comma.
			strSQL += first ? "LastChange" : ",LastChange";
			strSQL1 = strSQL1 + (first ? "'" : ",'") + CurrentTimestamp + "'";
			
			strSQL += ",ReplikID";
			// Every insert gets a fresh ID from Replication.NextReplikID.
			strSQL1 = strSQL1 + ",'" + Replication.NextReplikID() + "'";
			
			strSQL = strSQL + ") " + strSQL1 + ")";

			return strSQL;
		}

		/// <summary>
		/// Returns 0 when the delete succeeded, 1 when no row matched, and -1 after a database
		/// error has been shown.
		/// </summary>
		public int Delete(string strTable, string strColumn, string strValue)
		{
			string strReplikID = String.Empty;

			string strSQLSel = "SELECT ReplikID FROM " + strTable + " WHERE " + strColumn + 
				" = '" + strValue.Replace("'","''") + "'";

			DbCommand commSel = this.Connection.CreateCommand();
			commSel.CommandText = strSQLSel;
						
			// Now execute query
			try
			{
				DbDataReader reader = commSel.ExecuteReader();

				if (reader.Read())
				{
					// GetString needs ReplikID to be a text column. Only the first matching row's
					// ID is read, while the DELETE below removes every row that matches.
					strReplikID = reader.GetString(0);
					reader.Close();
				}
				else
				{
                    // Table empty, do NOT delete from DeletedID table
					reader.Close();
					// No matching row means nothing is deleted and nothing is logged to DeletedID.
					return 1;
				}

				// Runs after the lookup, so the ReplikID is known before the row is gone.
				string strSQL = "DELETE FROM " + strTable + " WHERE " + strColumn + 
					" = '" + strValue.Replace("'","''") + "'";

				DbCommand comm = this.Connection.CreateCommand();
				comm.CommandText = strSQL;
				
				comm.ExecuteNonQuery();

				// Records the table name and ID with a CurrentTimestamp value, which
				// RemoveOldDeletedID later compares against.
				string strSQLDeletedID = "INSERT INTO DeletedID (ReplikID, TableName, DeleteTime) Values( '" +
					strReplikID + "', '" + strTable + "', '" + CurrentTimestamp + "')";

				DbCommand commDel = this.Connection.CreateCommand();
				commDel.CommandText = strSQLDeletedID;
				
				commDel.ExecuteNonQuery();
			}
			catch (DbException e)
			{
				ShowDBError(e);
				// Statements that ran before the error are not undone.
				return -1;
			}

			return 0;
		}
		
		/// <summary>
		/// Deletes DeletedID entries whose DeleteTime is more than 90 days old. It has no catch, so
		/// errors reach the caller.
		/// </summary>
		public void RemoveOldDeletedID()
		{
			// Remove Entries after 3 months
			DateTime time = DateTime.Now;
			TimeSpan span = new TimeSpan(90, 0, 0, 0);
			time = time.Subtract(span);

			// Jet date literals are enclosed in #, SQL Server ones in quotes. The cutoff is
			// written in the invariant "G" format, so the current culture does not change the
			// text.
			string hashchar = "#";

			if (m_type == DatabaseType.SQLServer)
			{
				hashchar = "'";
			}
				
			string strSQLOldDeleteID = "DELETE FROM DeletedID WHERE DeleteTime < " +
				hashchar + time.ToString("G", DateTimeFormatInfo.InvariantInfo) + hashchar;

			DbCommand commDel = this.Connection.CreateCommand();
			commDel.CommandText = strSQLOldDeleteID;
				
			commDel.ExecuteNonQuery();
		}

        /// <summary>
        /// Compacts the connected Jet file in place and keeps the previous file as .BAK.
        /// </summary>
        public void Repair()
		{
			// Read before disconnect, which sets m_dbConnection to null. For a Jet OLE DB
			// connection, DataSource is the file path.
			string strSource = m_dbConnection.DataSource;
			string strCon = m_dbConnection.ConnectionString;

			string strDest = strSource + ".TMP";
			string strBack = strSource + ".BAK";

			string strConDest = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strDest + ";JET OLEDB:Engine Type=5;Jet OLEDB:Database Password=" + GetPassword();

			// Leftover .TMP and .BAK files are removed first; File.Delete does nothing when a file
			// is missing.
			File.Delete(strDest);
			File.Delete(strBack);

			// Closes the connection before compaction reads the source file.
			disconnect();

			JRO.JetEngine dbRepair = new JRO.JetEngine();
			// Writes a compacted copy to .TMP with the same password as the source.
			dbRepair.CompactDatabase(strCon, strConDest);

			// The original becomes .BAK and the compacted copy takes its name before reconnecting.
			// Nothing here is caught, so a failure on the way leaves the connection closed.
			File.Move(strSource, strBack);
			File.Move(strDest, strSource);

			connectJET(strSource);

			Error.showInfo(m_rm, 3004);
		}

		/// <summary>
        /// Makes a backup of the database.
		/// </summary>
		public void FullBackup()
		{
			Config config = new Config(this);
			string strBackupPath = config.BackupDirectory;

			DateTime time = DateTime.Now;
			
			string strDBName = string.Empty;
			string strDBNameSecure = string.Empty;

            Backup backup = null;

			System.Boolean result = true;
			// If creating the folder or backing up the XML files throws, the user is asked. Yes
			// repeats the whole block, no ends the backup, and the break runs after a pass without
			// errors.
			while (result)
			{
				try
				{
					System.IO.Directory.CreateDirectory(strBackupPath);

                    // Backup XML Files
                    DateTime dateLast = new DateTime(1900, 1, 1);
                    backup = new Backup(this);

                    // Backup XML Files
                    backup.BackupXMLFiles(strBackupPath, dateLast);

                    // Backup Mdb File
					strDBName = Path.Combine(strBackupPath, "FullBackup" + time.ToString("yyyyMMddHHmmss") + ".mdb");
					// Both names share the yyyyMMddHHmmss stamp. The .mdb is a temporary compacted
					// copy and the .fdb is the file that is kept.
					strDBNameSecure = Path.Combine(strBackupPath, "FullBackup" + time.ToString("yyyyMMddHHmmss") + ".fdb");

					// Test if backupfile already exists
					if (File.Exists(strDBName) == true)
					{
						// An existing .mdb with this stamp stops the backup before anything is
						// disconnected.
						Error.showError(m_rm, 3011);

						return;
					}
				}
				catch
				{
					if (Error.showQuestion(m_rm, 3031) == false)
						return;

					continue;
				}

				break;
			}

			// Read while the connection is still open, as in Repair.
			string strSource = m_dbConnection.DataSource;
			string strCon = m_dbConnection.ConnectionString;
			string strDest = strDBName;
			string strConDest = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + strDest + ";JET OLEDB:Engine Type=5;Jet OLEDB:Database Password=" + GetPassword();

			disconnect();

			try
			{
                JRO.JetEngine dbRepair = new JRO.JetEngine();
                // Compacts the live file into strDBName with the same password.
                dbRepair.CompactDatabase(strCon, strConDest);

				// Reconnects right after compaction, so the database is usable again while the
				// copy is compressed.
				connectJET(strSource);

				m_secureFile = new SecureFile();
                m_secureFile.Progress += new EventHandler(OnProgress);

                // Progress reaches the Progress event through OnProgress. On failure the method
                // returns, leaving the .mdb in place and Config unchanged.
                if (m_secureFile.CopyCompress(strDBName, strDBNameSecure) == false)
				{
					Error.showError(m_rm, 3019);
					return;
				}
				// The temporary .mdb is removed only after the compressed copy succeeds.
				File.Delete(strDBName);

				// Save last full backup and last incremental backup
				config.LastFullBackup = time;
				// After a full backup, both last-backup times are set to the same moment.
				config.LastIncrementalBackup = time;

                // Remove old backups (Only after FullBackup)
                backup.RemoveOldBackups();

				// Old backups are removed only after a complete full backup.
				Error.showInfo(m_rm, 3010);
			}
			catch
			{
				// Tries to reconnect. If the exception came after the earlier reconnect,
				// connectJET returns AlreadyConnected and changes nothing.
				connectJET(strSource);
				Error.showError(m_rm, 3020);
				this.OnLogMessage(this, new LogEventArgs(LogType.OBBERA_ERROR, 3020,
                    "Exception while saving database"));
			}
		}

        /// <summary>
        /// Repeats the incremental backup until it finishes without an exception or the user
        /// declines to retry.
        /// </summary>
        public void IncrementalBackup()
        {
			while (true)
			{
				try
				{
					Backup backup = new Backup(this);
					backup.IncrementalBackup();
				}
				catch
				{
					if (Error.showQuestion(m_rm, 3031) == false)
						break;

					continue;
				}

				break;
			}
        }

        /// <summary>
        /// Hands the whole restore to Backup, passing this database.
        /// </summary>
        public void Restore()
        {
            Backup backup = new Backup(this);
            backup.Restore();
        }

        /// <summary>
        /// Returns whatever Backup.CheckIfNecessary reports for this database.
        /// </summary>
        public bool BackupNecessary()
        {
            Backup backup = new Backup(this);
            return backup.CheckIfNecessary();
        }

        /// <summary>
        /// Brings a Jet schema up to date. AlterTable swallows failures, so the method can run
        /// again: statements for tables or columns that already exist fail and are skipped.
        /// </summary>
        public void UpdateTables()
        {
            if (m_type == DatabaseType.JET)
            {
                AlterTable("CREATE TABLE Formular ( FormularID varchar(64), Template varchar(255), Name varchar(255), Datum Date, LastChange Date, ReplikID varchar(64), CONSTRAINT formular_pk PRIMARY KEY( FormularId ))");
                AlterTable("CREATE TABLE RefrigerantStock ( EntryID varchar(64), ExecutionDate Date, Refrigerant varchar(255), Type Int, Amount Float, Recipient varchar(255), BookingDate Date, ShortName varchar( 255), LastChange Date, ReplikID varchar(64), CONSTRAINT refrigerant_pk PRIMARY KEY( EntryId ))");
                AlterTable("CREATE TABLE SystemData ( SystemDataID varchar(64), SystemID varchar(64), Datum Date, XMLData Memo, LastChange Date, ReplikID varchar(64), CONSTRAINT systemdata_pk PRIMARY KEY( SystemDataId ))");
                // Runs after SystemData is created; if the constraint already exists the statement
                // fails and is ignored.
                AlterTable("ALTER TABLE SystemData ADD CONSTRAINT SystemDataFK FOREIGN KEY (SystemID) REFERENCES SYSTEM(SystemID)");

                // The fill-in of shown IDs runs only when the column was just added, so it happens
                // once per database.
                if (AlterTable("ALTER TABLE CUSTOMER ADD CustomerIDShown varchar(64)"))
                {
                    Customer customer = new Customer(this);
                    customer.SetCustomerIDShown();
                }
                if (AlterTable("ALTER TABLE SYSTEM ADD SystemIDShown varchar(64)"))
                {
                    HeatingSystem system = new HeatingSystem(this);
                    system.SetSystemIDShown();
                }

                AlterTable("ALTER TABLE MEASUREMENT ADD Ranges varchar(255)");
                AlterTable("ALTER TABLE MEASUREMENT ADD FormularID varchar(64)");
                AlterTable("ALTER TABLE MEASUREMENT ADD ApplicationData Memo");
                AlterTable("ALTER TABLE MEASUREMENT ADD EndTime DateTime");
                AlterTable("ALTER TABLE MEASUREMENT ADD ParentID varchar(64)");

                AlterTable("ALTER TABLE SYSTEM ADD CrossSectionType Int");
                AlterTable("ALTER TABLE SYSTEM ADD CrossDimA Float");
                AlterTable("ALTER TABLE SYSTEM ADD CrossDimB Float");
                AlterTable("ALTER TABLE SYSTEM ADD PitotFactor Float");
                AlterTable("ALTER TABLE SYSTEM ADD OffsetFactor Float");
                AlterTable("ALTER TABLE SYSTEM ADD TempAmbAir Float");
                AlterTable("ALTER TABLE SYSTEM ADD HumAmbAir Float");
                AlterTable("ALTER TABLE SYSTEM ADD DewpAmbAir Float");
                AlterTable("ALTER TABLE SYSTEM ADD AbsPressure Float");

                // The strings correspond to values[0] and values[1] ... NOT to different languages
                AlterTable("ALTER TABLE SYSTEM ADD FurnacePowerText varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD FurnacePowerUnit varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD BoilerPowerText varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD BoilerPowerUnit varchar(255)");

                AlterTable("ALTER TABLE SYSTEM ADD FurnaceSerialNumber varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD FurnaceOrderNumber varchar(255)");

                AlterTable("ALTER TABLE SYSTEM ADD Special04 varchar(255)");	// 2008-10-22
                AlterTable("ALTER TABLE SYSTEM ADD Special05 varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD Special06 varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD Special07 varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD Special08 varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD Special09 varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD Special10 varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD Special11 varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD Special12 varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD Special13 varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD Special14 varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD Special15 varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD Special16 varchar(255)");

                AlterTable("ALTER TABLE SYSTEM ADD DataSheet Memo");

                AlterTable("ALTER TABLE SYSTEM ADD Refrigerant varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD FillUpRefrigerant varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD FillupOil varchar(255)");

                AlterTable("ALTER TABLE SYSTEM ADD MaxPressLow varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD MaxPressHigh varchar(255)");
                AlterTable("ALTER TABLE SYSTEM ADD Altitude Float");
                AlterTable("ALTER TABLE SYSTEM ADD InjectorType varchar(255)");

                AlterTable("ALTER TABLE SYSTEM ADD BoilerTypeInt Int");
                AlterTable("ALTER TABLE SYSTEM ADD SmokeOutletType Int");

                AlterTable("ALTER TABLE SYSTEM ADD AdditionalData1 Int");
                AlterTable("ALTER TABLE SYSTEM ADD AdditionalData2 Int");
                AlterTable("ALTER TABLE SYSTEM ADD AdditionalData3 Int");
                AlterTable("ALTER TABLE SYSTEM ADD AdditionalData4 Int");
                AlterTable("ALTER TABLE SYSTEM ADD AdditionalData5 Int");
                AlterTable("ALTER TABLE SYSTEM ADD AdditionalData6 Int");

                AlterTable("ALTER TABLE SYSTEM ADD StartUpBoiler DateTime");
                AlterTable("ALTER TABLE SYSTEM ADD StartUpBurner DateTime");
                AlterTable("ALTER TABLE SYSTEM ADD LastService DateTime");
                AlterTable("ALTER TABLE SYSTEM ADD LastChimneyVisit DateTime");

                AlterTable("ALTER TABLE TASK ADD StartExecution DateTime");
                AlterTable("ALTER TABLE TASK ADD EndExecution DateTime");
                AlterTable("ALTER TABLE TASK ADD Signature Memo");
                AlterTable("ALTER TABLE TASK ADD TaskZone varchar(255)");

                AlterTable("ALTER TABLE REFRIGERANTSTOCK ADD SystemID varchar(64)");

                // Compliance columns are added after all the others.
                CreateComplianceTestingInformation();
            }
            else
                throw new System.NotImplementedException("Only Jet databases supported! ");
        }


        /// <summary>
        /// Must use types which are present in Access. Therefore BIT is used instead of BOOLEAN.
        /// SQL-Server does not know BOOLEAN at all.
        /// </summary>
        private void CreateComplianceTestingInformation()
        {
            // Reached only from the Jet branch of UpdateTables. Each statement is independent, so
            // one column that fails does not stop the later ones.
            AlterTable("ALTER TABLE CUSTOMER ADD ComplThirdPCompanyName  nvarchar(255)");     // 1202 ComplianceThirdPartyCompanyName & ComplianceThirdPid
            AlterTable("ALTER TABLE CUSTOMER ADD ComplThirdPPerson       nvarchar(255)");     // 1213 ComplianceThirdContactPerson
            AlterTable("ALTER TABLE CUSTOMER ADD ComplThirdPStreet       nvarchar(255)");     // 1205 ComplianceThirdContactAddress
            AlterTable("ALTER TABLE CUSTOMER ADD ComplThirdPCity         nvarchar(255)");     // 1205 ComplianceThirdContactAddress
            AlterTable("ALTER TABLE CUSTOMER ADD ComplThirdPZipcode      nvarchar(64)");     // 1205 ComplianceThirdContactAddress
            AlterTable("ALTER TABLE CUSTOMER ADD ComplThirdPPoBox        nvarchar(64)");     // 1205 ComplianceThirdContactAddress
            AlterTable("ALTER TABLE CUSTOMER ADD ComplThirdPPoZipCode    nvarchar(64)");     // 1205 ComplianceThirdContactAddress
            AlterTable("ALTER TABLE CUSTOMER ADD ComplThirdPPoCity       nvarchar(255)");     // 1205 ComplianceThirdContactAddress
            AlterTable("ALTER TABLE CUSTOMER ADD ComplThirdPPhone        nvarchar(64)");     // 1206 ComplianceThirdContactPhone
            AlterTable("ALTER TABLE CUSTOMER ADD ComplThirdPEmail        nvarchar(255)");     // 1208 ComplianceThirdContactEmail

            AlterTable("ALTER TABLE SYSTEM ADD ComplThirdPCompanyName nvarchar(255)");     // 1203 Third Party (complete)
            AlterTable("ALTER TABLE SYSTEM ADD ComplThirdPPerson      nvarchar(255)");     // 1203 Third Party (complete)
            AlterTable("ALTER TABLE SYSTEM ADD ComplThirdPStreet      nvarchar(255)");     // 1203 Third Party (complete)
            AlterTable("ALTER TABLE SYSTEM ADD ComplThirdPCity        nvarchar(255)");     // 1203 Third Party (complete)
            AlterTable("ALTER TABLE SYSTEM ADD ComplThirdPZipcode     nvarchar(64)");     // 1203 Third Party (complete)
            AlterTable("ALTER TABLE SYSTEM ADD ComplThirdPPoBox       nvarchar(64)");     // 1203 Third Party (complete)
            AlterTable("ALTER TABLE SYSTEM ADD ComplThirdPPoZipCode   nvarchar(64)");     // 1203 Third Party (complete)
            AlterTable("ALTER TABLE SYSTEM ADD ComplThirdPPoCity      nvarchar(255)");     // 1203 Third Party (complete)
            AlterTable("ALTER TABLE SYSTEM ADD ComplThirdPRemark      nvarchar(255)");     // 1203 Third Party (complete)
            AlterTable("ALTER TABLE SYSTEM ADD ComplThirdPPhone       nvarchar(64)");     // 1204 ComplianceThirdContactPhone
            AlterTable("ALTER TABLE SYSTEM ADD ComplThirdPEmail       nvarchar(255)");     // 1204 ComplianceThirdContactEmail
            AlterTable("ALTER TABLE SYSTEM ADD ComplThirdPSameasFolder bit");     // 1204 ComplianceThirdContactEmail
            AlterTable("ALTER TABLE SYSTEM ADD ComplSicNaics          nvarchar(255)");     // 1209 Industry Classification
            AlterTable("ALTER TABLE SYSTEM ADD ComplDescription       nvarchar(255)");     // 1210 Description of the Facility
            AlterTable("ALTER TABLE SYSTEM ADD ComplTestDataDate           datetime");  // 1211 Test Results Summary Sheet
            AlterTable("ALTER TABLE SYSTEM ADD ComplTestDataType           nvarchar(64)");     // 1211 Test Results Summary Sheet
            AlterTable("ALTER TABLE SYSTEM ADD ComplTestDataPoint          nvarchar(64)");     // 1211 Test Results Summary Sheet
            AlterTable("ALTER TABLE SYSTEM ADD ComplTestDataMmBtu          float");     // 1211 Test Results Summary Sheet
            AlterTable("ALTER TABLE SYSTEM ADD ComplTestDataPsig           float");     // 1211 Test Results Summary Sheet
            AlterTable("ALTER TABLE SYSTEM ADD ComplTestDataPermittedLoad  float");     // 1211 Test Results Summary Sheet
            AlterTable("ALTER TABLE SYSTEM ADD ComplTestDataFuelUsage      float");     // 1211 Test Results Summary Sheet
            AlterTable("ALTER TABLE SYSTEM ADD ComplTestDataFuelFrom       nvarchar(64)");     // 1211 Test Results Summary Sheet
            AlterTable("ALTER TABLE SYSTEM ADD ComplTestDataHourOperated   float");     // 1211 Test Results Summary Sheet
            AlterTable("ALTER TABLE SYSTEM ADD ComplTestDataFuelHeatContent float");     // 1211 Test Results Summary Sheet
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipment             int");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipmentId           nvarchar(64)");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipmentManufacturer nvarchar(64)");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipmentModel        nvarchar(64)");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipmentSerial       nvarchar(64)");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipmentSiteRated    float");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipmentSiteRpm      float");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipmentPermitNo     nvarchar(64)");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipmentPermitNOx    float");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipmentPermitCo     float");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipmentPermitUnit   nvarchar(64)");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipmentPermitLoad   float");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplEquipmentO2Correct    float");     // 1212 Equipment Information
            AlterTable("ALTER TABLE SYSTEM ADD ComplFuelName              nvarchar(64)");     // 1212 Fuel Description
            AlterTable("ALTER TABLE SYSTEM ADD ComplFuelType              int");     // 1212 Fuel Description
            AlterTable("ALTER TABLE SYSTEM ADD ComplFuelFFactor           float");     // 1212 Fuel Description
            AlterTable("ALTER TABLE SYSTEM ADD ComplFuelHeatInput         float");     // 1212 Fuel Description
            AlterTable("ALTER TABLE SYSTEM ADD ComplFuelSpecificFuelComsumption float");     // 1212 Fuel Description
            AlterTable("ALTER TABLE SYSTEM ADD ComplFuelEngineHorsepower  float");     // 1212 Fuel Description

            // Adds four text columns to MEASUREMENT, one per compliance check ID.
            AlterTable("ALTER TABLE MEASUREMENT ADD ComplPreCheckID       nvarchar(64)");     // 1214 PostCheckID
            AlterTable("ALTER TABLE MEASUREMENT ADD ComplPostCheckID      nvarchar(64)");     // 1214 PostCheckID
            AlterTable("ALTER TABLE MEASUREMENT ADD ComplRepeatabilityCheckID      nvarchar(64)");     // 1214 PostCheckID
            AlterTable("ALTER TABLE MEASUREMENT ADD ComplStabilityCheckID      nvarchar(64)");     // 1214 PostCheckID
        }


        /// <summary>
        /// Alters one of the tables
        /// </summary>
        /// <param name="strCommand"></param>
        /// <returns></returns>
        private bool AlterTable(string strCommand)
        {
            // Returns true only if the command ran without any exception. The reason for a failure
            // is discarded, so a syntax error looks the same as a column that already exists.
            try
            {
                DbCommand comm = this.Connection.CreateCommand();
                comm.CommandText = strCommand;
                comm.ExecuteNonQuery();
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }				

		/// <summary>
		/// Makes sure strDatabase exists on the instance by issuing CREATE DATABASE through the
		/// master catalog.
		/// </summary>
		private void CreateSQLServerDatabase(string strServer,
                                             string strInstance,                 
                                             string strDatabase)
		{
			// connect to master database:
			string strConnectionString = "Integrated Security=SSPI;Initial Catalog=master;Data Source=" + 
                strServer + "\\" + strInstance + ";";

			// Closing brackets are doubled inside the bracketed name; for example, "a]b" gives
			// CREATE DATABASE [a]]b].
			string strCreateDatabase = "CREATE DATABASE [" + strDatabase.Replace("]", "]]") + "]";

			SqlConnection connection = new SqlConnection(strConnectionString);
			// Open is outside the try, so an unreachable server throws to ConnectSQL.
			connection.Open();
			
			SqlCommand command = new SqlCommand(strCreateDatabase, connection);

			try
			{
				// Any error, including an existing database, is ignored.
				command.ExecuteNonQuery();
			}
			catch
			{
			}

			connection.Close();
            
        }
				
		/// <summary>
		/// Stores the SecureFile's progress first so that Progress subscribers reading GetProgress
		/// see the new value.
		/// </summary>
		private void OnProgress(object sender, EventArgs e)
		{
			m_iProgress = m_secureFile.GetProgress();
			if (this.Progress != null)
				this.Progress(sender, e);
		}

		/// <summary>
		/// Returns the last progress cached by OnProgress, which is 0 before any FullBackup
		/// compression.
		/// </summary>
		public int GetProgress()
		{
		    return m_iProgress;
        }

        /// <summary>
        /// For non-Jet connections, rewrites the listed float and date fields in place from the
        /// current culture to invariant text; Jet fields are left unchanged.
        /// </summary>
        public void ConvertLocalization(FieldList fields,
            string[] strFieldsFloat,
            string[] strFieldsDate)
        {
            // nothing to do for .mdb
            if (m_type != DatabaseType.JET)
            {
                // A null array skips that kind of field.
                if (strFieldsFloat != null)
                {
                    for (int i = 0; i < fields.Count; i++)
                    {
                        // Names are compared in invariant upper case, and SetField receives that
                        // upper-case name.
                        string strField = fields.GetFieldName(i).ToUpperInvariant();
                        for (int j = 0; j < strFieldsFloat.Length; j++)
                        {
                            if (strField == strFieldsFloat[j].ToUpperInvariant())
                            {
                                try
                                {
                                    // Example: under a German culture "3,5" parses to 3.5 and is
                                    // stored as "3.5". If parsing fails, the value stays as it
                                    // was.
                                    double val = double.Parse(fields.GetField(i), NumberFormatInfo.CurrentInfo);
                                    fields.SetField(strField, val.ToString(NumberFormatInfo.InvariantInfo));
                                }
                                catch
                                {
                                }
                            }    
                        }
                    }
                }
                if (strFieldsDate != null)
                {
                    for (int i = 0; i < fields.Count; i++)
                    {
                        string strField = fields.GetFieldName(i).ToUpperInvariant();
                        for (int j = 0; j < strFieldsDate.Length; j++)
                        {
                            if (strField == strFieldsDate[j].ToUpperInvariant())
                            {
                                try
                                {
                                    // Dates are reparsed from the current culture and rewritten in
                                    // the invariant "G" format, MM/dd/yyyy HH:mm:ss.
                                    DateTime time = DateTime.Parse(fields.GetField(i), DateTimeFormatInfo.CurrentInfo);
                                    fields.SetField(strField, time.ToString("G", DateTimeFormatInfo.InvariantInfo));
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
            }
        }
	}
}
