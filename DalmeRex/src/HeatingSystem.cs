/*
 * Reads and writes the SYSTEM table through a shared Database object. It looks up and lists system
 * records, turns a FieldList into UPDATE and INSERT statements, chooses the next displayed ID, and
 * checks whether IDs or identifiers are already taken. It also deletes a system together with its
 * dependent rows, and stores and reads back an XML data sheet. Every query is a SQL string with
 * single quotes doubled, run on a command created from m_database.Connection; errors are either
 * passed to ShowDBError or caught and turned into a default return value. Each record carries two
 * identifiers: SystemID, which Insert replaces with a new GUID, and SystemIDShown, the value the
 * user sees; several lookups translate between them and hand back their input when nothing
 * matches.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Xml;

using Obbera.Base;
using Obbera.Base.Log;


namespace DalmeRex
{
	/// <summary>
	/// Holds no state besides the database passed to the constructor, so instances can be created
	/// wherever a Database is at hand; each public method opens its own commands.
	/// </summary>
	public class HeatingSystem
	{
		/// <summary>
		/// Supplies the connection, error display, logging, localization conversion, insert builder
		/// and timestamp used throughout; assigned once and never replaced.
		/// </summary>
		Database m_database;

		public HeatingSystem(Database database)
		{
			m_database = database;
		}

		//#+2FTN Check if all System IDs are numeric, earlier it was possible to enter string into the edit field
		public bool AllSystemIDNumeric()
		{
			// Starts as true, so an empty table counts as all numeric.
			bool retVal = true;
			try
			{
				DbCommand dbSystem_command = m_database.Connection.CreateCommand();
				dbSystem_command.CommandText = "SELECT SystemIDShown FROM SYSTEM";
				DbDataReader dbSystem_reader = dbSystem_command.ExecuteReader();
				// Stops reading at the first value that fails to convert; the remaining rows are
				// left unread before the reader is closed.
				while ((retVal == true) && (dbSystem_reader.Read() == true))
				{
					try
					{
						// The result is discarded; only whether Convert.ToInt32 throws matters. It
						// accepts surrounding whitespace and a sign, so " 42" and "-5" pass, while
						// "12a", an empty string or a value beyond Int32 range set retVal to
						// false.
						System.Convert.ToInt32(dbSystem_reader.GetString(0));
					}
					catch
					{
						retVal = false;
					}
				}
				dbSystem_reader.Close();
			}
			// clean exception
			catch (DbException e)
			{
				// A query error does not reset retVal, so the method reports true unless a
				// non-numeric value was already seen before the failure.
				m_database.ShowDBError(e);
			}
			return retVal;
		}

		//#liest Anlagen Daten, SystemID muss eindeutig sein
		public FieldList GetSystemDetails(string systemID, bool bInvariant)
		{
			// Stays an empty list when no row matches or the query throws a DbException, so
			// callers must cope with missing fields.
			FieldList retVal = new FieldList();
			// Doubling quotes keeps a value such as A'B inside the literal as 'A''B'.
			string	strSelect = "SELECT * FROM SYSTEM WHERE SystemID = '" + systemID.Replace("'", "''") + "'";
			DbCommand command = m_database.Connection.CreateCommand();
			command.CommandText = strSelect;
			try
			{
				DbDataReader dbReader = command.ExecuteReader(); 
				if (dbReader.Read() == true)
				{
					// Only the first matching row is read; bInvariant is handed on to
					// FillFromDataReader to choose how values are formatted.
					retVal = m_database.FillFromDataReader(dbReader, bInvariant);
					dbReader.Close();
					return retVal;
				}
				else
				{
					dbReader.Close();
					return retVal;
				}
			}
			// clean exception
			catch (DbException e)
			{
				m_database.ShowDBError(e);
			}
			return retVal;
		}

		/// <summary>
		/// Appends "Field = 'value', " only when the field is present in the list, so absent
		/// columns keep their stored value. The trailing comma is closed later by the LastChange
		/// assignment that Update always appends.
		/// </summary>
		private string BuildUpdate(string strUpdate, FieldList fields, string strField)
		{
			if (fields.IsAvailable(strField) == true)
			{
				strUpdate = strUpdate  + strField + " = '" +  fields.GetField(strField).Replace("'","''") + "', ";
			}
			return strUpdate;
		}

		/// <summary>
		/// Same as the overload above, but a present and empty value is replaced by strDefault; for
		/// example an empty BoilerPower is written as BoilerPower = '0'. Absent fields are still
		/// skipped, so the default never overwrites a column the caller did not send.
		/// </summary>
		private string BuildUpdate(string strUpdate, FieldList fields, string strField, string strDefault)
		{
			if (fields.IsAvailable(strField) == true)
			{
				string strValue = fields.GetField(strField);
				if (strValue.Length == 0)
				{
					strValue = strDefault;
				}
				strUpdate = strUpdate  + strField + " = '" +  strValue.Replace("'","''") + "', ";
			}
			return strUpdate;
		}

		/// <summary>
		/// Builds one UPDATE that touches only the columns present in fields, keyed by the SystemID
		/// field, and returns false if execution throws anything.
		/// </summary>
		public bool Update(FieldList fields)
		{
			string[] affectedDoubleValues = {"CrossDimA", "CrossDimB", "PitotFactor", "OffsetFactor", "TempAmbAir", "HumAmbAir", "DewpAmbAir", "AbsPressure", "Altitude"};
			string[] affectedDateTimeValues = {"InstallDate", "LastMaintenance", "NextMaintenance", "NextTelltaleChange"};
			// Runs before any value is copied into the SQL, so whatever ConvertLocalization does
			// to the double and date fields is what gets written.
			m_database.ConvertLocalization(fields, affectedDoubleValues, affectedDateTimeValues);
			string strDateTime;

			// Default for empty date fields: today at midnight, formatted with the "G" pattern of
			// the current culture.
			strDateTime = DateTime.Today.ToString("G", CultureInfo.CurrentCulture.DateTimeFormat);
			string strEmpty = DateTime.MinValue.ToString("G", CultureInfo.CurrentCulture.DateTimeFormat);
			// Only the SQL Server branch formats the default date with the invariant culture;
			// other database types keep the current-culture string.
			if (m_database.Type == DatabaseType.SQLServer)
			{
				// SQL-Server converts strings into datetime constants in American US format
				// although there are settings in the connection string with the correct language (see 2FUW)
				// this is not respected, therefor we must use US format here
				strDateTime = DateTime.Today.ToString("G", CultureInfo.InvariantCulture.DateTimeFormat);
				strEmpty = DateTime.MinValue.ToString("G", CultureInfo.CurrentCulture.DateTimeFormat);
			}

			string strUpdate;
			strUpdate = "UPDATE System SET ";
			strUpdate = BuildUpdate(strUpdate, fields, "SystemIDShown");
			strUpdate = BuildUpdate(strUpdate, fields, "Barcode");

			strUpdate = BuildUpdate(strUpdate, fields, "OwnerAddress");
			strUpdate = BuildUpdate(strUpdate, fields, "CustomerID");
			strUpdate = BuildUpdate(strUpdate, fields, "Identifier");
			strUpdate = BuildUpdate(strUpdate, fields, "Street");
			strUpdate = BuildUpdate(strUpdate, fields, "City");
			strUpdate = BuildUpdate(strUpdate, fields, "ZIPCode");
			strUpdate = BuildUpdate(strUpdate, fields, "Region");
			strUpdate = BuildUpdate(strUpdate, fields, "Country");
			strUpdate = BuildUpdate(strUpdate, fields, "ContactPerson");
			strUpdate = BuildUpdate(strUpdate, fields, "Phone");
			strUpdate = BuildUpdate(strUpdate, fields, "Mobile");
			strUpdate = BuildUpdate(strUpdate, fields, "Fax");
			strUpdate = BuildUpdate(strUpdate, fields, "EMail");

			strUpdate = BuildUpdate(strUpdate, fields, "BoilerManufacturer");
			strUpdate = BuildUpdate(strUpdate, fields, "BoilerType");
			strUpdate = BuildUpdate(strUpdate, fields, "BoilerPower",	"0");
			strUpdate = BuildUpdate(strUpdate, fields, "BoilerPowerText");
			strUpdate = BuildUpdate(strUpdate, fields, "BoilerPowerUnit");
			// An empty year field defaults to the current year as a four-digit string.
			strUpdate = BuildUpdate(strUpdate, fields, "BoilerYear",		Convert.ToString(DateTime.Today.Year));

			strUpdate = BuildUpdate(strUpdate, fields, "FurnaceManufacturer");
			strUpdate = BuildUpdate(strUpdate, fields, "FurnaceType");
			strUpdate = BuildUpdate(strUpdate, fields, "FurnacePower",	"0");
			strUpdate = BuildUpdate(strUpdate, fields, "FurnacePowerText");
			strUpdate = BuildUpdate(strUpdate, fields, "FurnacePowerUnit");
			strUpdate = BuildUpdate(strUpdate, fields, "FurnaceSerialNumber");
			strUpdate = BuildUpdate(strUpdate, fields, "FurnaceOrderNumber");
			strUpdate = BuildUpdate(strUpdate, fields, "FurnaceYear",		Convert.ToString(DateTime.Today.Year));
			strUpdate = BuildUpdate(strUpdate, fields, "FurnaceFuel");
			//#Felder vom SDU: Anlage bearbeiten
			strUpdate = BuildUpdate(strUpdate, fields, "NozzleSize");
			strUpdate = BuildUpdate(strUpdate, fields, "SprayAngle");
			strUpdate = BuildUpdate(strUpdate, fields, "OilPressure");

			//#Felder vom SDU: Vorschriften
			strUpdate = BuildUpdate(strUpdate, fields, "GasType");
			strUpdate = BuildUpdate(strUpdate, fields, "OperatingPressure");

			//#Felder vom SDU: Schornsteinberechnung
			strUpdate = BuildUpdate(strUpdate, fields, "PipeType");
			strUpdate = BuildUpdate(strUpdate, fields, "PipeLength");
			strUpdate = BuildUpdate(strUpdate, fields, "PipeWidth");
			strUpdate = BuildUpdate(strUpdate, fields, "PipeVolume");

			strUpdate = BuildUpdate(strUpdate, fields, "TelltaleNumber");
			strUpdate = BuildUpdate(strUpdate, fields, "FactoryNumber");
			// Empty date columns from here down default to strDateTime, so they are stored as
			// today rather than as an empty literal.
			strUpdate = BuildUpdate(strUpdate, fields, "InstallDate",	strDateTime);
			strUpdate = BuildUpdate(strUpdate, fields, "MaintenanceInterval",	"0");
			strUpdate = BuildUpdate(strUpdate, fields, "LastMaintenance",		strDateTime);
			strUpdate = BuildUpdate(strUpdate, fields, "NextMaintenance",		strDateTime);
			strUpdate = BuildUpdate(strUpdate, fields, "LastTelltaleChange",	strDateTime);
			strUpdate = BuildUpdate(strUpdate, fields, "NextTelltaleChange",	strDateTime);

			// Numeric columns default to "0" so an empty value is not written as an empty string
			// literal.
			strUpdate = BuildUpdate(strUpdate, fields, "Selection",				"0");
			strUpdate = BuildUpdate(strUpdate, fields, "CrossSectionType",		"0");
			strUpdate = BuildUpdate(strUpdate, fields, "CrossDimA",			"0");
			strUpdate = BuildUpdate(strUpdate, fields, "CrossDimB",			"0");
			strUpdate = BuildUpdate(strUpdate, fields, "PitotFactor",			"0");
			strUpdate = BuildUpdate(strUpdate, fields, "OffsetFactor",			"0");
			strUpdate = BuildUpdate(strUpdate, fields, "HumAmbAir",			"0");
			strUpdate = BuildUpdate(strUpdate, fields, "TempAmbAir",			"0");
			strUpdate = BuildUpdate(strUpdate, fields, "DewpAmbAir",			"0");
			strUpdate = BuildUpdate(strUpdate, fields, "AbsPressure",			"0");
			strUpdate = BuildUpdate(strUpdate, fields, "BoilerTypeInt",		"0");
			strUpdate = BuildUpdate(strUpdate, fields, "SmokeOutletType",		"0");
			strUpdate = BuildUpdate(strUpdate, fields, "InjectorType");
			strUpdate = BuildUpdate(strUpdate, fields, "AdditionalData1",		"0");
			strUpdate = BuildUpdate(strUpdate, fields, "AdditionalData2",		"0");
			strUpdate = BuildUpdate(strUpdate, fields, "AdditionalData3",		"0");
			strUpdate = BuildUpdate(strUpdate, fields, "AdditionalData4",		"0");
			strUpdate = BuildUpdate(strUpdate, fields, "AdditionalData5",		"0");
			strUpdate = BuildUpdate(strUpdate, fields, "AdditionalData6",		"0");
			strUpdate = BuildUpdate(strUpdate, fields, "StartUpBoiler",		Convert.ToString(DateTime.Today.Year));
			strUpdate = BuildUpdate(strUpdate, fields, "StartUpBurner",		Convert.ToString(DateTime.Today.Year));
			strUpdate = BuildUpdate(strUpdate, fields, "LastService",			Convert.ToString(DateTime.Today.Year));
			strUpdate = BuildUpdate(strUpdate, fields, "LastChimneyVisit",		Convert.ToString(DateTime.Today.Year));
			
			// These text columns have no default, so a present empty value is written as ''.
			strUpdate = BuildUpdate(strUpdate, fields, "Special01");
			strUpdate = BuildUpdate(strUpdate, fields, "Special02");
			strUpdate = BuildUpdate(strUpdate, fields, "Special03");
			strUpdate = BuildUpdate(strUpdate, fields, "Special04");
			strUpdate = BuildUpdate(strUpdate, fields, "Special05");
			strUpdate = BuildUpdate(strUpdate, fields, "Special06");
			strUpdate = BuildUpdate(strUpdate, fields, "Special07");
			strUpdate = BuildUpdate(strUpdate, fields, "Special08");
			strUpdate = BuildUpdate(strUpdate, fields, "Special09");
			strUpdate = BuildUpdate(strUpdate, fields, "Special10");
			strUpdate = BuildUpdate(strUpdate, fields, "Special11");
			strUpdate = BuildUpdate(strUpdate, fields, "Special12");
			strUpdate = BuildUpdate(strUpdate, fields, "Special13");
			strUpdate = BuildUpdate(strUpdate, fields, "Special14");
			strUpdate = BuildUpdate(strUpdate, fields, "Special15");
			strUpdate = BuildUpdate(strUpdate, fields, "Special16");
			strUpdate = BuildUpdate(strUpdate, fields, "Remark");

			strUpdate = BuildUpdate(strUpdate, fields, "Refrigerant");
			strUpdate = BuildUpdate(strUpdate, fields, "FillupRefrigerant");
			strUpdate = BuildUpdate(strUpdate, fields, "FillupOil");
			strUpdate = BuildUpdate(strUpdate, fields, "MaxPressLow");
			strUpdate = BuildUpdate(strUpdate, fields, "MaxPressHigh");
			strUpdate = BuildUpdate(strUpdate, fields, "Altitude");

			strUpdate = BuildUpdate(strUpdate, fields, "ComplThirdPCompanyName");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplThirdPPerson");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplThirdPStreet");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplThirdPCity");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplThirdPZipcode");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplThirdPPoBox");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplThirdPPoZipCode");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplThirdPPhone");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplThirdPEmail");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplThirdPPoCity");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplThirdPRemark");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplThirdPSameasFolder");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplSicNaics");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplDescription");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplTestDataDate");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplTestDataType");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplTestDataPoint");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplTestDataMmBtu");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplTestDataPsig");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplTestDataPermittedLoad");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplTestDataFuelUsage");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplTestDataFuelFrom");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplTestDataHourOperated");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplTestDataFuelHeatContent");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipment");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipmentId");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipmentManufacturer");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipmentModel");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipmentSerial");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipmentSiteRated");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipmentSiteRpm");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipmentPermitNo");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipmentPermitNOx");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipmentPermitCo");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipmentPermitUnit");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipmentPermitLoad");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplEquipmentO2Correct");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplFuelName");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplFuelType");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplFuelFFactor");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplFuelHeatInput");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplFuelSpecificFuelComsumption");
			strUpdate = BuildUpdate(strUpdate, fields, "ComplFuelEngineHorsepower");

			//#immer: letzte Veränderung
			strUpdate = strUpdate  + "LastChange = '" + m_database.CurrentTimestamp + "' WHERE SystemID = '" + fields.GetField("SystemID").Replace("'","''") + "'";
			// The statement is logged before execution. Because the LastChange assignment always
			// ends the SET list, a list holding only SystemID still yields "UPDATE System SET
			// LastChange = '...' WHERE SystemID = '...'".
			m_database.OnLogMessage(this, new LogEventArgs(LogType.General, 9101, strUpdate));

			DbCommand command = m_database.Connection.CreateCommand();
			command.CommandText = strUpdate;
			try
			{
				// Unlike the lookups, failure here is neither shown nor logged; the caller only
				// receives false.
				command.ExecuteNonQuery();
			}
			catch
			{
				return false;
			}
			return true;
		}

		/// <summary>
		/// Proposes a SystemIDShown in four stages. It returns "1" for an empty table, else the
		/// largest numeric shown ID plus one, else a random unused number, and after 100 taken
		/// candidates a fixed string.
		/// </summary>
		public string GetNextSystemID()
		{
			int iSystems;
			try
			{
				DbCommand command = m_database.Connection.CreateCommand();
				command.CommandText = "SELECT COUNT(*) FROM SYSTEM";
				iSystems = (int)command.ExecuteScalar();
			}
			// clean exception
			catch (DbException e)
			{
				m_database.ShowDBError(e);
				// On a count error the table is treated as non-empty, so the method skips the "1"
				// shortcut and keeps searching.
				iSystems = 1;
			}

			//#Einstiegsfall: keine Ids vorhanden, 1 anbieten
			if (iSystems == 0)
			{
				return "1";
			}

			//#Anhand letzter Systeme: größte Zahl nehmen und hochzählen
			string strValue						= "abc";
			// Sorting by the integer value puts the largest number first; as text, "9" would sort
			// above "10". If any shown ID cannot be converted the query can fail, and then
			// strValue keeps its initial value.
			string strSelect					= "SELECT SystemIDShown FROM SYSTEM ORDER BY int(SystemIDShown) DESC";
			try
			{
				DbCommand command = m_database.Connection.CreateCommand();
				command.CommandText = strSelect;
				DbDataReader dbSystem_reader = command.ExecuteReader();
				if(dbSystem_reader.Read() == true)
				{
					strValue = dbSystem_reader.GetString(0);
				}
				dbSystem_reader.Close();
			}
			catch
			{
			}
			try
			{
				int iValue = Convert.ToInt32(strValue);
				// For example, a largest value of "41" yields "42".
				return Convert.ToString(iValue + 1);
			}
			catch
			{
			}

			//#Old-School: diese Anzahl von Systemen hat Kunden, neue SystemID wird hinten angehängt
			int iOverflowCounter = 0;
			Random rnd = new Random();
			int number;
			int iCount;
			do
			{
				//#Neue Nummer suchen
				number = rnd.Next(100 * iSystems) + 1;
				iCount = 0;
				try
				{
					DbCommand command = m_database.Connection.CreateCommand();
					// iCount stays 0 when this query fails, so a failed check returns the
					// candidate as if it were free.
					command.CommandText = "SELECT COUNT(*) FROM SYSTEM WHERE SYSTEMIDSHOWN = '" +  Convert.ToString(number) + "'";
					DbDataReader dbSystem_reader = command.ExecuteReader();
					if(dbSystem_reader.Read() == true)
					{
						iCount = dbSystem_reader.GetInt32(0);
					}
					dbSystem_reader.Close();

				}
				// clean exception
				catch (DbException e)
				{
					m_database.ShowDBError(e);
				}

				//#Nummer gefunden
				if (iCount == 0)
				{
					return Convert.ToString(number);
				}
				// Bounds the loop to 100 candidates, each one confirmed already in use.
				iOverflowCounter++;
			}

			//#Notausgang
			while (iOverflowCounter < 100 );

			//#Fallback
			return "12345678";
		}

		public DatabaseError Insert(FieldList fields)
		{
			// A non-empty incoming SystemID is moved into SystemIDShown. SystemID is then replaced
			// by a new GUID, so the caller's list is modified and holds the new key after the
			// call.
			string strSystemIDShown = fields.GetField("SystemID");//#Anhand der System ID könnte man Shown ID retten falls beim 1. Einstiegsfall keine kundenspez. Vorschläge vorher vorhanden waren
			if (strSystemIDShown.Length > 0)
			{
				fields.SetField("SystemIDShown", strSystemIDShown);
			}
			fields.SetField("SystemID", Guid.NewGuid().ToString());

			string[] affectedDoubleValues = {"CrossDimA", "CrossDimB", "PitotFactor", "OffsetFactor", "TempAmbAir", "HumAmbAir", "DewpAmbAir", "AbsPressure", "Altitude"};
			string[] affectedDateTimeValues = {"InstallDate", "LastMaintenance", "NextMaintenance", "NextTelltaleChange"};
			// Uses the same field lists as Update, so inserted and updated rows go through the
			// same localization conversion.
			m_database.ConvertLocalization(fields, affectedDoubleValues, affectedDateTimeValues);
			string strInsert = m_database.MakeInsert("System", fields);

			m_database.OnLogMessage(this, new LogEventArgs(LogType.General, 9100, strInsert));

			DbCommand command = m_database.Connection.CreateCommand();
			command.CommandText = strInsert;
			try
			{
				command.ExecuteNonQuery();
			}
			catch (OleDbException ex)
			{
				// 9999 stands for an SQLState that is missing or not numeric; it falls through to
				// GeneralError.
				int iReason = 9999;
				try
				{
					iReason = Convert.ToInt32(ex.Errors[0].SQLState);
				}
				catch
				{
				}
				// The OLE DB path maps SQLState 3022 to DuplicateKey and returns without calling
				// ShowDBError in either case.
				if (iReason == 3022)
				{
					return DatabaseError.DuplicateKey;
				}
				return DatabaseError.GeneralError;
			}
			catch (SqlException ex)
			{
				// The SQL Server path maps error number 2627 to DuplicateKey without showing it;
				// every other SqlException is shown before GeneralError is returned. Exceptions of
				// other types are not caught here.
				if (ex.Errors[0].Number == 2627)
				{
					return DatabaseError.DuplicateKey;
				}
				m_database.ShowDBError(ex);
				return DatabaseError.GeneralError;
			}
			return DatabaseError.NoError;
		}

		public bool IsSystemIDUsed(string strSystemID)
		{
			// Exact, case-sensitive comparison on the internal key, unlike the shown-ID checks
			// below, which upper-case both sides.
			string strSelect = "SELECT COUNT(*) FROM SYSTEM WHERE SystemID = '" + strSystemID.Replace("'", "''") + "'";
			return HasResultAtLeastOneLine(strSelect);
		}

		public bool IsSystemIDShownUsed(string strSystemIDShown)
		{
			string strSelect = "SELECT COUNT(*) FROM SYSTEM WHERE UCASE(SystemIDShown) = '" + strSystemIDShown.ToUpper().Replace("'", "''") + "'";
			return HasResultAtLeastOneLine(strSelect);
		}

		public bool IsSystemIDShownUsedFolder(string strFolderID, string strSystemIDShown)
		{
			string strSelect;
			// Joins CUSTOMER and SYSTEM on CustomerID, so a shown ID counts as used only inside
			// the given customer; the customer ID match is exact, and the shown ID match ignores
			// case.
			strSelect = "SELECT COUNT(*) FROM CUSTOMER, SYSTEM WHERE Customer.CustomerID = '" + strFolderID.Replace("'", "''")
				+ "' AND UCASE(System.SystemIDShown) ='" + strSystemIDShown.ToUpper().Replace("'", "''") + "' AND Customer.CustomerID = System.CustomerID ";
			return HasResultAtLeastOneLine(strSelect);
		}

		/// <summary>
		/// Runs a COUNT query and reports whether it found one or more rows. A DbException yields
		/// true, so callers treat the value as taken and do not reuse it.
		/// </summary>
		private bool HasResultAtLeastOneLine(string strSelect)
		{
			try
			{
				DbCommand command = m_database.Connection.CreateCommand();
				command.CommandText = strSelect;
				int iResult = (int)command.ExecuteScalar();
				return (iResult >= 1);
			}
			catch (DbException e)
			{
				// not known to be unused
				m_database.ShowDBError(e);
				return true;
			}
		}

		public int GetNumberOfSystemsWithoutNoname()
		{
			// Rows whose CustomerID is '0' are left out of the count; any failure returns 0.
			string strSelect = "SELECT COUNT(*) FROM SYSTEM WHERE CustomerID <> '0'";
			try
			{
				DbCommand command = m_database.Connection.CreateCommand();
				command.CommandText = strSelect;
				return (int)command.ExecuteScalar();
			}
			catch
			{
			}
			return 0;
		}

		public DateTime GetLastChange(string strSystemID)
		{
			// Returned unchanged when no row matches or any error occurs, including reading a NULL
			// LastChange.
			DateTime dtVal = DateTime.MinValue;
			try
			{
				DbCommand command = m_database.Connection.CreateCommand();
				command.CommandText = "SELECT LastChange FROM SYSTEM WHERE SystemID = '" + strSystemID.Replace("'", "''") + "'";
				DbDataReader dbSystem_reader = command.ExecuteReader();
				if(dbSystem_reader.Read() == true)
				{
					dtVal = dbSystem_reader.GetDateTime(0);
				}
				dbSystem_reader.Close();
			}
			catch
			{
			}
			return dtVal;
		}

		//#Identifizierung doppelt, dann fehlt Meldung
		public bool IsSystemIdentifierUsed(string strSystemID)
		{
			// The parameter is compared with the Identifier column, not with SystemID, and case is
			// ignored.
			string strSelect = "SELECT COUNT(*) FROM SYSTEM WHERE UCASE(Identifier) = '" + strSystemID.ToUpper().Replace("'", "''") + "'";
			return HasResultAtLeastOneLine(strSelect);
		}

		// neue System ID aus Ordner-Folge-ID holen
		public string GetSystemIDFromFolder(string strIdentifier)
		{
			// When nothing matches, ExecuteScalar returns null and reading Length throws, which
			// the catch turns into returning the input unchanged. With several matches the first
			// row's SystemID is used.
			string strSelect = "SELECT SystemID FROM SYSTEM WHERE UCASE(Identifier) = '" + strIdentifier.ToUpper().Replace("'", "''") + "'";
			try
			{
				DbCommand command = m_database.Connection.CreateCommand();
				command.CommandText = strSelect;
				string strSystemID = (string)command.ExecuteScalar();
				if (strSystemID.Length > 0)
				{
					return strSystemID;
				}
			}
			catch
			{
			}
			return strIdentifier;
		}

		//#Neue System ID aus Anlagenname holen (PDF-Import: m_tbPathSystem.Text)
		public string GetSystemIDFromShownID(string strSystemIDShown)
		{
			// Same pattern as GetSystemIDFromFolder, but matched case-insensitively on
			// SystemIDShown; an empty or missing result returns the shown ID itself.
			string strSelect = "SELECT SystemID FROM SYSTEM WHERE UCASE(SystemIDShown) = '" + strSystemIDShown.ToUpper().Replace("'", "''") + "'";
			try
			{
				DbCommand command = m_database.Connection.CreateCommand();
				command.CommandText = strSelect;
				string strSystemID = (string)command.ExecuteScalar();
				if (strSystemID.Length > 0)
				{
					return strSystemID;
				}
			}
			catch
			{
			}
			return strSystemIDShown;
		}

		//#Wer Objekt (= System-ID) schon hat bleibt da wo er ist und wird nicht verschoben, Objekt-IDs dürfen nicht mehrfach existieren
		public bool IsSystemIDFolderUsed(string strFolder, string strLocation)
		{
			string strSelect;
			// Both the customer's shown ID and the system Identifier are compared
			// case-insensitively within the join.
			strSelect = "SELECT COUNT(*) FROM CUSTOMER, SYSTEM WHERE UCASE(Customer.CustomerIDShown) = '" + strFolder.ToUpper().Replace("'", "''")
				+ "' AND UCASE(System.Identifier) ='" + strLocation.ToUpper().Replace("'", "''") + "' AND Customer.CustomerID = System.CustomerID ";
			return HasResultAtLeastOneLine(strSelect);
		}


		//#Mit Ordner.ID (ganz) stehen 0 oder 1 System-IDs ohne UCase() (mehrere System-IDs an verschiedenen Stellen ist richtig, Fehler)
		public bool IsSystemIDFolderIDUsed(string strFolder, string strLocation)
		{
			string strSelect;
			// Unlike IsSystemIDFolderUsed, both comparisons are exact, and the system side matches
			// SystemIDShown rather than Identifier.
			strSelect = "SELECT COUNT(*) FROM CUSTOMER, SYSTEM WHERE Customer.CustomerIDShown = '" + strFolder.Replace("'", "''")
				+ "' AND System.SystemIDShown ='" + strLocation.Replace("'", "''") + "' AND Customer.CustomerID = System.CustomerID ";
			return HasResultAtLeastOneLine(strSelect);
		}

		//#Zur Beschleunigung SQL Datenbankzugriff: Systemidentifier via Ordner und Anlage ermitteln
		//#Wenn nicht möglich "-" zurückgeben
		public string GetSystemIDFolderLocation(string strFolder, string strLocation)
		{
			// "-" signals that nothing was found; it is kept when the query throws and restored
			// below when ExecuteScalar returns null.
			string strSystemID = "-";
			string strSelect;
			strSelect = "SELECT SystemID FROM CUSTOMER, SYSTEM WHERE Customer.CustomerIDShown = '" + strFolder.Replace("'", "''")
				+ "' AND System.Identifier ='" + strLocation.Replace("'", "''") + "' AND Customer.CustomerID = System.CustomerID";
			try
			{
				DbCommand command = m_database.Connection.CreateCommand();
				command.CommandText = strSelect;
				strSystemID = (string)command.ExecuteScalar();
			}
			catch
			{
			}
			if (strSystemID == null)
			{
				strSystemID = "-";
			}
			return strSystemID;
		}


		//# liest Anlagen Daten, SystemID muss eindeutig sein
		//# legt Daten auch noch in einer Liste ab (hat nicht alles)
		public virtual void FillSystemData(string strSystemID, FieldList listData, bool bInvariant)
		{
			// Reuses GetSystemDetails, so an unknown ID yields an empty list and no
			// System-prefixed fields are added.
			FieldList fieldsSystem = GetSystemDetails(strSystemID, bInvariant);
			for (int i=0;i<fieldsSystem.Count;i++)
			{
				string strName	= fieldsSystem.GetFieldName(i);
				string strValue	= fieldsSystem.GetField(i);
				// Each column is copied as "System" plus its name, for example City becomes
				// SystemCity; LastChange and ReplikID are skipped in any letter case.
				if ( strName.ToUpper().Equals("LASTCHANGE") == false && strName.ToUpper().Equals("REPLIKID") == false)
				{ 
					listData.AddField("System" + strName, strValue);
				}

			}
			// Adds one combined value built from ZIPCode and City by Address.CompleteCity.
			listData.AddField("SystemCityComplete", Address.CompleteCity(fieldsSystem.GetField("ZIPCode"), fieldsSystem.GetField("City")));
		}


		//#Löschen
		public void Delete(string strSystemID)
		{
			int iAnzahl = 0;
			FieldList fieldsIDs = new FieldList();
			//#Task-Tabelle
			string strSelect = "SELECT TaskID FROM TASK WHERE SystemID = '" + strSystemID.Replace("'", "''") + "'";
			DbCommand command = m_database.Connection.CreateCommand();
			command.CommandText = strSelect;
			DbDataReader reader;
			try
			{
				reader = command.ExecuteReader();
				while (reader.Read() == true)
				{
					// IDs are collected under keys "0", "1" and so on, and the reader is closed
					// before any delete runs. If the select fails, no tasks are deleted and the
					// method carries on.
					fieldsIDs.AddField(iAnzahl.ToString(), reader.GetString(0));
					iAnzahl++;
				}
				reader.Close();
			}
			catch
			{
			}
			int i;
			for (i = 0; i < fieldsIDs.Count; i++) 
			{
				m_database.Delete("Task", "TaskID", fieldsIDs[i]);
			}

			//#Systemdaten-Tabelle
			SystemData systemdata = new SystemData(m_database);
			// SystemData removes its own rows for this system; how it does so is its own concern.
			systemdata.DeleteAllSystemID(strSystemID);

			//#Measurement-Tabelle
			iAnzahl = 0;
			fieldsIDs = new FieldList();
			// Same collect-then-delete pattern as for tasks, reusing the list and counter after
			// resetting them.
			strSelect = "SELECT MeasurementID FROM Measurement WHERE SystemID = '" + strSystemID.Replace("'", "''") + "'";
			command = m_database.Connection.CreateCommand();
			command.CommandText = strSelect;
			try
			{
				reader = command.ExecuteReader();
				while (reader.Read() == true)
				{
					fieldsIDs.AddField(iAnzahl.ToString(), reader.GetString(0));
					iAnzahl++;
				}
				reader.Close();
			}
			catch
			{
			}
			for (i = 0; i < fieldsIDs.Count; i++) 
			{
				m_database.Delete("Measurement", "MeasurementID", fieldsIDs[i]);
			}

			//#Systemdaten
			m_database.Delete("System", "SystemID", strSystemID);
		}


		//#Setze die Felder vom Datenblatt, die Datenblatt-Logik ist in der Profi-DLL im SE oder im SDU
		public DatabaseError SetDataSheet(string strSystemID, FieldList fieldsData)
		{
			// Serialises every field as a child element of a DataSheet root, named after the field
			// and holding its value. It then stores the XML in the DataSheet column and also
			// stamps LastChange.
			StringWriter swXMLData;
			XmlTextWriter xmlData;

			//#Kunden-XML erstellen
			swXMLData = new StringWriter();
			xmlData = new XmlTextWriter(swXMLData);
			xmlData.Formatting = Formatting.Indented;

			xmlData.WriteStartDocument();
			xmlData.WriteStartElement("DataSheet");

			int i;
			for (i=0;i<fieldsData.Count;i++)
			{
				xmlData.WriteElementString(fieldsData.GetFieldName(i), fieldsData[i]);
			}

			//#Schliessende Tageen
			xmlData.WriteEndElement();
			xmlData.WriteEndDocument();
			// Closing the writer flushes everything into the StringWriter before ToString reads
			// it.
			xmlData.Close();

			//#Updateanweisung
			string strData = swXMLData.ToString();
			// The whole XML document is embedded as one quoted literal, so quotes inside field
			// values are doubled like any other string.
			string strUpdate =
				"UPDATE System SET DataSheet = '" + strData.Replace("'", "''")
				+ "', LastChange = '" + m_database.CurrentTimestamp 
				+ "' WHERE SystemID = '" + strSystemID.Replace("'", "''") + "'";

			DbCommand command = m_database.Connection.CreateCommand();
			command.CommandText = strUpdate;
			try
			{
				command.ExecuteNonQuery();
			}
			// clean exception
			catch (DbException e)
			{
				m_database.ShowDBError(e);
				return DatabaseError.GeneralError;
			}
			return DatabaseError.NoError;
		}

		//#Holt das Datenblatt für ein System
		public virtual void GetDataSheet(string strSystemID, FieldList fieldsData)
		{
			string strData = string.Empty;

			//#Kundendaten anhand der CustomerID holen
			string strSelect = "SELECT DataSheet FROM System WHERE SystemID = '" + strSystemID.Replace("'", "''") + "'";
			DbCommand command = m_database.Connection.CreateCommand();
			command.CommandText = strSelect;

			try
			{
				// "as string" turns a DBNull or a missing row into null, which the checks below
				// treat like an empty data sheet.
				strData = command.ExecuteScalar() as string;
			}
			// clean exception
			catch (DbException e)
			{
				m_database.ShowDBError(e);
				return;
			}

			if (strData == null)
			{
				return;
			}

			if (strData.Length == 0)
			{
				return;
			}

			//#Daten-XML parsen
			string strElementValue = string.Empty;
			StringReader srXML = new StringReader(strData);
			try
			{
				XmlTextReader xmlReader = new XmlTextReader(srXML);
				// Clearing the resolver stops the reader from loading external resources
				// referenced by the stored XML.
				xmlReader.XmlResolver = null;
				while (xmlReader.Read())
				{
					switch (xmlReader.NodeType)
					{
						case XmlNodeType.Text:
							strElementValue = xmlReader.Value;
							break;
						case XmlNodeType.EndElement:
							// The value is reset after every end tag, so the closing DataSheet
							// root also adds a field named DataSheet with an empty value.
							// Self-closing elements produce no EndElement and are not added.
							fieldsData.AddField(xmlReader.Name, strElementValue);
							strElementValue = string.Empty;
							break;
					}
				}
				xmlReader.Close();
				srXML.Close();
			}
			catch 
			{
			}
		}

		//#Bei alten Datensätzen der System-Tabelle ist das SystemIDShown Feld nicht gesetzt, setze es bei der Instanzierung der Datenbank (SystemIDShown = SystemID)
		public void SetSystemIDShown()
		{
			// Copies SystemID into SystemIDShown for every row through Update, which also stamps
			// LastChange. Update's result is ignored, and Update runs its own command while this
			// reader is still open.
			string strSystemID;
			string strSelect = "SELECT SystemID FROM SYSTEM";

			DbCommand command = m_database.Connection.CreateCommand();
			command.CommandText = strSelect;

			try
			{
				DbDataReader reader = command.ExecuteReader();
				while (reader.Read() == true)
				{
					strSystemID = reader.GetString(0);
					FieldList fields = new FieldList();
					fields.AddField("SystemID", strSystemID);
					fields.AddField("SystemIDShown", strSystemID);
					Update(fields);
				}
				reader.Close();
			}
			catch
			{
			}
		}

		//#SystemIDShown zu SystemID holen
		public string GetSystemIDShown(string strSystemID)
		{
			string strSelect = "SELECT SystemIDShown FROM SYSTEM WHERE SystemID = '" + strSystemID.Replace("'", "''") + "'";
			try
			{
				DbCommand command = m_database.Connection.CreateCommand();
				command.CommandText = strSelect;
				// An empty, NULL or missing shown ID, or any error, falls back to returning the
				// internal SystemID passed in.
				string strSystemIDShown = (string)command.ExecuteScalar();
				if (strSystemIDShown.Length > 0)
				{
					return strSystemIDShown;
				}
			}
			catch
			{
			}
			return strSystemID;
		}

		//#Neue System ID aus Ordner-Folge-ID holen (PDF-Import)
		public string GetSystemID(string strCustomerIDShown, string strSystemIDShown)
		{
			string strSelect;
			strSelect = "SELECT System.SystemID FROM CUSTOMER, SYSTEM WHERE System.SystemIDShown = '" + strSystemIDShown.Replace("'", "''")
				+ "' AND Customer.CustomerIDShown = '" + strCustomerIDShown.Replace("'", "''") + "' AND Customer.CustomerID = System.CustomerID ";
			try
			{
				DbCommand command = m_database.Connection.CreateCommand();
				command.CommandText = strSelect;
				string strSystemID = (string)command.ExecuteScalar();
				// The null check means a missing match returns the shown ID without going through
				// the catch. Errors are logged rather than shown.
				if (strSystemID != null && strSystemID.Length > 0)
				{
					return strSystemID;
				}
			}
			catch (Exception ex)
			{
				m_database.OnLogMessage(this, new LogEventArgs(LogType.Error, 9501, ex.Message));
			}
			return strSystemIDShown;
		}

		//#Neue System ID aus Anlagenname holen (PDF-Import: m_tbPathSystem.Text)
		public string GetSystemIDSingle(string strSystemIDShown)
		{
			// Exact, case-sensitive match on SystemIDShown, unlike GetSystemIDFromShownID, which
			// ignores case; a missing match or error returns the input.
			string strSelect = "SELECT System.SystemID FROM SYSTEM WHERE System.SystemIDShown = '" + strSystemIDShown.Replace("'", "''") + "'";
			try
			{
				DbCommand command = m_database.Connection.CreateCommand();
				command.CommandText = strSelect;
				string strSystemID = (string)command.ExecuteScalar();
				if (strSystemID.Length > 0)
				{
					return strSystemID;
				}
			}
			catch
			{
			}
			return strSystemIDShown;
		}
	}
}
