/*
 * ListBox that keeps inserted strings in case-insensitive sorted order.
 */
using System;
using System.Windows.Forms;

namespace ZenlaLix.Controls
{
    public class TListBox : ListBox
    {
        public TListBox()
        {

        }

        public void AddOrdered(string strToAdd)
        {
            int i = 0;
            // Stops at the first item that is equal or greater; {a, c} plus B inserts at index 1.
            while (i < this.Items.Count && String.Compare(this.Items[i].ToString(), strToAdd, true) < 0)
            {
                i++;
            }
            Items.Insert(i, strToAdd);
        }
    }
}
