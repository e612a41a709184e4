using System;
using Obbera.Base;

namespace ZenlaLix.Controls
{
	/// <summary>
	/// Custom arguments for the TDataList SelectionChanged event.
	/// </summary>
	public class TDataListSelectionEventArgs : System.EventArgs
	{
		private FieldList list;

		public TDataListSelectionEventArgs()
		{
			list = new FieldList();
		}
		/// <summary>
		/// Contains selected FieldObjects.
		/// </summary>
		/// <param name="fieldList"></param>
		public TDataListSelectionEventArgs(FieldList fieldList)
		{
			list = fieldList;
		}
		public FieldList FieldList
		{
			set
			{
				list = value;
			}
			get
			{
				return (list);
			}
		}
	} 
}
