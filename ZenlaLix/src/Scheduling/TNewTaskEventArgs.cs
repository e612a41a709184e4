/*
 * Carries an employee ID and a start and end time for a request to create a new task. Both
 * constructors only store values, and the properties let handlers replace them later. No value is
 * validated.
 */
using System;

namespace ZenlaLix.Scheduling
{
	/// <summary>
	/// Übergabeparameter bei der Initiation einer neuen Aufgabe
	/// </summary>
	public class TNewTaskEventArgs : EventArgs
	{
		#region Attribute
		private string m_strEmployeeID;
		private DateTime m_dateStart;
		private DateTime m_dateEnd;
		#endregion

		#region Konstruktoren
		/// <summary>
		/// Konstruktor
		/// </summary>
		public TNewTaskEventArgs()
		{
			m_strEmployeeID = string.Empty;
			// DateTime.Now includes the time of day, unlike DateTime.Today; the two separate reads
			// can yield an end that is a few ticks later than the start.
			m_dateStart = DateTime.Now;
			m_dateEnd = DateTime.Now;
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="strEmployeeID">ID des Mitarbeiters</param>
		/// <param name="dateStart">Startzeitpunkt</param>
		/// <param name="dateEnd">Endzeitpunkt</param>
		public TNewTaskEventArgs(
			string strEmployeeID,
			DateTime dateStart,
			DateTime dateEnd)
		{
			// The ID may be null or empty, and the end is not checked against the start.
			m_strEmployeeID = strEmployeeID;
			m_dateStart = dateStart;
			m_dateEnd = dateEnd;
		}
		#endregion
		#region Properties
		/// <summary>
		/// ID des Mitarbeiters
		/// </summary>
		public string EmployeeID
		{
			get
			{
				return m_strEmployeeID;
			}
			set
			{
				m_strEmployeeID = value;
			}
		}

		/// <summary>
		/// Startzeitpunkt
		/// </summary>
		public DateTime DateStart
		{
			get
			{
				return m_dateStart;
			}
			set
			{
				m_dateStart = value;
			}
		}

		/// <summary>
		/// Endzeitpunkt
		/// </summary>
		public DateTime DateEnd
		{
			get
			{
				return m_dateEnd;
			}
			set
			{
				m_dateEnd = value;
			}
		}
		#endregion
	}
}
