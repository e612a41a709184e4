/*
 * Holds the settings of one data list column as plain settable values: its table index, resources,
 * header text and key, width, source table column, sort order, an optional translation list and a
 * date format. It has no logic of its own; callers either pass everything to the full constructor
 * or set the properties one by one.
 */
using System;
using System.Resources;
using Obbera.Base;

namespace ZenlaLix.Controls
{
	internal class TDataListColumn
	{
		private int m_uIndex = 0;			//table index
		private ResourceManager	m_rm = null;
		private string m_columnName = string.Empty;		//ColumnHeader.Text 
		private string m_strAddName = string.Empty;		//ColumnHeader.Key
		private int	m_uWidth = 0;			//Width von ColumnHeader
		private string m_tableColumn = string.Empty;	//entsprechende Column (Columns-Datei
		private TColumnOrder m_columnOrder = TColumnOrder.alphanumeric;
		private FieldList m_translateList = null;
		private TDateFormat m_dateFormat = TDateFormat.noDate;

		/// <summary>
		/// Leaves the defaults: index 0, empty names, width 0, alphanumeric order, no translation
		/// list and no date format.
		/// </summary>
		public TDataListColumn()
		{
		}
        //----------------------------------------------------------------------------        
        public TDataListColumn(int uIndex, ResourceManager rm, string columnName,
            string strAddName, int columnWidth, string tableColumn, TColumnOrder columnOrder,
            FieldList translateList, TDateFormat dateFormat)
        {
            // All nine arguments are stored as given, with no checks, so null names or a negative
            // width are kept as they are.
            m_uIndex = uIndex;
            m_rm = rm;
            m_columnName = columnName;
            m_strAddName = strAddName;
            m_uWidth = columnWidth;
            m_tableColumn = tableColumn;
            m_columnOrder = columnOrder;
            m_translateList = translateList;
            m_dateFormat = dateFormat;
        }
		#region Property
		#region property Index
		/// <summary>
		/// Position of the column in the table; the setter takes any value.
		/// </summary>
		public int Index
		{
			get
			{
				return m_uIndex;
			}
			set
			{
				m_uIndex = value;
			}
		}
		#endregion
		#region property RM
		/// <summary>
		/// May be null when the column was made with the empty constructor.
		/// </summary>
		public ResourceManager ResourceManager
		{
			get
			{
				return m_rm;
			}
			set
			{
				m_rm = value;
			}
		}
		#endregion
		#region property width
		public int Width
		{
			get
			{
				return m_uWidth;
			}
			set
			{
				m_uWidth = value;
			}
		}
		#endregion
		#region property columnName
		public string ColumnName
		{
			get
			{
				return m_columnName;
			}
			set
			{
				m_columnName = value;
			}
		}
		#endregion
		#region property addName
		public string AddName
		{
			get
			{
				return m_strAddName;
			}
			set
			{
				m_strAddName = value;
			}
		}
		#endregion
		#region property tableColumn
		public string TableColumn
		{
			get
			{
				return m_tableColumn;
			}
			set
			{
				m_tableColumn = value;
			}
		}
		#endregion
		#region property columnOrder
		public TColumnOrder	ColumnOrder
		{
			get
			{
				return m_columnOrder;
			}
			set
			{
				m_columnOrder = value;
			}
		}
		#endregion
		#region property translateList
		/// <summary>
		/// Null unless a list was given; readers have to handle a column without a translation.
		/// </summary>
		public FieldList TranslateList
		{
			get
			{
				return m_translateList;
			}
			set
			{
				m_translateList = value;
			}
		}
		#endregion
		#region property dateFormat
		/// <summary>
		/// Defaults to noDate, so a column has date formatting only when the format is set.
		/// </summary>
		public TDateFormat DateFormat
		{
			get
			{
				return m_dateFormat;
			}
			set
			{
				m_dateFormat = value;
			}
		}
		#endregion
		#endregion
	}
}
