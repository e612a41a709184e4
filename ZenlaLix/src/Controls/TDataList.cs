using System;
using System.Collections.Generic;
using System.Resources;
using System.Windows.Forms;
using Obbera.Base;

namespace ZenlaLix.Controls
{
    /// <summary>
    /// List of data rows in columns (a ListView in details view). A click on a clickable column
    /// header sorts by that column in its TColumnOrder, a change of selection raises
    /// SelectionChanged with the selected row (table column → text), and AdaptColumns lets the
    /// user choose the columns shown.
    /// </summary>
    public class TDataList : ListView
    {
        private readonly List<TDataListColumn> m_columns = new List<TDataListColumn>();

        public event EventHandler<TDataListSelectionEventArgs> SelectionChanged;

        public TDataList()
        {
            View = View.Details;
            FullRowSelect = true;
            GridLines = true;
            HideSelection = false;
            MultiSelect = false;
            Font = UIDefaults.DialogFont;
        }

        /// <summary>
        /// Adds a column whose header text is <paramref name="columnName"/> as <paramref name="rm"/>
        /// holds it (the name itself without rm); its cells show the row's field
        /// <paramref name="tableColumn"/>.
        /// </summary>
        public void AddColumn(ResourceManager rm, string columnName, string addName, int width, string tableColumn,
            TColumnOrder columnOrder)
        {
            TDataListColumn column = new TDataListColumn(m_columns.Count, rm, columnName, addName, width, tableColumn,
                columnOrder, null, TDateFormat.noDate);
            m_columns.Add(column);
            string text = rm == null ? columnName : Localize.GetText(rm, columnName);
            Columns.Add(addName, text, width);
        }

        /// <summary>Adds a row from its fields, found by each column's table column.</summary>
        public ListViewItem AddRow(FieldList row)
        {
            ListViewItem item = null;
            foreach (TDataListColumn column in m_columns)
            {
                string text = row.GetField(column.TableColumn);
                if (item == null)
                    item = new ListViewItem(text);
                else
                    item.SubItems.Add(text);
            }
            return Items.Add(item ?? new ListViewItem());
        }

        /// <summary>
        /// Shows the columns in AdaptColumnsDialog, ticked when shown; on OK the unticked ones are
        /// hidden and the ticked ones shown again.
        /// </summary>
        public DialogResult AdaptColumns()
        {
            FieldList shown = new FieldList();
            for (int i = 0; i < Columns.Count; i++)
                shown.AddField(Columns[i].Text, Columns[i].Width > 0 ? "1" : "0");

            using (AdaptColumnsDialog dialog = new AdaptColumnsDialog())
            {
                dialog.ShownColumns = shown;
                DialogResult result = dialog.ShowDialog(FindForm());
                if (result != DialogResult.OK)
                    return result;
                shown = dialog.ShownColumns;
            }
            for (int i = 0; i < Columns.Count; i++)
            {
                bool show = shown.GetField(Columns[i].Text) == "1";
                int width = i < m_columns.Count ? m_columns[i].Width : 100;
                Columns[i].Width = show ? (width > 0 ? width : 100) : 0;
            }
            return DialogResult.OK;
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            // Mono raises ColumnClick for a non-clickable header too.
            if (HeaderStyle != ColumnHeaderStyle.Clickable)
                return;
            TColumnOrder order = e.Column < m_columns.Count ? m_columns[e.Column].ColumnOrder : TColumnOrder.alphanumeric;
            ListViewItemSorter = new TDataListItemComparer(e.Column, order);
            Sort();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (SelectionChanged == null || SelectedItems.Count == 0)
                return;
            ListViewItem item = SelectedItems[0];
            FieldList fields = new FieldList();
            for (int i = 0; i < Columns.Count && i < item.SubItems.Count; i++)
            {
                string name = i < m_columns.Count ? m_columns[i].TableColumn : Columns[i].Text;
                fields.AddField(name, item.SubItems[i].Text);
            }
            SelectionChanged(this, new TDataListSelectionEventArgs(fields));
        }
    }
}
