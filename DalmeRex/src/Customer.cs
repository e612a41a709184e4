using System;
using System.Data.Common;

namespace DalmeRex
{
	/// <summary>
	/// The CUSTOMER table (folders that heating systems belong to).
	/// </summary>
	public class Customer
	{
		Database m_database;

		public Customer(Database database)
		{
			m_database = database;
		}

		/// <summary>
		/// Old records have no CustomerIDShown: show the CustomerID (as HeatingSystem.SetSystemIDShown does for systems).
		/// </summary>
		public void SetCustomerIDShown()
		{
			DbCommand command = m_database.Connection.CreateCommand();
			command.CommandText = "UPDATE CUSTOMER SET CustomerIDShown = CustomerID, LastChange = @LastChange";
			DbParameter lastChange = command.CreateParameter();
			lastChange.ParameterName = "@LastChange";
			lastChange.Value = m_database.CurrentTimestamp;
			command.Parameters.Add(lastChange);
			try
			{
				command.ExecuteNonQuery();
			}
			catch (DbException e)
			{
				m_database.ShowDBError(e);
			}
		}

		/// <summary>
		/// True when every shown customer ID is a number.
		/// </summary>
		public bool AllCustomerIDNumeric()
		{
			bool retVal = true;
			try
			{
				DbCommand command = m_database.Connection.CreateCommand();
				command.CommandText = "SELECT CustomerIDShown FROM CUSTOMER";
				DbDataReader reader = command.ExecuteReader();
				while ((retVal == true) && (reader.Read() == true))
				{
					try
					{
						Convert.ToInt32(reader.GetString(0));
					}
					catch
					{
						retVal = false;
					}
				}
				reader.Close();
			}
			catch (DbException e)
			{
				m_database.ShowDBError(e);
			}
			return retVal;
		}
	}
}
