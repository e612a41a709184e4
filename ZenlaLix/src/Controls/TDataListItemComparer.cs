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
			string strX = ((ListViewItem)x).SubItems[col].Text;
			string strY = ((ListViewItem)y).SubItems[col].Text;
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
					double x2 = 0;
					double y2 = 0;
					try
					{
						x2 = Convert.ToDouble( strX );
					}
					catch
					{
						x2 = double.NegativeInfinity;
					}
					try
					{
						y2 = Convert.ToDouble( ((ListViewItem)y).SubItems[col].Text );
					}
					catch
					{
						y2 = double.NegativeInfinity;
					}
					if( x2 > y2 )
						result = 1;
					if( x2 == y2 )
						result = 0;
					break;
				}
				case TColumnOrder.date:
				{
					try
					{
						DateTime x2, y2;
						DateTime.TryParse( ((ListViewItem)x).SubItems[col].Text, out x2 );
						DateTime.TryParse( ((ListViewItem)y).SubItems[col].Text, out y2 );

						result = System.DateTime.Compare( x2, y2 );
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
