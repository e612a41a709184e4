/*
 * Lets the user pick a city from a list, either by clicking or by typing a ZIP code that jumps to
 * the first row sorting at or after it. The selected row's columns 2 and 3 are returned as floats,
 * with NaN when nothing is selected.
 */
using System;
using System.Windows.Forms;
using ZenlaLix.Controls;

namespace ZenlaLix.Climate
{
	public partial class ClimateDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox m_textZIPCode;
		private ZenlaLix.Controls.TDataList m_listCities;

		public float SelectedMinTemp()
		{
			if (m_listCities.SelectedItems.Count > 0)
			{
				System.Windows.Forms.ListViewItem item = m_listCities.SelectedItems[0];
				// Column 2 is parsed with the current culture, and a non-numeric cell throws here,
				// whereas SelectedHeizgradtage returns NaN for it.
				return System.Convert.ToSingle( item.SubItems[2].Text );
			}
			return float.NaN;
		}

		public float SelectedHeizgradtage()
		{
			if (m_listCities.SelectedItems.Count > 0)
			{
				System.Windows.Forms.ListViewItem item = m_listCities.SelectedItems[0];
				try
				{
					return System.Convert.ToSingle( item.SubItems[3].Text );
				}
				catch{}
			}
			return float.NaN;
		}

		// Event handler for ok button
		private void OnButtonOK(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close();
		}

		// Event handler for cancel button
		private void OnButtonCancel(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Close();
		}

		// Event handler for selecting the city matching the entered zip code
		private void OnZIPChanged(object sender, System.EventArgs e)
		{
			string zip = m_textZIPCode.Text;
			for(int i = 0; i < m_listCities.Items.Count; ++ i)
			{
				string s = m_listCities.Items[i].Text;
				// Selects the first row whose text compares at or after the typed code, using a
				// culture-sensitive compare, so an empty box selects row 0; if no row qualifies,
				// nothing changes.
				if (string.Compare(zip, s) <= 0)
				{
					m_listCities.Items[i].Selected = true;
					m_listCities.EnsureVisible(i);
					break;
				}
			}			
		}
	}
}
