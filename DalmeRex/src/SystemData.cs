using System.Collections.Generic;
using System.Data.Common;

namespace DalmeRex
{
	/// <summary>
	/// The SystemData table: XML data kept per heating system.
	/// </summary>
	public class SystemData
	{
		Database m_database;

		public SystemData(Database database)
		{
			m_database = database;
		}

		/// <summary>
		/// Deletes every SystemData record of the system, each logged for replication by Database.Delete.
		/// </summary>
		public void DeleteAllSystemID(string strSystemID)
		{
			List<string> ids = new List<string>();
			DbCommand command = m_database.Connection.CreateCommand();
			command.CommandText = "SELECT SystemDataID FROM SystemData WHERE SystemID = @SystemID";
			DbParameter systemID = command.CreateParameter();
			systemID.ParameterName = "@SystemID";
			systemID.Value = strSystemID;
			command.Parameters.Add(systemID);
			try
			{
				DbDataReader reader = command.ExecuteReader();
				while (reader.Read() == true)
				{
					ids.Add(reader.GetString(0));
				}
				reader.Close();
			}
			catch (DbException e)
			{
				m_database.ShowDBError(e);
			}
			foreach (string id in ids)
			{
				m_database.Delete("SystemData", "SystemDataID", id);
			}
		}
	}
}
