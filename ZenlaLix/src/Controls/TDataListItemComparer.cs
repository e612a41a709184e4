/*
 * Compares two ListViewItems by the text of one sub-item column for ListView sorting. The
 * comparison treats the text as a plain string, a number or a date, depending on the TColumnOrder
 * given. The default constructor compares column 0 alphabetically.
 */
using System;
using Obbera.Base;
using System.Collections;
using System.Windows.Forms;

namespace ZenlaLix.Controls
{
	internal class TDataListItemComparer : IComparer
	{
		private int col;
		private TColumnOrder m_columnOrder;

		public TDataListItemComparer() 
		{
			m_columnOrder = TColumnOrder.alphanumeric;
			col=0; 
		}

		public TDataListItemComparer(int column, TColumnOrder columnOrder) 
		{
			m_columnOrder = columnOrder;
			col=column; 
		}

		public int Compare(object x, object y) 
		{
			// col must be a valid sub-item index for both items.
			string strX = ((ListViewItem)x).SubItems[col].Text;
			string strY = ((ListViewItem)y).SubItems[col].Text;
			// The -1 default covers any numeric case that is neither greater nor equal, including
			// comparisons that involve NaN.
			int result = -1;

			switch( m_columnOrder )
			{
				case TColumnOrder.alphanumeric:
				{
					result = String.Compare( strX, strY );
					break;
				}
				case TColumnOrder.numeric:
				{
					double dX = 0;
					double dY = 0;
					try
					{
						dX = Convert.ToDouble( strX );
					}
					catch
					{
						// Text that cannot be converted counts as negative infinity, so it sorts
						// before every number and equal to other unconvertible text.
						dX = double.NegativeInfinity;
					}
					try
					{
						dY = Convert.ToDouble( ((ListViewItem)y).SubItems[col].Text );
					}
					catch
					{
						dY = double.NegativeInfinity;
					}
					if( dX > dY )
						result = 1;
					if( dX == dY )
						result = 0;
					break;
				}
				case TColumnOrder.date:
				{
					try
					{
						DateTime dateX, dateY;
						// A failed TryParse leaves DateTime.MinValue, so unparsable dates sort
						// before all valid ones.
						DateTime.TryParse( ((ListViewItem)x).SubItems[col].Text, out dateX );
						DateTime.TryParse( ((ListViewItem)y).SubItems[col].Text, out dateY );

						result = System.DateTime.Compare( dateX, dateY );
					}
					catch
					{
					}
					break;
				}

			}
			return result;
		}
	}
}
