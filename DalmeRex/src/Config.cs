/*
 * Stores and reads application settings as key/value rows in two database tables, CONFIG for short
 * values and CONFIGLONG for long ones, using the connection of the Database passed to the
 * constructor. The typed properties read through getValue, getValueLong, getValueMachine or
 * getValueLongMachine and write through the matching set method; each property only picks a key, a
 * default and a text conversion. A key is machine-wide as given, or per-user when prefixed with
 * m_strUser. Per-user reads fall back to the machine-wide row and then to the default. Writes try
 * an UPDATE and INSERT a new row only when no row matched, and a per-user write of a non-null
 * value writes the machine-wide row first. Booleans are stored as bool.ToString() text, dates as
 * invariant "G" text, and enums and numbers as decimal text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Windows.Forms;
using System.Drawing;
using Obbera.Base;
using Obbera.Base.Log;
using System.Data;
using System.Globalization;
using ZenlaLix;
using ZenlaLix.Errors;

namespace DalmeRex
{
    /// <summary>
    /// The get methods swallow every database exception and return the caller's default instead, so
    /// a failed query looks like a missing key. The set methods return 0 on success and 1 on
    /// failure after logging and showing an error. Typed getters that parse the stored text
    /// (DateTime.Parse, Convert.ToInt32, Int32.Parse) without a try/catch of their own throw when a
    /// row holds text in another format.
    /// </summary>
    public class Config
    {
        /// <summary>
        /// Supplies the open connection, the CurrentTimestamp text written to LastChange, debug
        /// logging, the resource manager for error messages, and the base directory for the default
        /// backup folder.
        /// </summary>
        private Database m_database;
        /// <summary>
        /// Prefix that turns a plain key into a per-user key. It ends in a dot so that it joins the
        /// key directly, without a separator.
        /// </summary>
        private string m_strUser;

        public Config(Database database)
        {
            m_database = database;
            // Computer "HOST" and user "USER" give "HOST.USER.", so the key "MainWindow.PosX" is
            // stored per user as "HOST.USER.MainWindow.PosX". The prefix is fixed for the life of
            // this object.
            m_strUser = SystemInformation.ComputerName + "." + SystemInformation.UserName + ".";
        }

        /// <summary>
        /// Looks up to two rows in CONFIG: first the per-user key, then the plain key, and finally
        /// falls back to strDefault. For "MainWindow.Width" with no per-user row but a machine-wide
        /// row "1280", it returns "1280"; with neither row it returns strDefault. Every failure in
        /// a step, including a missing connection, only moves on to the next step.
        /// </summary>
        public string getValue(string strKey, string strDefault)
        {
            string strCommand;
            DbCommand command;

            // erst nach userspezifischem Eintrag suchen
            strCommand = "SELECT ConfigValue FROM CONFIG WHERE ConfigKey = '" + (m_strUser + strKey).Replace("'", "''") + "'";
            // Single quotes in the key are doubled so that the key stays one SQL string literal;
            // the same quoting is used in every query below.
            try 
            {
                string strValue = null;
                command = m_database.Connection.CreateCommand();
                command.CommandText = strCommand;
                // ExecuteScalar returns null when no row matches, which falls through to the next
                // lookup. A DBNull or non-string column value makes the cast throw, and the empty
                // catch also treats that as "not found".
                strValue = (string)command.ExecuteScalar();
                if (strValue != null)
                    return strValue;
            }
            catch {}

            // erst nach allgemeinem Eintrag suchen
            strCommand = "SELECT ConfigValue FROM CONFIG WHERE ConfigKey = '" + strKey.Replace("'", "''") + "'";
            // The machine-wide row is read only when the per-user read found nothing or failed.
            try 
            {
                string strValue = null;
                command = m_database.Connection.CreateCommand();
                command.CommandText = strCommand;
                strValue = (string)command.ExecuteScalar();
                if (strValue != null)
                    return strValue;
            }
            catch {}

            // dann Defaultwert benutzen
            return strDefault;
        }

        /// <summary>
        /// Same three-step lookup as getValue (per-user key, plain key, default), but against the
        /// CONFIGLONG table. Values written with setValue are therefore not visible here, and the
        /// reverse also holds.
        /// </summary>
        public string getValueLong(string strKey, string strDefault)
        {
            string strCommand;
            DbCommand command;

            // erst nach userspezifischem Eintrag suchen
            strCommand = "SELECT ConfigValue FROM CONFIGLONG WHERE ConfigKey = '" + (m_strUser + strKey).Replace("'", "''") + "'";
            try
            {
                string strValue = null;
                command = m_database.Connection.CreateCommand();
                command.CommandText = strCommand;
                strValue = (string)command.ExecuteScalar();
                if (strValue != null)
                    return strValue;
            }
            catch { }

            // erst nach allgemeinem Eintrag suchen
            strCommand = "SELECT ConfigValue FROM CONFIGLONG WHERE ConfigKey = '" + strKey.Replace("'", "''") + "'";
            try
            {
                string strValue = null;
                command = m_database.Connection.CreateCommand();
                command.CommandText = strCommand;
                strValue = (string)command.ExecuteScalar();
                if (strValue != null)
                    return strValue;
            }
            catch { }

            // dann Defaultwert benutzen
            return strDefault;
        }

        /// <summary>
        /// Writes the value under the plain key and then under the per-user key, both in CONFIG.
        /// Because getValue prefers the per-user row, the value this user wrote is the one read
        /// back on this machine, while the plain row gives other users on the machine their
        /// fallback. strValue must not be null: its Replace call builds the command outside any
        /// try.
        /// </summary>
        public int setValue(string strKey, string strValue)
        {
            // The machine-wide write happens first. If it fails, nothing per-user is written and 1
            // is returned. If it succeeds but the per-user write then fails, the machine-wide row
            // keeps the new value.
            if (setValueMachine(strKey, strValue) != 0)
                return 1;
            // From here on strKey carries the user prefix, so the log text and the error message
            // below show the prefixed key.
            strKey = m_strUser + strKey;

            // erst Update probieren
            string strCommand = "UPDATE Config SET ConfigValue = '" + strValue.Replace("'", "''") + "', LastChange = '" + m_database.CurrentTimestamp + "' WHERE ConfigKey = '" + strKey.Replace("'", "''") + "'";
            // The command is created before the try, so a failure of the connection itself is not
            // caught here.
            DbCommand command = m_database.Connection.CreateCommand();
            command.CommandText = strCommand;
            try
            {
                // ExecuteNonQuery returns the affected row count. A count of 0 means the key has
                // no row yet, so a new row is inserted. An existing key is therefore never
                // duplicated by this method.
                if (command.ExecuteNonQuery() == 0)
                {
                    // dann Insert probieren
                    string strReplikID = Replication.NextReplikID();
                    // Each inserted row gets a fresh ReplikID from Replication.NextReplikID;
                    // updates keep the row's existing ReplikID and only change the value and
                    // LastChange.
                    string strCommand2 = "INSERT INTO Config( ConfigKey, ConfigValue, LastChange, ReplikID) Values( '" + strKey.Replace("'", "''") + "', '" + strValue.Replace("'", "''") + "', '" + m_database.CurrentTimestamp + "', '" + strReplikID + "')";
                    // The full INSERT text is logged at debug level under 9002, the same number
                    // setValueMachine uses.
                    m_database.OnLogMessage(this, new LogEventArgs(LogType.Debug, 9002, strCommand2));
                    DbCommand command2 = m_database.Connection.CreateCommand();
                    command2.CommandText = strCommand2;
                    command2.ExecuteNonQuery();
                }
            }
            catch (Exception exc)
            {
                // The log entry carries the exception message. The error shown to the user comes
                // from resource 3000 with the key as its argument.
                m_database.OnLogMessage(this, new LogEventArgs(LogType.Debug, 3000, strKey + " " + exc.Message));
                ZenlaLix.Errors.Error.showErrorText(m_database.ResourceManager, 3000, strKey);
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// CONFIGLONG counterpart of setValue, with the same machine-then-user order and 0/1
        /// result. A null value is a no-op that reports success, so neither row is touched or
        /// cleared.
        /// </summary>
        public int setValueLong(string strKey, string strValue)
        {
            if (strValue == null)
                return 0;

            // As in setValue, a failed machine-wide write stops the method before the per-user
            // write.
            if (setValueLongMachine(strKey, strValue) != 0)
                return 1;
            strKey = m_strUser + strKey;

            // erst Update probieren
            string strCommand = "UPDATE ConfigLong SET ConfigValue = '" + strValue.Replace("'", "''") + "', LastChange = '" + m_database.CurrentTimestamp + "' WHERE ConfigKey = '" + strKey.Replace("'", "''") + "'";
            DbCommand command = m_database.Connection.CreateCommand();
            command.CommandText = strCommand;
            try
            {
                if (command.ExecuteNonQuery() == 0)
                {
                    // dann Insert probieren
                    string strReplikID = Replication.NextReplikID();
                    // Inserted rows get a new ReplikID; the statement is logged under 9003 rather
                    // than 9002 so the two tables can be told apart in the log.
                    string strCommand2 = "INSERT INTO ConfigLong( ConfigKey, ConfigValue, LastChange, ReplikID) Values( '" + strKey.Replace("'", "''") + "', '" + strValue.Replace("'", "''") + "', '" + m_database.CurrentTimestamp + "', '" + strReplikID + "')";
                    m_database.OnLogMessage(this, new LogEventArgs(LogType.Debug, 9003, strCommand2));
                    DbCommand command2 = m_database.Connection.CreateCommand();
                    command2.CommandText = strCommand2;
                    command2.ExecuteNonQuery();
                }
            }
            catch
            {
                // Unlike setValue, this catch does not receive the exception, so only the key
                // reaches the log, under 3001.
                m_database.OnLogMessage(this, new LogEventArgs(LogType.Debug, 3001, strKey));
                ZenlaLix.Errors.Error.showErrorText(m_database.ResourceManager, 3001, strKey);
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Reads only the plain key from CONFIG, with no per-user prefix and no second lookup;
        /// every machine-wide property goes through here. A missing row, a DBNull value or any
        /// database error all return strDefault.
        /// </summary>
        public string getValueMachine(string strKey, string strDefault)
        {
            string strValue = null;
            string strCommand = "SELECT ConfigValue FROM CONFIG WHERE ConfigKey = '" + strKey.Replace("'", "''") + "'";
            try
            {
                DbCommand command = m_database.Connection.CreateCommand();
                command.CommandText = strCommand;
                strValue = (string)command.ExecuteScalar();
            }
            catch { }
            if (strValue == null)
                return strDefault;
            return strValue;
        }

        /// <summary>
        /// CONFIGLONG version of getValueMachine, with the same default-on-anything-missing rule.
        /// </summary>
        public string getValueLongMachine(string strKey, string strDefault)
        {
            string strValue = null;
            string strCommand = "SELECT ConfigValue FROM CONFIGLONG WHERE ConfigKey = '" + strKey.Replace("'", "''") + "'";
            try
            {
                DbCommand command = m_database.Connection.CreateCommand();
                command.CommandText = strCommand;
                strValue = (string)command.ExecuteScalar();
            }
            catch { }
            if (strValue == null)
                return strDefault;
            return strValue;
        }

        /// <summary>
        /// Upsert of one plain-key row in CONFIG: an UPDATE, then an INSERT with a new ReplikID
        /// when the UPDATE touched no rows. It returns 0 on success and 1 after logging and showing
        /// error 3000. A null strValue throws NullReferenceException while the command text is
        /// built, before the try.
        /// </summary>
        public int setValueMachine(string strKey, string strValue)
        {
            // erst Update probieren
            string strCommand = "UPDATE Config SET ConfigValue = '" + strValue.Replace("'", "''") + "', LastChange = '" + m_database.CurrentTimestamp + "' WHERE ConfigKey = '" + strKey.Replace("'", "''") + "'";
            DbCommand command = m_database.Connection.CreateCommand();
            command.CommandText = strCommand;
            try
            {
                if (command.ExecuteNonQuery() == 0)
                {
                    // dann Insert probieren
                    string strReplikID = Replication.NextReplikID();
                    string strCommand2 = "INSERT INTO Config( ConfigKey, ConfigValue, LastChange, ReplikID) Values( '" + strKey.Replace("'", "''") + "', '" + strValue.Replace("'", "''") + "', '" + m_database.CurrentTimestamp + "', '" + strReplikID + "')";
                    m_database.OnLogMessage(this, new LogEventArgs(LogType.Debug, 9002, strCommand2));
                    DbCommand command2 = m_database.Connection.CreateCommand();
                    command2.CommandText = strCommand2;
                    command2.ExecuteNonQuery();
                }
            }
            catch (Exception exc)
            {
                m_database.OnLogMessage(this, new LogEventArgs(LogType.Debug, 3000, strKey + " " + exc.Message));
                ZenlaLix.Errors.Error.showErrorText(m_database.ResourceManager, 3000, strKey);
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Upsert of one plain-key row in CONFIGLONG. A null value returns 0 without writing, and a
        /// failure logs and shows error 3001 and returns 1.
        /// </summary>
        public int setValueLongMachine(string strKey, string strValue)
        {
            if (strValue == null)
                return 0;

            // erst Update probieren
            string strCommand = "UPDATE ConfigLong SET ConfigValue = '" + strValue.Replace("'", "''") + "', LastChange = '" + m_database.CurrentTimestamp + "' WHERE ConfigKey = '" + strKey.Replace("'", "''") + "'";
            DbCommand command = m_database.Connection.CreateCommand();
            command.CommandText = strCommand;
            try
            {
                if (command.ExecuteNonQuery() == 0)
                {
                    // dann Insert probieren
                    string strReplikID = Replication.NextReplikID();
                    string strCommand2 = "INSERT INTO ConfigLong( ConfigKey, ConfigValue, LastChange, ReplikID) Values( '" + strKey.Replace("'", "''") + "', '" + strValue.Replace("'", "''") + "', '" + m_database.CurrentTimestamp + "', '" + strReplikID + "')";
                    m_database.OnLogMessage(this, new LogEventArgs(LogType.Debug, 9003, strCommand2));
                    DbCommand command2 = m_database.Connection.CreateCommand();
                    command2.CommandText = strCommand2;
                    command2.ExecuteNonQuery();
                }
            }
            catch
            {
                m_database.OnLogMessage(this, new LogEventArgs(LogType.Debug, 3001, strKey));
                ZenlaLix.Errors.Error.showErrorText(m_database.ResourceManager, 3001, strKey);
                return 1;
            }
            return 0;
        }

        #region Backup

        /// <summary>
        /// Machine-wide time of the last incremental backup. A missing row reads as the fixed
        /// default, which callers can treat as "no backup yet". Both directions use the invariant
        /// "G" pattern, so the stored text does not depend on the user's culture; text in any other
        /// form makes DateTime.Parse throw.
        /// </summary>
        public DateTime LastIncrementalBackup
        {
            get
            {
                DateTime defaultValue = new DateTime(2000, 1, 1);
                return DateTime.Parse(getValueMachine("Backup.LastIncremental", defaultValue.ToString("G", DateTimeFormatInfo.InvariantInfo)), DateTimeFormatInfo.InvariantInfo);
            }
            set
            {
                setValueMachine("Backup.LastIncremental", value.ToString("G", DateTimeFormatInfo.InvariantInfo));
            }
        }

        /// <summary>
        /// Same storage and default rules as LastIncrementalBackup, under its own key.
        /// </summary>
        public DateTime LastFullBackup
        {
            get
            {
                DateTime defaultValue = new DateTime(2000, 1, 1);
                return DateTime.Parse(getValueMachine("Backup.LastFull", defaultValue.ToString("G", DateTimeFormatInfo.InvariantInfo)), DateTimeFormatInfo.InvariantInfo);
            }
            set
            {
                setValueMachine("Backup.LastFull", value.ToString("G", DateTimeFormatInfo.InvariantInfo));
            }
        }

        /// <summary>
        /// The default is the "Backup" subfolder of m_database.Directory, built on each read, so it
        /// follows that directory until a value is stored explicitly.
        /// </summary>
        public string BackupDirectory
        {
            get
            {
                string strDirectory = System.IO.Path.Combine(m_database.Directory, "Backup");
                return getValueMachine("Backup.Directory", strDirectory);
            }
            set
            {
                setValueMachine("Backup.Directory", value);
            }
        }

        #endregion
        #region UpdateCheck

        /// <summary>
        /// Date of the last update check, stored and parsed like the backup dates, with the same
        /// fixed default when the key is missing.
        /// </summary>
        public DateTime LastUpdateCheckDate
        {
            get
            {
                DateTime defaultValue = new DateTime(2000, 1, 1);
                return DateTime.Parse(getValueMachine("LastUpdateCheck", defaultValue.ToString("G", DateTimeFormatInfo.InvariantInfo)), DateTimeFormatInfo.InvariantInfo);
            }
            set
            {
                setValueMachine("LastUpdateCheck", value.ToString("G", DateTimeFormatInfo.InvariantInfo));
            }
        }

        /// <summary>
        /// Missing key reads as enabled. The comparison is case-sensitive against "True", so stored
        /// text such as "true" or "1" reads as false.
        /// </summary>
        public bool AutoUpdateCheck
        {
            get
            {
                if (getValueMachine("AutoUpdateCheck", true.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("AutoUpdateCheck", value.ToString());
            }
        }

        #endregion
        #region ID

        /// <summary>
        /// Defaults to false when the key is missing. Only the exact text "True" reads as true.
        /// </summary>
        public bool IsCustomerIDNumeric
        {
            get
            {
                if (getValueMachine("Customer.IsNumeric", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            // A request to switch on is checked against the existing customer rows. If
            // Customer.AllCustomerIDNumeric reports false, "False" is stored instead, without an
            // error. Switching off is always stored as given.
            set
            {
                bool bValue = value;

                // pruefen, ob alle vorhandenen IDs numerisch sind und ggf zurueckweisen
                if (bValue)
                {
                    Customer CustomerTable = new Customer(m_database);
                    if (CustomerTable.AllCustomerIDNumeric() == false)
                    {
                        bValue = false;
                    }
                }
                setValueMachine("Customer.IsNumeric", bValue.ToString());
            }
        }

        /// <summary>
        /// Same rule as IsCustomerIDNumeric, but checked with HeatingSystem.AllSystemIDNumeric
        /// against the system table, and stored under "System.IsNumeric".
        /// </summary>
        public bool IsSystemIDNumeric
        {
            get
            {
                if (getValueMachine("System.IsNumeric", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                bool bValue = value;

                // pruefen, ob alle vorhandenen IDs numerisch sind und ggf zurueckweisen
                if (bValue)
                {
                    HeatingSystem SystemTable = new HeatingSystem(m_database);
                    if (SystemTable.AllSystemIDNumeric() == false)
                    {
                        bValue = false;
                    }
                }
                setValueMachine("System.IsNumeric", bValue.ToString());
            }
        }

        /// <summary>
        /// Missing key reads as true; any stored text other than "True" reads as false.
        /// </summary>
        public bool CustomerShowProposal
        {
            get
            {
                if (getValueMachine("Customer.ShowProposal", true.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("Customer.ShowProposal", value.ToString());
            }
        }

        public bool SystemShowProposal
        {
            get
            {
                if (getValueMachine("System.ShowProposal", true.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("System.ShowProposal", value.ToString());
            }
        }

        /// <summary>
        /// True when either the stored flag is "True" or the text of Location, lowercased
        /// invariantly, contains "zh". In the second case the setter can still store "False", but
        /// the getter keeps returning true.
        /// </summary>
        public bool ShowOffsetFactor
        {
            get
            {
                bool IsSwitchedOn = getValueMachine("System.ShowOffsetFactor", false.ToString()) == true.ToString();

                bool IsChinese = Location.ToString().ToLowerInvariant().Contains("zh");

                if (IsSwitchedOn || IsChinese)
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("System.ShowOffsetFactor", value.ToString());
            }
        }
        #endregion ID


        /// <summary>
        /// Per-user window rectangle, read through getValue so each computer/user pair keeps its
        /// own placement. The getter clamps the stored rectangle into the current working area of
        /// the primary screen; non-numeric stored text makes Convert.ToInt32 throw.
        /// </summary>
        public Rectangle MainWindowBounds
        {
            get
            {
                Rectangle bounds = new Rectangle();
                bounds.X = Convert.ToInt32(getValue("MainWindow.PosX", "100"));
                bounds.Y = Convert.ToInt32(getValue("MainWindow.PosY", "100"));
                bounds.Width = Convert.ToInt32(getValue("MainWindow.Width", "1024"));
                bounds.Height = Convert.ToInt32(getValue("MainWindow.Height", "768"));

                // Korrektur auf gueltiges Fenster vornehmen
                Rectangle WorkingArea = SystemInformation.WorkingArea;
                // The size is clamped first, so the position shifts below can always fit the
                // window without pushing its left or top edge out of the area.
                if (bounds.Width > WorkingArea.Width)
                    bounds.Width = WorkingArea.Width;
                if (bounds.Height > WorkingArea.Height)
                    bounds.Height = WorkingArea.Height;
                if (bounds.X < WorkingArea.X)
                    bounds.X = WorkingArea.X;
                if (bounds.Y < WorkingArea.Y)
                    bounds.Y = WorkingArea.Y;
                // Windows that stick out to the right or bottom are moved back in, keeping their
                // size. With a working area at 0,0 of 1920x1040, a stored X of 1500 and a width of
                // 1024 end past 1920, so X becomes 1920 - 1024 = 896.
                if (bounds.X + bounds.Width > WorkingArea.X + WorkingArea.Width)
                    bounds.X = WorkingArea.X + WorkingArea.Width - bounds.Width;
                if (bounds.Y + bounds.Height > WorkingArea.Y + WorkingArea.Height)
                    bounds.Y = WorkingArea.Y + WorkingArea.Height - bounds.Height;

                return bounds;
            }
            set
            {
                // Rectangles of width 200 or less or height 100 or less are dropped and leave the
                // previous values stored. A 160x28 rectangle, for example, does not overwrite a
                // saved 1024x768 placement.
                if (value.Width > 200 && value.Height > 100)
                {
                    setValue("MainWindow.PosX", Convert.ToString(value.X));
                    setValue("MainWindow.PosY", Convert.ToString(value.Y));
                    setValue("MainWindow.Width", Convert.ToString(value.Width));
                    setValue("MainWindow.Height", Convert.ToString(value.Height));
                }
            }
        }

        /// <summary>
        /// Same per-user storage and clamping as MainWindowBounds, with a smaller default size.
        /// </summary>
        public Rectangle LogWindowBounds
        {
            get
            {
                Rectangle bounds = new Rectangle();
                bounds.X = Convert.ToInt32(getValue("LogWindow.PosX", "100"));
                bounds.Y = Convert.ToInt32(getValue("LogWindow.PosY", "100"));
                bounds.Width = Convert.ToInt32(getValue("LogWindow.Width", "600"));
                bounds.Height = Convert.ToInt32(getValue("LogWindow.Height", "400"));

                // Korrektur auf gueltiges Fenster vornehmen
                Rectangle WorkingArea = SystemInformation.WorkingArea;
                if (bounds.Width > WorkingArea.Width)
                    bounds.Width = WorkingArea.Width;
                if (bounds.Height > WorkingArea.Height)
                    bounds.Height = WorkingArea.Height;
                if (bounds.X < WorkingArea.X)
                    bounds.X = WorkingArea.X;
                if (bounds.Y < WorkingArea.Y)
                    bounds.Y = WorkingArea.Y;
                if (bounds.X + bounds.Width > WorkingArea.X + WorkingArea.Width)
                    bounds.X = WorkingArea.X + WorkingArea.Width - bounds.Width;
                if (bounds.Y + bounds.Height > WorkingArea.Y + WorkingArea.Height)
                    bounds.Y = WorkingArea.Y + WorkingArea.Height - bounds.Height;

                return bounds;
            }
            // Unlike MainWindowBounds, there is no minimum size: every rectangle is stored as
            // given.
            set
            {
                setValue("LogWindow.PosX", Convert.ToString(value.X));
                setValue("LogWindow.PosY", Convert.ToString(value.Y));
                setValue("LogWindow.Width", Convert.ToString(value.Width));
                setValue("LogWindow.Height", Convert.ToString(value.Height));
            }
        }

        /// <summary>
        /// The default of 2000x1000 at the origin is larger than many working areas and is then cut
        /// down to the working area by the clamping below.
        /// </summary>
        public Rectangle FormEditBounds
        {
            get
            {
                Rectangle bounds = new Rectangle();
                bounds.X = Convert.ToInt32(getValue("FormEditWindow.PosX", "0"));
                bounds.Y = Convert.ToInt32(getValue("FormEditWindow.PosY", "0"));
                bounds.Width = Convert.ToInt32(getValue("FormEditWindow.Width", "2000"));
                bounds.Height = Convert.ToInt32(getValue("FormEditWindow.Height", "1000"));

                // Korrektur auf gueltiges Fenster vornehmen
                Rectangle WorkingArea = SystemInformation.WorkingArea;
                if (bounds.Width > WorkingArea.Width)
                    bounds.Width = WorkingArea.Width;
                if (bounds.Height > WorkingArea.Height)
                    bounds.Height = WorkingArea.Height;
                if (bounds.X < WorkingArea.X)
                    bounds.X = WorkingArea.X;
                if (bounds.Y < WorkingArea.Y)
                    bounds.Y = WorkingArea.Y;
                if (bounds.X + bounds.Width > WorkingArea.X + WorkingArea.Width)
                    bounds.X = WorkingArea.X + WorkingArea.Width - bounds.Width;
                if (bounds.Y + bounds.Height > WorkingArea.Y + WorkingArea.Height)
                    bounds.Y = WorkingArea.Y + WorkingArea.Height - bounds.Height;

                return bounds;
            }
            // Stores the rectangle as given, with no size check.
            set
            {
                setValue("FormEditWindow.PosX", Convert.ToString(value.X));
                setValue("FormEditWindow.PosY", Convert.ToString(value.Y));
                setValue("FormEditWindow.Width", Convert.ToString(value.Width));
                setValue("FormEditWindow.Height", Convert.ToString(value.Height));
            }
        }


        /// <summary>
        /// Unreadable stored text falls back to 0, the same value as the default.
        /// </summary>
        public int ImportType
        {
            get
            {
                try
                {
                    return Convert.ToInt32(getValueMachine("Import.Type", "0"));
                }
                catch { }
                return 0;
            }
            set
            {
                setValueMachine("Import.Type", Convert.ToString(value));
            }
        }

        public string ImportFile
        {
            get
            {
                // An empty string means no file has been stored.
                return getValueMachine("Import.File", String.Empty);
            }
            set
            {
                setValueMachine("Import.File", value);
            }
        }

        public bool IsFirstImportLineIgnored
        {
            get
            {
                // Missing key reads as true, so the first import line is skipped unless "False"
                // (or any text other than "True") has been stored.
                if (getValueMachine("Import.IgnoreFirstLine", true.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("Import.IgnoreFirstLine", value.ToString());
            }
        }

        public bool IsAdmin
        {
            get
            {
                if (getValueMachine("IsAdmin", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsAdmin", value.ToString());
            }
        }

        public bool IsPDA
        {
            get
            {
                if (getValueMachine("IsPDA", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsPDA", value.ToString());
            }
        }

        public bool IsDataSheet
        {
            get
            {
                if (getValueMachine("IsDataSheet", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsDataSheet", value.ToString());
            }
        }

        public int LoggerIntervall
        {
            get
            {
                // The default is both the fallback text and the value returned when the stored
                // text is not an integer.
                string strIntervall = getValueMachine("LoggerIntervall", "12");
                int iIntervall = 12;
                try
                {
                    iIntervall = Convert.ToInt32(strIntervall);
                }
                catch { }
                return iIntervall;
            }
            set
            {
                setValueMachine("LoggerIntervall", value.ToString());
            }
        }

        public bool IsLogger
        {
            get
            {
                if (getValueMachine("IsLogger", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsLogger", value.ToString());
            }
        }

        public bool IsObbera300
        {
            get
            {
                if (getValueMachine("IsObbera300", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera300", value.ToString());
            }
        }

        public bool IsObbera312
        {
            get
            {
                // Missing key reads as true; this flag and IsObbera330, IsObbera324, IsObbera320
                // and IsObbera350_2010 default to true, while the other IsObbera flags default to
                // false.
                if (getValueMachine("IsObbera312", true.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera312", value.ToString());
            }
        }

        public bool IsObbera314
        {
            get
            {
                bool defaultValue = false;

                if (getValueMachine("IsObbera314", defaultValue.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera314", value.ToString());
            }
        }

        public bool IsObbera330
        {
            get
            {
                bool defaultValue = true;

                if (getValueMachine("IsObbera330", defaultValue.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera330", value.ToString());
            }
        }

        public bool IsObbera338
        {
            get
            {
                if (getValueMachine("IsObbera338", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera338", value.ToString());
            }
        }

        public bool IsObbera330_380
        {
            get
            {
                bool defaultValue = false;

                if (getValueMachine("IsObbera330_380", defaultValue.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera330_380", value.ToString());
            }
        }

        public bool IsObbera330_380_Online
        {
            get
            {
                bool defaultValue = false;

                if (getValueMachine("IsObbera330_380_Online", defaultValue.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera330_380_Online", value.ToString());
            }
        }

        public bool IsObbera324
        {
            get
            {
                bool defaultValue = true;

                if (getValueMachine("IsObbera324", defaultValue.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera324", value.ToString());
            }
        }

        public bool IsObbera320
        {
            get
            {
                bool defaultValue = true;

                if (getValueMachine("IsObbera320", defaultValue.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera320", value.ToString());
            }
        }

        /// <summary>
        /// The getter returns true whatever the setter has stored under "IsObbera330_380_Allowed".
        /// </summary>
        public bool IsObbera330_380_Allowed
        {
            get
            {
                return true;
            }
            set
            {
                setValueMachine("IsObbera330_380_Allowed", value.ToString());
            }
        }

        public bool IsObbera350
        {
            get
            {
                if (getValueMachine("IsObbera350", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera350", value.ToString());
            }
        }

        public bool IsObbera350_2010
        {
            get
            {
                if (getValueMachine("IsObbera350_2010", true.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera350_2010", value.ToString());
            }
        }

        public bool IsObbera350_2010_Fake
        {
            get
            {
                if (getValueMachine("IsObbera350_2010_Fake", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera350_2010_Fake", value.ToString());
            }
        }

        public bool IgnoreObbera330_380BoxStatus
        {
            get
            {
                // Uses == instead of Equals, which gives the same case-sensitive string
                // comparison.
                if (getValueMachine("IgnoreObbera330_380BoxStatus", false.ToString()) == true.ToString())
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IgnoreObbera330_380BoxStatus", value.ToString());
            }
        }

        public bool IsObbera350Parallel
        {
            get
            {
                if (getValueMachine("IsObbera350Parallel", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera350Parallel", value.ToString());
            }
        }

        public bool IsObbera350Maritime
        {
            get
            {
                if (getValueMachine("IsObbera350Maritime", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera350Maritime", value.ToString());
            }
        }

        public bool IsObbera350Rinse
        {
            get
            {
                if (getValueMachine("IsObbera350Rinse", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera350Rinse", value.ToString());
            }
        }

        public bool IsObbera360
        {
            get
            {
                if (getValueMachine("IsObbera360", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera360", value.ToString());
            }
        }

        public bool IsObbera560
        {
            get
            {
                if (getValueMachine("IsObbera560", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsObbera560", value.ToString());
            }
        }

        public bool IsOnline314
        {
            get
            {
                if (getValueMachine("Obbera314.IsOnline", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("Obbera314.IsOnline", value.ToString());
            }
        }

        public bool LogCommunication
        {
            get
            {
                bool defaultValue = false;

                if (getValueMachine("LogCommunication", defaultValue.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("LogCommunication", value.ToString());
            }
        }

        public bool LogApplication
        {
            get
            {
                bool defaultValue = false;

                if (getValueMachine("LogApplication", defaultValue.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("LogApplication", value.ToString());
            }
        }

        /// <summary>
        /// Missing key reads as false.
        /// </summary>
        public bool HasHeizungscheck
        {
            get
            {
                if (getValueMachine("HasHeizungscheck", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("HasHeizungscheck", value.ToString());
            }
        }

        /// <summary>
        /// A stored "True" wins. Otherwise the result is IsComplianceTestingDemo, which can write
        /// to the database, so reading this property can change ComplianceTestingDemoDate.
        /// </summary>
        public bool HasComplianceTest
        {
            get
            {
                if (getValueMachine("HasComplianceTest", false.ToString()).Equals(true.ToString()))
                    return true;
                
                // This getter is where a stored demo date outside the 30-day window is reset, as
                // described on IsComplianceTestingDemo.
                return IsComplianceTestingDemo;
            }
            set
            {
                setValueMachine("HasComplianceTest", value.ToString());
            }
        }

        /// <summary>
        /// Each read builds a new CalibrationGasList from this Config, so changes to a returned
        /// list persist only after it is assigned back here, which calls its Save with this Config.
        /// </summary>
        public CalibrationGasList ComplianceTestCalibrationGases
        {
            get
            {
                return new CalibrationGasList(this);
            }
            set
            {
                value.Save(this);
            }
        }

        /// <summary>
        /// Same pattern as ComplianceTestCalibrationGases: a fresh list on every read, and
        /// persistence through Save on assignment.
        /// </summary>
        public ComplianceTestingFuelList ComplianceTestFuelList
        {
            get
            {
                return new ComplianceTestingFuelList(this);
            }
            set
            {
                value.Save(this);
            }
        }


        public bool IsDemo
        {
            get
            {
                if (getValueMachine("IsDemo", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsDemo", value.ToString());
            }
        }

        /// <summary>
        /// True only when today is 0 to 29.x days after ComplianceTestingDemoDate. A date 10 days
        /// back gives true. A date 40 days back, or one in the future (negative days), gives false
        /// and resets the stored date to DateTime.MinValue. Today minus MinValue is far above 3000
        /// days, so later reads do not write again. The getter's default date is also far more than
        /// 3000 days back, so it reads false without writing.
        /// </summary>
        public bool IsComplianceTestingDemo
        {
            get
            {
                DateTime TodayDate = DateTime.Today;
                TimeSpan TimespanInstallationDate = TodayDate - ComplianceTestingDemoDate;

                if (TimespanInstallationDate.TotalDays >= 0 && TimespanInstallationDate.TotalDays < 30)
                {
                    // installed within 30 days
                    return true;
                }
                else
                {
                    // not installed within 30 days
                    if(TimespanInstallationDate.TotalDays < 3000) // 8.2 years
                    {
                        // MinValue is earlier than the setter's EmptyDate, so the setter accepts
                        // it even though a date is already stored.
                        ComplianceTestingDemoDate = DateTime.MinValue;
                    }
                    return false; 
                }
            }
        }

        /// <summary>
        /// The stored date is parsed with the invariant culture; the same fixed default as the
        /// backup dates stands for "never set".
        /// </summary>
        public DateTime ComplianceTestingDemoDate
        {
            get
            {
                DateTime defaultValue = new DateTime(2000, 1, 1);
                DateTime dtInstallationDate = DateTime.Parse(getValueMachine("ComplianceTesting.DemoDate", defaultValue.ToString("G", DateTimeFormatInfo.InvariantInfo)), DateTimeFormatInfo.InvariantInfo);
                return dtInstallationDate;
            }
            set
            {
                // only set, if not already set or if given date is older
                DateTime EmptyDate = new DateTime(2000, 1, 1);
                // A new date is written only when the stored value equals EmptyDate (nothing set)
                // or when the new value is earlier than EmptyDate. Once a demo date is stored, a
                // later one cannot replace it, but DateTime.MinValue can.
                if (ComplianceTestingDemoDate == EmptyDate || value < EmptyDate)
                {
                    string strInstallationDate = value.ToString("G", DateTimeFormatInfo.InvariantInfo);
                    setValueMachine("ComplianceTesting.DemoDate", strInstallationDate);
                }
            }
        }

        public bool IsEnablingMSDAllowed
        {
            get
            {
                if (getValueMachine("IsEnablingMSDAllowed", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsEnablingMSDAllowed", value.ToString());
            }
        }

        /// <summary>
        /// Returns true without reading the database; there is no setter.
        /// </summary>
        public bool HasDataEntry
        {
            get
            {
                return true;
            }
        }

        public bool IsDemoMobile
        {
            get
            {
                if (getValueMachine("IsDemoMobile", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsDemoMobile", value.ToString());
            }
        }               

        public bool IsCustomerManagement
        {
            get
            {
                if (getValueMachine("IsCustomerManagement", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsCustomerManagement", value.ToString());
            }
        }                            

        public bool HasFolder
        {
            get
            {
                // Missing key reads as true.
                if (getValueMachine("HasFolder", true.ToString()).Equals(true.ToString()))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
                setValueMachine("HasFolder", value.ToString());
            }
        }

        public bool ShowMiniOnlineForm
        {
            get
            {
                return (getValueMachine("ShowMiniOnlineForm", false.ToString()).Equals(true.ToString()));
            }
            set
            {
                setValueMachine("ShowMiniOnlineForm", value.ToString());
            }
        }

        /// <summary>
        /// Per-user flag read through getValue, unlike most flags here, so it can differ between
        /// users on one machine. A missing key reads as true.
        /// </summary>
        public bool BackupOnlineValues
        {
            get
            {
                if (getValue("BackupOnlineValues", true.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValue("BackupOnlineValues", value.ToString());
            }
        }

        /// <summary>
        /// Per-user setting. A stored 0, a negative number or a missing key maps to
        /// ColorSchemeType.Standard; a positive number is cast to the enum unchecked. Non-numeric
        /// stored text makes Int32.Parse throw.
        /// </summary>
        public ColorSchemeType ColorSchemeType
        {
            get
            {
                string strColorSchemeType = getValue("ColorSchemeType", "0");
                int iColorSchemeType = Int32.Parse(strColorSchemeType);

                if (iColorSchemeType > 0)               // backward compatible
                    return (ColorSchemeType)iColorSchemeType;
                else
                    return ColorSchemeType.Standard;
            }
            set
            {
                int iColorSchemeType = (int)(value);
                setValue("ColorSchemeType", iColorSchemeType.ToString());
            }
        }

        /// <summary>
        /// Stored per user as "R,G,B" decimal text; alpha is not kept. Text with fewer than three
        /// parts, non-numeric parts or parts outside 0..255 makes parsing or Color.FromArgb throw,
        /// and Color.Red is returned instead. "0,128,255" gives that opaque color.
        /// </summary>
        public Color UserColor
        {
            get
            {
                string strColor = getValue("UserColor", "255,0,0");

                string[] value;
                Color color;
                try
                {
                    value = strColor.Split(',');
                    color = Color.FromArgb(Int32.Parse(value[0]), Int32.Parse(value[1]), Int32.Parse(value[2]));
                }
                catch
                {
                    color = Color.Red;
                }
                return color;
            }
            set
            {
                // Writes only the red, green and blue components, so a translucent color is read
                // back as opaque.
                string strColor = value.R.ToString() + "," + value.G.ToString() + "," + value.B.ToString();
                setValue("UserColor", strColor);
            }
        }

        /// <summary>
        /// Non-numeric stored text falls back to 0. Any integer is cast to SyncConflict unchecked,
        /// even one with no named member.
        /// </summary>
        public SyncConflict SyncStrategie
        {
            get
            {
                int iSync = 0;
                try
                {
                    iSync = Convert.ToInt32(getValueMachine("SyncStrategie", "0"));
                }
                catch { }

                return (SyncConflict)iSync;
            }
            set
            {
                int iSync = (int)(value);
                setValueMachine("SyncStrategie", iSync.ToString());
            }
        }

        public bool IsTaskManagement
        {
            get
            {
                if (getValueMachine("IsTaskManagement", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("IsTaskManagement", value.ToString());
            }
        }


        /// <summary>
        /// The key carries the column number, so column 3 is stored under "Import.Column3". A
        /// column with no stored name reads as a single space, not as an empty string.
        /// </summary>
        public string GetImportColumn(int iColumn)
        {
            return getValueMachine("Import.Column" + iColumn.ToString(), " ");
        }

        /// <summary>
        /// The name is written under the same numbered key that GetImportColumn reads; a null name
        /// throws NullReferenceException in setValueMachine.
        /// </summary>
        public void SetImportColumn(string strName, int iColumn)
        {
            setValueMachine("Import.Column" + iColumn.ToString(), strName);
        }

        /// <summary>
        /// Defaults to the LCID of the current UI culture. Non-numeric stored text or a number
        /// outside the UInt16 range makes the conversion throw, and 0x0407 (1031 decimal, the same
        /// fallback as Country360) is returned.
        /// </summary>
        public UInt16 Country350
        {
            get
            {
                UInt16 country;

                try
                {
                    country = Convert.ToUInt16(getValueMachine("Obbera350.Country", CultureInfo.CurrentUICulture.LCID.ToString()));
                }
                catch
                {
                    return 0x0407;
                }

                return country;
            }
            set
            {
                setValueMachine("Obbera350.Country", Convert.ToString(value));
            }
        }

        /// <summary>
        /// Starts from 1031, replaced by the stored value or the current UI culture's LCID when
        /// that text converts. The switch then keeps only the eight listed LCIDs, so a stored 1049
        /// is returned as 1031.
        /// </summary>
        public int Country360
        {
            get
            {
                int country = 1031; // german as default
                try
                {
                    country = Convert.ToInt32(getValueMachine("Obbera360.Country", CultureInfo.CurrentUICulture.LCID.ToString()));
                }
                catch { }

                switch (country)
                {
                    case 1031:
                    case 1033:
                    case 1034:
                    case 1036:
                    case 1040:
                    case 1043:
                    case 2057:
                    case 2067:
                        break;

                    default:
                        country = 1031;
                        break;
                }

                return country;
            }
            set
            {
                setValueMachine("Obbera360.Country", Convert.ToString(value));
            }
        }

        /// <summary>
        /// Per-user setting; a missing key or non-numeric text gives 57600.
        /// </summary>
        public uint Baudrate560
        {
            get
            {
                try
                {
                    return Convert.ToUInt32(getValue("Baudrate.obbera560", "57600"));
                }
                catch { }

                return 57600;
            }
            set
            {
                setValue("Baudrate.obbera560", Convert.ToString(value));
            }
        }

        /// <summary>
        /// Prefers the per-user keys under "Obbera350.Connection". When no type has been stored
        /// (read as -1), it derives the connection from the older "Instrument.SerialPort" number.
        /// The setter writes only the newer keys, so after one save the older key is no longer
        /// consulted as long as the stored type is not negative.
        /// </summary>
        public Obbera350Connection Connection350
        {
            get
            {
                Obbera350Connection connection = new Obbera350Connection();

                int Type = Convert.ToInt32(getValue("Obbera350.Connection.Type", "-1"));
                if (Type < 0)
                {
                    // old value
                    int oldPort = Convert.ToInt32(getValue("Instrument.SerialPort", "1"));
                    // An older port number below 64 maps to an RS232 connection on that port
                    // number, so 3 becomes RS232 port 3, address 10.
                    if (oldPort < 64)
                    {
                        connection.Type = Obbera350ConnectionType.RS232;
                        connection.Port = oldPort;
                        connection.Address = 10;
                    }

                    // The numbers 64, 100 and 200 to 203 each select one connection type with port
                    // 1 and address 10. Any other number, such as 65 or 150, matches no branch,
                    // and the connection keeps the values it had when it was created.
                    if (oldPort == 64)
                    {
                        connection.Type = Obbera350ConnectionType.USBSerialAdapter;
                        connection.Port = 1;
                        connection.Address = 10;
                    }

                    if (oldPort == 100)
                    {
                        connection.Type = Obbera350ConnectionType.PCMCIA;
                        connection.Port = 1;
                        connection.Address = 10;
                    }

                    if (oldPort == 200)
                    {
                        connection.Type = Obbera350ConnectionType.CANCaseXL;
                        connection.Port = 1;
                        connection.Address = 10;
                    }

                    if (oldPort == 201)
                    {
                        connection.Type = Obbera350ConnectionType.CANCaseXLFast;
                        connection.Port = 1;
                        connection.Address = 10;
                    }

                    if (oldPort == 202)
                    {
                        connection.Type = Obbera350ConnectionType.VN1610;
                        connection.Port = 1;
                        connection.Address = 10;
                    }

                    if (oldPort == 203)
                    {
                        connection.Type = Obbera350ConnectionType.VN1610Fast;
                        connection.Port = 1;
                        connection.Address = 10;
                    }
                }
                else
                {
                    // new value
                    connection.Type = (Obbera350ConnectionType)Type;
                    // When a type is stored, port and address come from their own keys, with 1 and
                    // 10 as defaults. A non-numeric value in any of the three keys makes
                    // Convert.ToInt32 throw.
                    connection.Port = Convert.ToInt32(getValue("Obbera350.Connection.Port", "1"));
                    connection.Address = Convert.ToInt32(getValue("Obbera350.Connection.Address", "10"));
                }

                return connection;
            }
            // Stores the type as the enum's integer value, so a later read takes the newer path
            // above whenever that integer is 0 or more.
            set
            {
                int Type = (int)(value.Type);
                setValue("Obbera350.Connection.Type", Type.ToString());
                setValue("Obbera350.Connection.Port", Convert.ToString(value.Port));
                setValue("Obbera350.Connection.Address", Convert.ToString(value.Address));
            }
        }

        /// <summary>
        /// Same per-user storage as Connection350 but under "Obbera324.Connection", without the
        /// older fallback; a missing type reads as 2 cast to Obbera350ConnectionType.
        /// </summary>
        public Obbera350Connection Connection324
        {
            get
            {
                Obbera350Connection connection = new Obbera350Connection();
                int Type = Convert.ToInt32(getValue("Obbera324.Connection.Type", "2"));
                connection.Type = (Obbera350ConnectionType)Type;
                connection.Port = Convert.ToInt32(getValue("Obbera324.Connection.Port", "1"));
                connection.Address = Convert.ToInt32(getValue("Obbera324.Connection.Address", "10"));
                return connection;
            }
            set
            {
                int Type = (int)(value.Type);
                setValue("Obbera324.Connection.Type", Type.ToString());
                setValue("Obbera324.Connection.Port", Convert.ToString(value.Port));
                setValue("Obbera324.Connection.Address", Convert.ToString(value.Address));
            }
        }

        /// <summary>
        /// Same layout as Connection324, under "Obbera350_2010.Connection" keys, with the same
        /// defaults.
        /// </summary>
        public Obbera350Connection Connection350_2010
        {
            get
            {
                Obbera350Connection connection = new Obbera350Connection();
                int Type = Convert.ToInt32(getValue("Obbera350_2010.Connection.Type", "2"));
                connection.Type = (Obbera350ConnectionType)Type;
                connection.Port = Convert.ToInt32(getValue("Obbera350_2010.Connection.Port", "1"));
                connection.Address = Convert.ToInt32(getValue("Obbera350_2010.Connection.Address", "10"));
                return connection;
            }
            set
            {
                int Type = (int)(value.Type);
                setValue("Obbera350_2010.Connection.Type", Type.ToString());
                setValue("Obbera350_2010.Connection.Port", Convert.ToString(value.Port));
                setValue("Obbera350_2010.Connection.Address", Convert.ToString(value.Address));
            }
        }

        /// <summary>
        /// A missing key reads as 64, but non-numeric stored text reads as 0. The setter ignores
        /// values below 1, so 0 can only come from unreadable text.
        /// </summary>
        public int SerialPortLogger
        {
            get
            {
                try
                {
                    return Convert.ToInt32(getValue("Instrument.SerialPortLogger", "64"));
                }
                catch { }
                return 0;
            }
            set
            {
                if (value >= 1)
                    setValue("Instrument.SerialPortLogger", Convert.ToString(value));
            }
        }

        /// <summary>
        /// A missing key reads as 1, and unreadable text reads as 0. The setter ignores values
        /// below 1.
        /// </summary>
        public int SerialPortFlexim
        {
            get
            {
                try
                {
                    return Convert.ToInt32(getValue("Instrument.SerialPortFlexim", "1"));
                }
                catch { }
                return 0;
            }
            set
            {
                if (value >= 1)
                    setValue("Instrument.SerialPortFlexim", Convert.ToString(value));
            }
        }

        /// <summary>
        /// Per-user label grid size; a missing key gives 2 columns. Non-numeric text gives 0, and
        /// the setter drops 0 or negative values.
        /// </summary>
        public int BarcodeColumns
        {
            get
            {
                try
                {
                    return Convert.ToInt32(getValue("Barcode.Columns", "2"));
                }
                catch { }
                return 0;
            }
            set
            {
                if (value > 0)
                    setValue("Barcode.Columns", Convert.ToString(value));
            }
        }

        /// <summary>
        /// Same rules as BarcodeColumns, with 6 as the default line count.
        /// </summary>
        public int BarcodeLines
        {
            get
            {
                try
                {
                    return Convert.ToInt32(getValue("Barcode.Lines", "6"));
                }
                catch { }
                return 0;
            }
            set
            {
                if (value > 0)
                    setValue("Barcode.Lines", Convert.ToString(value));
            }
        }

        /// <summary>
        /// Same rules as BarcodeColumns, with 10 as the default size.
        /// </summary>
        public int BarcodeFontSize
        {
            get
            {
                try
                {
                    return Convert.ToInt32(getValue("Barcode.FontSize", "10"));
                }
                catch { }
                return 0;
            }
            set
            {
                if (value > 0)
                    setValue("Barcode.FontSize", Convert.ToString(value));
            }
        }

        public string BarcodePaper
        {
            get
            {
                return getValue("Barcode.Paper", String.Empty);
            }
            set
            {
                setValue("Barcode.Paper", value);
            }
        }

        public bool SynchronizeTime
        {
            get
            {
                // Missing key reads as true, so the instrument time is synchronized unless a value
                // other than "True" is stored.
                if (getValueMachine("Instrument.SynchronizeTime", true.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("Instrument.SynchronizeTime", value.ToString());
            }
        }

        public int OnlineSplitter
        {
            get
            {
                const int iDefaultOnlinesplitter = 0;
                try
                {
                    // The constant serves both as the default text and as the value returned when
                    // the stored text is not an integer.
                    return Convert.ToInt32(getValue("OnlineSplitter", iDefaultOnlinesplitter.ToString()));
                }
                catch { }
                return iDefaultOnlinesplitter;
            }
            set
            {
                setValue("OnlineSplitter", Convert.ToString(value));
            }
        }

        public string EnergyMonitorOrder
        {
            get
            {
                // The value is returned and stored as the raw semicolon-separated text; this
                // property does not check or split it.
                return getValue("EnergyMonitor.Order", "4;5;10;9;8;6;7;1;2;3");
            }
            set
            {
                setValue("EnergyMonitor.Order", value);
            }
        }


        public string OwnerCompany
        {
            get
            {
                // Owner fields are machine-wide and default to empty strings; a null assigned
                // through a setter throws NullReferenceException in setValueMachine.
                return getValueMachine("Owner.Company", String.Empty);
            }
            set
            {
                setValueMachine("Owner.Company", value);
            }
        }

        public string OwnerStreet
        {
            get
            {
                return getValueMachine("Owner.Street", String.Empty);
            }
            set
            {
                setValueMachine("Owner.Street", value);
            }
        }

        public string OwnerCity
        {
            get
            {
                return getValueMachine("Owner.City", String.Empty);
            }
            set
            {
                setValueMachine("Owner.City", value);
            }
        }

        public string OwnerPhone
        {
            get
            {
                return getValueMachine("Owner.Phone", String.Empty);
            }
            set
            {
                setValueMachine("Owner.Phone", value);
            }
        }

        public string OwnerFax
        {
            get
            {
                return getValueMachine("Owner.Fax", String.Empty);
            }
            set
            {
                setValueMachine("Owner.Fax", value);
            }
        }

        public string OwnerMobile
        {
            get
            {
                return getValueMachine("Owner.Mobile", String.Empty);
            }
            set
            {
                setValueMachine("Owner.Mobile", value);
            }
        }

        public string OwnerEmail
        {
            get
            {
                return getValueMachine("Owner.Email", String.Empty);
            }
            set
            {
                setValueMachine("Owner.Email", value);
            }
        }

        public string OwnerHomepage
        {
            get
            {
                return getValueMachine("Owner.Homepage", String.Empty);
            }
            set
            {
                setValueMachine("Owner.Homepage", value);
            }
        }

        public string PreferedTemperature
        {
            get
            {
                // The default unit code depends on CultureInfo.CurrentCulture rather than the UI
                // culture used by Country350 and Country360. Once a value is stored, the culture
                // no longer matters.
                string defaultValue = "0"; // Celsius, international standard
                int iCountry = CultureInfo.CurrentCulture.LCID;
                if (iCountry == 1033) // en-US
                    defaultValue = "1"; // English is fahrenheit, others use celsius
                return getValueMachine("PreferedTemperature", defaultValue);
            }
            set
            {
                setValueMachine("PreferedTemperature", value);
            }
        }

        public string PreferedLength
        {
            get
            {
                // Same culture-dependent default scheme as PreferedTemperature, with "2" as the
                // alternate code.
                string defaultValue = "0"; // m, international standard
                int iCountry = CultureInfo.CurrentCulture.LCID;
                if (iCountry == 1033) // en-US
                    defaultValue = "2"; // english is ft, others use m
                return getValueMachine("PreferedLength", defaultValue);
            }
            set
            {
                setValueMachine("PreferedLength", value);
            }
        }


        public string PreferedPressure
        {
            get
            {
                // Same scheme, with "2" as the alternate code.
                string defaultValue = "0"; // Pascal, international standard
                int iCountry = CultureInfo.CurrentCulture.LCID;
                if (iCountry == 1033) // en-US
                    defaultValue = "2"; // english is PSI, others use Pascal
                return getValueMachine("PreferedPressure", defaultValue);
            }
            set
            {
                setValueMachine("PreferedPressure", value);
            }
        }

        public string PreferedOilAmount
        {
            get
            {
                // Same scheme as the other preferred units, but the key is "OilAmount" and not
                // "PreferedOilAmount".
                string defaultValue = "0"; // l, international standard
                int iCountry = CultureInfo.CurrentCulture.LCID;
                if (iCountry == 1033) // en-US
                    defaultValue = "1"; // english is Gallon, others use l
                return getValueMachine("OilAmount", defaultValue);
            }
            set
            {
                setValueMachine("OilAmount", value);
            }
        }

        public string PreferedAltitude
        {
            get
            {
                // Same scheme, with "1" as the alternate code.
                string defaultValue = "0"; // meter, international standard
                int iCountry = CultureInfo.CurrentCulture.LCID;
                if (iCountry == 1033) // en-US
                    defaultValue = "1"; // english is feet, others use meter
                return getValueMachine("PreferedAltitude", defaultValue);
            }
            set
            {
                setValueMachine("PreferedAltitude", value);
            }
        }

        public string PreferedRefrigerant
        {
            get
            {
                // Same scheme, with "1" as the alternate code.
                string defaultValue = "0"; // kg, international standard
                int iCountry = CultureInfo.CurrentCulture.LCID;
                if (iCountry == 1033) // en-US
                    defaultValue = "1"; // english is lb, others use kg
                return getValueMachine("PreferedRefrigerant", defaultValue);
            }
            set
            {
                setValueMachine("PreferedRefrigerant", value);
            }
        }

        /// <summary>
        /// Adds the eight owner values to listData under field names equal to the property names.
        /// Each property read runs its own query, so this method makes eight database calls.
        /// </summary>
        public void FillOwnerData(FieldList listData)
        {

            listData.AddField("OwnerCompany", OwnerCompany);
            listData.AddField("OwnerStreet", OwnerStreet);
            listData.AddField("OwnerCity", OwnerCity);
            listData.AddField("OwnerPhone", OwnerPhone);
            listData.AddField("OwnerFax", OwnerFax);
            listData.AddField("OwnerMobile", OwnerMobile);
            listData.AddField("OwnerEmail", OwnerEmail);
            listData.AddField("OwnerHomepage", OwnerHomepage);
        }

        /// <summary>
        /// Returns the names of the CONFIGLONG keys under "Formula.&lt;iType&gt;." with that prefix
        /// removed, in key order. For iType 3, a key "Formula.3.Efficiency" yields "Efficiency".
        /// Any failure in the count yields an empty array; any failure while reading leaves the
        /// remaining slots null.
        /// </summary>
        public string[] GetAdditionalColumns(int iType)
        {
            // In SQL LIKE, % matches any rest of the key; an underscore or % inside the prefix
            // would also act as a wildcard.
            string strCommand = "SELECT COUNT(*) FROM CONFIGLONG WHERE ConfigKey LIKE 'Formula." + iType.ToString() + ".%'";
            int iCount = 0;
            try
            {
                DbCommand command = m_database.Connection.CreateCommand();
                command.CommandText = strCommand;
                // The count is unboxed straight to int. A provider that returns COUNT(*) as
                // another numeric type makes this cast throw, and the empty catch then leaves
                // iCount at 0.
                iCount = (int)command.ExecuteScalar();
            }
            catch { }

            // The array is sized from the first query. If more matching rows exist by the time the
            // second query runs, writing past the end throws, and the filled part is returned.
            string[] strColumns = new string[iCount];
            if (iCount == 0)
                return strColumns;

            strCommand = "SELECT * FROM CONFIGLONG WHERE ConfigKey LIKE 'Formula." + iType.ToString() + ".%' ORDER BY ConfigKey";
            try
            {
                int iFormula = 0;
                string strPrefix = "Formula." + iType.ToString() + ".";
                DbCommand command = m_database.Connection.CreateCommand();
                command.CommandText = strCommand;
                DbDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    // Column 0 of "SELECT *" is taken as the key column; the prefix length is
                    // removed from the front of that text.
                    string strFormula = reader.GetString(0);
                    strColumns[iFormula] = strFormula.Remove(0, strPrefix.Length);
                    iFormula++;
                }
                reader.Close();
            }
            catch { }

            return strColumns;
        }

        public string RefrigerantDefault
        {
            get
            {
                // Machine-wide; an empty string means no default has been stored.
                return getValueMachine("Refrigerant.Default", String.Empty);
            }
            set
            {
                setValueMachine("Refrigerant.Default", value);
            }
        }

        /// <summary>
        /// Per-user position; -1 is returned both for a missing key and for non-numeric text.
        /// </summary>
        public int MiniDisplayFormX
        {
            get
            {
                try
                {
                    return Convert.ToInt32(getValue("MiniDisplayForm.X", "-1"));
                }
                catch { }
                return -1;
            }
            set
            {
                setValue("MiniDisplayForm.X", Convert.ToString(value));
            }
        }

        /// <summary>
        /// Same rules as MiniDisplayFormX.
        /// </summary>
        public int MiniDisplayFormY
        {
            get
            {
                try
                {
                    return Convert.ToInt32(getValue("MiniDisplayForm.Y", "-1"));
                }
                catch { }
                return -1;
            }
            set
            {
                setValue("MiniDisplayForm.Y", Convert.ToString(value));
            }
        }

        public string LicenseKey
        {
            // Stored as plain text in the machine-wide CONFIG rows; empty when missing.
            get
            {
                return getValueMachine("LicenseKey", String.Empty);
            }
            set
            {
                setValueMachine("LicenseKey", value);
            }
        }

        public bool EMonLargeSystems
        {
            get
            {
                // Missing key reads as true.
                if (getValueMachine("EMonLargeSystems", true.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("EMonLargeSystems", value.ToString());
            }
        }

        public bool CheckMeasurementSignature
        {
            get
            {
                bool defaultValue = true;

                // Missing key reads as true.
                if (getValueMachine("CheckMeasurementSignature", defaultValue.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("CheckMeasurementSignature", value.ToString());
            }
        }
 
        /// <summary>
        /// Per-user; a missing key or unreadable text both give 0.
        /// </summary>
        public int ComplianceTestingMethod
        {
            get
            {
                try
                {
                    return Convert.ToInt32(getValue("ComplianceTestingMethod", "0"));
                }
                catch { }
                return 0;
            }
            set
            {
                setValue("ComplianceTestingMethod", Convert.ToString(value));
            }
        }

        public bool UseEmulatorComplianceTesting
        {
            get
            {
                if (getValueMachine("ComplianceTesting.UseEmulator", false.ToString()).Equals(true.ToString()))
                    return true;
                else
                    return false;
            }
            set
            {
                setValueMachine("ComplianceTesting.UseEmulator", value.ToString());
            }
        }

        /// <summary>
        /// A missing key gives 255, but non-numeric stored text gives 0, so the two cases return
        /// different values.
        /// </summary>
        public int ComplianceReportParts
        {
            get
            {
                try
                {
                    return Convert.ToInt32(getValue("ComplianceReportParts", "255"));
                }
                catch { }
                return 0;
            }
            set
            {
                setValue("ComplianceReportParts", Convert.ToString(value));
            }
        }

        /// <summary>
        /// Same rule as ComplianceReportParts: 255 when missing, 0 when unreadable.
        /// </summary>
        public int ComplianceCustomTemplateType
        {
            get
            {
                try
                {
                    return Convert.ToInt32(getValue("ComplianceCustomTemplateType", "255"));
                }
                catch { }
                return 0;
            }
            set
            {
                setValue("ComplianceCustomTemplateType", Convert.ToString(value));
            }
        }


        /// <summary>
        /// Stored in CONFIGLONG through the per-user long methods, so it can hold longer text than
        /// the CONFIG properties. It reads as empty when missing, and assigning null writes nothing
        /// and keeps the old value.
        /// </summary>
        public string Obbera350ConnectedSerialNumbers
        {
            get
            {                
                return getValueLong("T350ConnectedSerials", string.Empty);
            }
            set
            {
                setValueLong("T350ConnectedSerials", value);
            }
        }

    }
}
