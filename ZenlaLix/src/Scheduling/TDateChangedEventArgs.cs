/*
 * Carries the first and last day of a calendar range in a date-change event. The parameterless
 * constructor sets both to today, and the other constructor stores its arguments as given. Nothing
 * checks that the first day is on or before the last day.
 */
using System;

namespace ZenlaLix.Scheduling
{
	/// <summary>
	/// Übergabeparameter bei Datumssänderungen im Kalendar. Wird an Scheduling Organiser übergeben.
	/// </summary>
	public class TDateChangedEventArgs : EventArgs
	{
		#region Attribute
		private DateTime m_dateFirst;
		private DateTime m_dateLast;

		#endregion

		#region Konstruktoren
		/// <summary>
		/// Konstruktor
		/// </summary>
		public TDateChangedEventArgs()
			: base()
		{
			// DateTime.Today has a time of 00:00, so the default range is the single current day.
			m_dateFirst = DateTime.Today;
			m_dateLast = DateTime.Today;
		}

		/// <summary>
		/// Konstruktor
		/// </summary>
		/// <param name="dateFirst">Erster anzuzeigender Tag</param>
		/// <param name="dateLast">Letzter anzuzeigender Tag</param>
		public TDateChangedEventArgs(
			DateTime dateFirst,
			DateTime dateLast)
			: base()
		{
			// Stored as passed, without ordering the two values or cutting off their time parts.
			m_dateFirst = dateFirst;
			m_dateLast = dateLast;
		}
		#endregion

		#region Properties
		/// <summary>
		/// Erster anzuzeigender Tag
		/// </summary>
		public DateTime DateFirst
		{
			get
			{
				return m_dateFirst;
			}
			set
			{
				m_dateFirst = value;
			}
		}

		/// <summary>
		/// Letzter anzuzeigender Tag
		/// </summary>
		public DateTime DateLast
		{
			get
			{
				return m_dateLast;
			}
			set
			{
				m_dateLast = value;
			}
		}
		#endregion
	}
}
