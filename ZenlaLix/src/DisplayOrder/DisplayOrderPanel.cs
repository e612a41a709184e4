using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Xml;
using System.IO;
using System.Resources;
using System.Reflection;

using TBC = Infragistics.Win.Misc;
using TSC = ZenlaLix.Controls;
using TSI = Obbera.Base.Interfaces;
using TOB = Obbera.Base;

using ZenlaLix.Controls;

namespace ZenlaLix.DisplayOrder
{
	public class DisplayOrderPanel : System.Windows.Forms.Panel
	{
		/// <summary>
		/// Internal class to parse the information about the channeld delivered in the instrument group
		/// definition file by TFC.exe.
		/// </summary>
		private class ChannelBox
		{
			public string ID;
			public int CanID;
			public bool bSelected;
		}

		private ResourceManager m_rm;

		private ListView m_listViewAll;
		private ListView m_listViewDisplay;

		private string[] m_displayChannels;
		private string[] m_availableChannels;

		private TSC.TButtonX m_buttonAddOne;
		private TSC.TButtonX m_buttonAddAll;
		private TSC.TButtonX m_buttonDeleteOne;
		private TSC.TButtonX m_buttonDeleteAll;
		private TSC.TButtonX m_buttonUp;
		private TSC.TButtonX m_buttonDown;

		private TOB.FieldList m_fieldsLimits;
		private TOB.FieldList m_fieldsInstrumentGroup;

		private Label m_labelAlarmLimits;
		private TSC.TRadioButton m_radioUpperLimit;
		private TSC.TRadioButton m_radioLowerLimit;
		private TSC.TTextBox m_textAlarmLimits;

		private bool m_bDisplayAlarmLimits;
		private bool m_bHasInstrumentGroup;

		private ArrayList m_channelsInstrumentGroup;
		private string m_preferedInstrumentGroup;

		#region Event OrderChanged

		public event System.EventHandler OrderChanged;

		#endregion

        public DisplayOrderPanel(bool bDisplayAlarmLimits, bool bHasInstrumentGroup)
		{
			m_channelsInstrumentGroup = new ArrayList();
			m_preferedInstrumentGroup = string.Empty;

			m_availableChannels = new string[0];

			m_bDisplayAlarmLimits = bDisplayAlarmLimits;
			m_bHasInstrumentGroup = bHasInstrumentGroup;
			m_fieldsLimits = new TOB.FieldList();
			m_fieldsInstrumentGroup = new TOB.FieldList();

			m_displayChannels = null;

			m_rm = new ResourceManager("ZenlaLix.ZenlaLix", this.GetType().Assembly);
			
			// The left ListView with all channels
			m_listViewAll = new ListView();
			m_listViewAll.View = System.Windows.Forms.View.Details;
			m_listViewAll.FullRowSelect = true;
			m_listViewAll.GridLines = true;
			m_listViewAll.HideSelection = false;
			m_listViewAll.Activation = System.Windows.Forms.ItemActivation.Standard;
			m_listViewAll.LabelEdit = false;
			m_listViewAll.MultiSelect = false;
			m_listViewAll.Sorting = System.Windows.Forms.SortOrder.None;
			this.Controls.Add(m_listViewAll);

			m_listViewAll.Columns.Add(TOB.Localize.GetText(m_rm, "Column.AllChannels.Text"), 196, HorizontalAlignment.Left);

			// The middle ListView with all channels defined for display
			m_listViewDisplay = new ListView();
			m_listViewDisplay.View = System.Windows.Forms.View.Details;
			m_listViewDisplay.FullRowSelect = true;
			m_listViewDisplay.GridLines = true;
			m_listViewDisplay.HideSelection = false;
			m_listViewDisplay.Activation = System.Windows.Forms.ItemActivation.Standard;
			m_listViewDisplay.LabelEdit = false;
			m_listViewDisplay.MultiSelect = false;
			m_listViewDisplay.Sorting = System.Windows.Forms.SortOrder.None;
			this.Controls.Add(m_listViewDisplay);

			m_listViewDisplay.Columns.Add(TOB.Localize.GetText(m_rm, "Column.DisplayChannels.Text"), 196, HorizontalAlignment.Left);

			// The buttons in the middle
			m_buttonAddOne = new TButtonX(m_rm, "AddOne");
			m_buttonAddOne.Enabled = false;
			m_buttonAddOne.Click += new System.EventHandler(OnAddOneClick);
			this.Controls.Add(m_buttonAddOne);

			m_buttonAddAll = new TButtonX(m_rm, "AddAll");
			m_buttonAddAll.Enabled = false;
			m_buttonAddAll.Click += new System.EventHandler(OnAddAllClick);
			this.Controls.Add(m_buttonAddAll);

			m_buttonDeleteOne = new TButtonX(m_rm, "DeleteOne");
			m_buttonDeleteOne.Enabled = false;
			m_buttonDeleteOne.Click += new System.EventHandler(OnDeleteOneClick);
			this.Controls.Add(m_buttonDeleteOne);

			m_buttonDeleteAll = new TButtonX(m_rm, "DeleteAll");
			m_buttonDeleteAll.Enabled = false;
			m_buttonDeleteAll.Click += new System.EventHandler(OnDeleteAllClick);
			this.Controls.Add(m_buttonDeleteAll);

			m_buttonUp = new TButtonX(m_rm, "Up");
			m_buttonUp.Enabled = false;
			m_buttonUp.Click += new System.EventHandler(OnUpClick);
			this.Controls.Add(m_buttonUp);

			m_buttonDown = new TButtonX(m_rm, "Down");
			m_buttonDown.Enabled = false;
			m_buttonDown.Click += new System.EventHandler(OnDownClick);
			this.Controls.Add(m_buttonDown);

			// The labels and buttons to handle the lower and upper limits
			m_labelAlarmLimits = new TLabel(TOB.Localize.GetText(m_rm, "Label.AlarmLimit.Text"), 10, 10);
			if (m_bDisplayAlarmLimits == false)
			{
				m_labelAlarmLimits.Hide();
			}
			this.Controls.Add(m_labelAlarmLimits);

			m_radioLowerLimit = new TRadioButton();
			m_radioLowerLimit.Text = TOB.Localize.GetText(m_rm, "Radio.LowerLimit.Text");
			m_radioLowerLimit.CheckedChanged += new System.EventHandler(OnAlarmLimitChanged);
			if (m_bDisplayAlarmLimits == false)
			{
				m_radioLowerLimit.Hide();
			}
			this.Controls.Add(m_radioLowerLimit);

			m_radioUpperLimit = new TRadioButton();
			m_radioUpperLimit.Text = TOB.Localize.GetText(m_rm, "Radio.UpperLimit.Text");
			m_radioUpperLimit.CheckedChanged += new System.EventHandler(OnAlarmLimitChanged);
			if (m_bDisplayAlarmLimits == false)
			{
				m_radioUpperLimit.Hide();
			}
			this.Controls.Add(m_radioUpperLimit);

			m_textAlarmLimits = new TTextBox();
			m_textAlarmLimits.Masked = TTextBox.Mask.DecimalNumber;
			if (m_bDisplayAlarmLimits == false)
			{
				m_textAlarmLimits.Hide();
			}
			m_textAlarmLimits.TextChanged += new System.EventHandler(OnAlarmLimitChanged);
			this.Controls.Add(m_textAlarmLimits);
			
			// Setting the events
			m_listViewAll.SelectedIndexChanged += new System.EventHandler(OnSelectionChanged);
			m_listViewDisplay.SelectedIndexChanged += new System.EventHandler(OnSelectionChanged);

			InstrumentGroups = new TOB.FieldList();

			this.Resize += new EventHandler(OnResize);
			OnResize(this, null);
		}

		/// <summary>
		/// Get or set the available channels.
		/// </summary>
		public string[] AvailableChannels
		{
			get
			{
				string[] strAvailableChannels = new string[m_listViewAll.Items.Count];
				for (int i=0; i<m_listViewAll.Items.Count; i++)
				{
					strAvailableChannels[i] = m_listViewAll.Items[i].Text;
				}

                return strAvailableChannels;
			}

			set
			{
				m_availableChannels = value;

				m_listViewAll.Items.Clear();
                m_listViewDisplay.Items.Clear();
                m_buttonDeleteAll.Enabled = m_buttonDeleteAll.Enabled=false;
                m_listViewAll.Refresh();

				for (int i=0; i<value.Length; i++)
				{
					if (IsInInstrumentGroup(value[i]))
					{
						ListViewItem itemChannel = new ListViewItem(value[i]);
						m_listViewAll.Items.Add(itemChannel);
					}
				}

				SetDisplayOrder();
				
				// Information about changed order.
				OnOrderChanged();

                this.Invalidate();
			}
		}


		/// <summary>
		/// Get or set the channels which is selected for displaying.
		/// </summary>
		public string[] DisplayChannels
		{
			get
			{
				string[] strDisplayChannels = new string[m_listViewDisplay.Items.Count];
				for (int i=0; i<m_listViewDisplay.Items.Count; i++)
				{
					strDisplayChannels[i] = m_listViewDisplay.Items[i].Text;
				}

				return strDisplayChannels;
			}

			set
			{
				m_displayChannels = value;
				
				// Clear currently shown channels in display order.
				m_listViewDisplay.Items.Clear();

				// Make all channels visible in left list view.
				for (int i=0; i<m_listViewAll.Items.Count; i++)
				{
					m_listViewAll.Items[i].ForeColor = System.Drawing.SystemColors.WindowText;
				}

				SetDisplayOrder();
			}
		}


		private void SetDisplayOrder()
		{
			if (m_displayChannels == null)
			{
				OnAddAllClick(this, null);
				OnSelectionChanged(this, null);
				return;
			}

			// There are no set channels displayed then we display all available channels
			if (m_displayChannels.Length == 0)
			{
				OnAddAllClick(this, null);
				OnSelectionChanged(this, null);
				return;
			}

			// There are channels set but the order of display is empty then we leave the display with the existing order
			if (m_displayChannels.Length == 1 && m_displayChannels[0].Length == 0)
			{
				m_listViewDisplay.Items.Clear();
				return;
			}

			// There are no channels to displayed
			if (m_listViewAll.Items.Count == 0)
			{
				// Add all channels and return
				for (int i=0; i<m_displayChannels.Length; i++)
				{
					m_listViewDisplay.Items.Add(m_displayChannels[i]);
				}

				return;
			}

			// Add the channels in the order of selection.
			for (int i=0; i<m_displayChannels.Length; i++)
			{
				for (int j=0; j<m_listViewAll.Items.Count; j++)
				{
					ListViewItem item = m_listViewAll.Items[j];
					if (item.ForeColor != System.Drawing.SystemColors.GrayText && item.Text.Equals(m_displayChannels[i]))
					{
						m_listViewDisplay.Items.Add(item.Text);
						item.ForeColor = System.Drawing.SystemColors.GrayText;
						break;
					}
				}
			}

			OnSelectionChanged(this, null);
		}


		private void OnResize(object sender, EventArgs e)
		{
			m_listViewAll.Location = new Point(10, 0);
			m_listViewAll.Width = 200;
			m_listViewAll.Height = this.Height - 100;
			
			m_buttonAddOne.Location   = new Point(m_listViewAll.Right + 15,  80);
			m_buttonAddAll.Location   = new Point(m_listViewAll.Right + 15, 120);
			m_buttonDeleteOne.Location = new Point(m_listViewAll.Right + 15, 160);
			m_buttonDeleteAll.Location = new Point(m_listViewAll.Right + 15, 200);
			
			m_listViewDisplay.Location = new Point(m_buttonAddOne.Right + 15, 0);
			m_listViewDisplay.Width = 200;
			m_listViewDisplay.Height = m_listViewAll.Height;

			int ListTop = m_listViewDisplay.Top;
			
			m_labelAlarmLimits.Left = m_listViewDisplay.Right + 20;
			m_labelAlarmLimits.Top = ListTop;

			m_radioLowerLimit.Left = m_labelAlarmLimits.Left;
			m_radioLowerLimit.Top = m_labelAlarmLimits.Bottom + 2;
			m_radioLowerLimit.Width = m_listViewDisplay.Width;

			m_radioUpperLimit.Left = m_labelAlarmLimits.Left;
			m_radioUpperLimit.Top = m_radioLowerLimit.Bottom + 2;
			m_radioUpperLimit.Width = m_listViewDisplay.Width;

			m_textAlarmLimits.Left = m_labelAlarmLimits.Left;
			m_textAlarmLimits.Top = m_radioUpperLimit.Bottom + 6;
			m_textAlarmLimits.Width = m_listViewDisplay.Width;

			m_buttonUp.Location = new Point(m_listViewDisplay.Left, this.Height - 80);
			m_buttonDown.Location = new Point(m_listViewDisplay.Left, this.Height - 50);

			if (m_bDisplayAlarmLimits)
			{
				this.Width = m_textAlarmLimits.Right + 10;
			}
			else
			{
				this.Width = m_listViewDisplay.Right + 10;
			}
		}


		private void OnAddOneClick(object sender, EventArgs e)
		{
			if (m_listViewAll.SelectedItems.Count == 1)
			{
				ListViewItem item = (ListViewItem) m_listViewAll.SelectedItems[0].Clone();
				
				// Check whether the channel was already displayed and then return.
				for (int i=m_listViewDisplay.Items.Count, j=0; j<i; j++)
				{
					if (m_listViewDisplay.Items[j].Text.Equals(item.Text) == true)
					{
						return;
					}
				}

				m_listViewDisplay.Items.Add(item);

				OnOrderChanged();
			}

			m_listViewAll.SelectedItems[0].ForeColor = System.Drawing.SystemColors.GrayText;

			OnSelectionChanged(sender, e);
		}


		private void OnAddAllClick(object sender, EventArgs e)
		{
            m_listViewDisplay.Items.Clear();
			for (int i=0; i<m_listViewAll.Items.Count; i++)
			{
				ListViewItem item = (ListViewItem) m_listViewAll.Items[i].Clone();
				item.ForeColor = System.Drawing.SystemColors.WindowText;
				m_listViewDisplay.Items.Add(item);
			}

			OnOrderChanged();

			OnSelectionChanged(sender, e);
			
			// Gray out all channels from left list view.
			for (int i=0; i<m_listViewAll.Items.Count; i++)
			{
				m_listViewAll.Items[i].ForeColor = System.Drawing.SystemColors.GrayText;
			}
		}


		private void OnDeleteOneClick(object sender, EventArgs e)
		{
			if (m_listViewDisplay.SelectedItems.Count == 1)
			{
				ListViewItem item = m_listViewDisplay.SelectedItems[0];

				// Make visible again the channel in the left ListView.
				for (int i=m_listViewAll.Items.Count, j=0; j<i; j++)
				{
					if (item.Text.Equals(m_listViewAll.Items[j].Text) == true)
					{
						m_listViewAll.Items[j].ForeColor = System.Drawing.SystemColors.WindowText;
					}
				}

				// Remove the selected channel.
				m_listViewDisplay.Items.Remove(m_listViewDisplay.SelectedItems[0]);

				OnOrderChanged();
			}

			OnSelectionChanged(sender, e);
		}


		private void OnDeleteAllClick(object sender, EventArgs e)
		{
			m_listViewDisplay.Items.Clear();

			OnSelectionChanged(sender, e);

			// Make all channels visible again in left list view.
			for (int i=0; i<m_listViewAll.Items.Count; i++)
			{
				m_listViewAll.Items[i].ForeColor = System.Drawing.SystemColors.WindowText;
			}

			OnOrderChanged();
		}


		private void OnUpClick(object sender, EventArgs e)
		{
			// Move the selected channel one position up
			if (m_listViewDisplay.SelectedItems.Count == 1)
			{
				int index = m_listViewDisplay.SelectedIndices[0];
				if (index > 0)
				{
					ListViewItem item = (ListViewItem) m_listViewDisplay.SelectedItems[0].Clone();
					m_listViewDisplay.Items.RemoveAt(index);
					item.Selected = true;
					m_listViewDisplay.Items.Insert(index-1, item);

					OnOrderChanged();
				}

				m_listViewDisplay.Focus();
			}
		}


		private void OnDownClick(object sender, EventArgs e)
		{
			// Move the selected channel one position down
			if (m_listViewDisplay.SelectedItems.Count == 1)
			{
				int index = m_listViewDisplay.SelectedIndices[0];
				if (index < m_listViewDisplay.Items.Count-1)
				{
					ListViewItem item = (ListViewItem) m_listViewDisplay.SelectedItems[0].Clone();
					m_listViewDisplay.Items.RemoveAt(index);
					item.Selected = true;
					m_listViewDisplay.Items.Insert(index+1, item);

					OnOrderChanged();
				}
				m_listViewDisplay.Focus();
			}
		}


		private void OnSelectionChanged(object sender, EventArgs e)
		{
			if (m_listViewAll.SelectedItems.Count == 1)
			{
				if (m_listViewAll.SelectedItems[0].ForeColor == SystemColors.WindowText)
				{
					m_buttonAddOne.Enabled = true;
				}
				else
				{
					m_buttonAddOne.Enabled = false;
				}
			}
			else
			{
				m_buttonAddOne.Enabled = false;
			}

			if (m_listViewDisplay.SelectedItems.Count == 1)
			{
				// Display the alarm limits for the next selected channel
				m_radioUpperLimit.Enabled = true;
				m_radioLowerLimit.Enabled = true;
				m_textAlarmLimits.Enabled = true;
				string channel = m_listViewDisplay.SelectedItems[0].Text;
				string alarmLimits = m_fieldsLimits.GetField(channel);
				if (alarmLimits.StartsWith("#"))
				{
					m_radioLowerLimit.Checked = true;
				}
				else
				{
					m_radioUpperLimit.Checked = true;
				}
				m_textAlarmLimits.Text = alarmLimits.Replace("#", String.Empty);


				// Display the buttons for up and down
				m_buttonDeleteOne.Enabled = true;
				if (m_listViewDisplay.SelectedItems[0].Index == 0)
				{
					m_buttonUp.Enabled = false;
				}
				else
				{
					m_buttonUp.Enabled = true;
				}

				if (m_listViewDisplay.SelectedItems[0].Index == m_listViewDisplay.Items.Count-1)
				{
					m_buttonDown.Enabled = false;
				}
				else
				{
					m_buttonDown.Enabled = true;
				}
			}
			else
			{
				// Blank the alarm limits
				m_radioUpperLimit.Enabled = false;
				m_radioLowerLimit.Enabled = false;
				m_textAlarmLimits.Enabled = false;

				// Gray out the buttons for one, deleting one, up and down
				m_buttonDeleteOne.Enabled = false;
				m_buttonUp.Enabled = false;
				m_buttonDown.Enabled = false;
			}

			// Gray out the buttons depending if no channels are displayed
			if (m_listViewAll.Items.Count == 0)
			{
				m_buttonAddAll.Enabled = false;
			}
			else
			{
				// Display again the button "Add all"
				m_buttonAddAll.Enabled = true;
			}

			if (m_listViewDisplay.Items.Count == 0)
			{
				m_buttonDeleteAll.Enabled = false;
			}
			else
			{
				// Display again the button "Delete all"
				m_buttonDeleteAll.Enabled = true;
			}
		}


		public TOB.FieldList AlarmLimits
		{
			get
			{
				return m_fieldsLimits;
			}

			set
			{
				m_fieldsLimits = value;
			}
		}


		public TOB.FieldList InstrumentGroups
		{
			get
			{
				return m_fieldsInstrumentGroup;
			}

			set
			{
				m_fieldsInstrumentGroup = value;
				SetInstrumentGroup();
			}
		}


		public string PreferedInstrumentGroup
		{
			get
			{
				return m_preferedInstrumentGroup;
			}

			set
			{
				m_preferedInstrumentGroup = value;
				m_displayChannels = null;
				SetInstrumentGroup();
			}
		}


		private void OnAlarmLimitChanged(object sender, EventArgs e)
		{
			if (m_listViewDisplay.SelectedItems.Count != 1)
			{
				return;
			}

			string channel = m_listViewDisplay.SelectedItems[0].Text;
			string alarmLimit = m_textAlarmLimits.Text;
			if (m_radioLowerLimit.Checked)
			{
				alarmLimit = "#" + alarmLimit;
			}
			m_fieldsLimits.SetField(channel, alarmLimit);
		}


		private void OnOrderChanged()
		{
			if (OrderChanged != null)
			{
				OrderChanged(this, EventArgs.Empty);
			}

			m_displayChannels = DisplayChannels;
		}


		/// <summary>
		/// Read the definitions of the instrument group.
		/// </summary>
		private void SetInstrumentGroup()
		{
			string strText = m_fieldsInstrumentGroup.GetField(m_preferedInstrumentGroup);

			// Read the channel information from XML and check whether it contains any valid informaion.
			m_channelsInstrumentGroup.Clear();
			if (strText.Length > 10)
			{
				// Read the channel information
				string strValue = string.Empty;
				string strID = string.Empty;

				int iCanID = 0;
				bool bSelected = false;

				StringReader stringReader = new StringReader(strText);
				XmlTextReader readerXML = new XmlTextReader(stringReader);
				readerXML.XmlResolver = null;

				while(readerXML.Read())
				{
					switch(readerXML.NodeType)
					{
						case XmlNodeType.Element:
						{
							if (readerXML.Name.Equals("Channel"))
							{
								strID = string.Empty;
								iCanID = 0;
								bSelected = false;
							}
							break;
						}

						case XmlNodeType.EndElement:
						{
							if (readerXML.Name.Equals("Channel"))
							{
								ChannelBox channelBox = new ChannelBox();
								channelBox.CanID = iCanID;
								channelBox.ID = strID;
								channelBox.bSelected = bSelected;
								m_channelsInstrumentGroup.Add(channelBox);

								strValue = string.Empty;
							}
							else if (readerXML.Name.Equals("ID"))
							{
								strID = strValue;
								strValue = string.Empty;
							}
							else if (readerXML.Name.Equals("CanID"))
							{
								iCanID = Convert.ToInt32(strValue);
								strValue = string.Empty;
							}
							else if (readerXML.Name.Equals("Selected"))
							{
								bSelected = (strValue == "1");
								strValue = string.Empty;
							}
							break;
						}

						case XmlNodeType.Text:
						{
							strValue = readerXML.Value;
							break;
						}

						case XmlNodeType.Attribute:
						{
							// No further processing needed here.
							break;
						}

					}

				} // end while

				readerXML.Close();
				stringReader.Close();

			} // end if

			// Update the available channels after the reading of the instrument group file.
			if (m_availableChannels.Length > 0)
			{
				AvailableChannels = m_availableChannels;
			}

		} // end SetInstrumentGroup
		

		/// <summary>
		/// Check whether the specified channel can be displayed depending on the selection of instrument group and
		/// the channels belonging to the group.
		/// </summary>
		/// <param name="strChannel"></param>
		/// <returns></returns>
		private bool IsInInstrumentGroup(string strChannel)
		{
			// Check whether channel information exists. 
			if (m_channelsInstrumentGroup.Count == 0)
			{
				return true;
			}

			// Split the channel information in parts.
			// Channel example: Temp. LCD (2)
			int iCanID = 0;
			string strID = string.Empty;
			int iStart = strChannel.IndexOf("(");
			if (iStart >= 0)
			{
				strID = strChannel.Substring(0, iStart).Trim();
				int iEnd = strChannel.LastIndexOf(")");
				string strCanID = iEnd > iStart ? strChannel.Substring(iStart+1, iEnd-iStart-1) : string.Empty;
				try
				{
					iCanID = Convert.ToInt32(strCanID);
				}
				catch
				{}
			}
			else
			{
				iCanID = 0;
				strID = strChannel.Trim();	
			}

			// Now loop through all channel objects and check whether to display the channel.
			for (int i=0; i<m_channelsInstrumentGroup.Count; i++)
			{
				ChannelBox channelBox = (ChannelBox)m_channelsInstrumentGroup[i];

				// The ID must always be equal
				if (channelBox.ID == strID)
				{
					if (channelBox.bSelected)
					{
						// Check whether all channels are to be displayed when id is equal
						if (channelBox.CanID == 0)
						{
							return true;
						}

						// Check whether the CAN ID is equal
						if (channelBox.CanID == iCanID)
						{
							return true;
						}
					}
				}
			}

			// Then exit function
			return false;

		} // end IsInInstrumentGroup

	} // end class DisplayOrderPanel

} // end namespace
