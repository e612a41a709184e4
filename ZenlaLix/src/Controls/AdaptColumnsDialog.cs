/*
 * Shows a resizable dialog where each field of a list gets one checkbox line in a scrolling entry
 * mask, with OK and Cancel in a bottom panel. The caller sets ShownColumns to build the lines,
 * shows the dialog modally, and on OK reads ShownColumns back as a new list filled from the mask.
 * Each time the lines change, OnResize fits the form to them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Resources;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Obbera.Base;
using ZenlaLix.Controls;
using ZenlaLix.Errors;


namespace ZenlaLix.Controls
{
	internal class AdaptColumnsDialog : Form
		{
		//---------------------------------------------------------------------------
		// E N T R Y    M A S K
		//---------------------------------------------------------------------------
		private TEntryMask			m_entryMask;

		//---------------------------------------------------------------------------
		// B U T T O N S
		//---------------------------------------------------------------------------
		private TButtonX			m_buttonOK, m_buttonCancel;
		private Panel				m_panelEntry, m_panelButton;
			
			
		//**************************************************************************
		#region Construction/Destruction
		public AdaptColumnsDialog()
			{
	        m_panelEntry = new Panel();
		    m_panelEntry.AutoScroll = true;
	        m_panelEntry.Dock = DockStyle.Fill;
	        m_panelEntry.BackColor = Color.Transparent;

		    m_panelButton = new Panel();
		    m_panelButton.AutoScroll = false;
	        m_panelButton.Dock = DockStyle.Bottom;
	        m_panelButton.BackColor = Color.Transparent;
			
		    // The fill panel goes first in the collection, so the bottom panel is docked first and
		    // the fill panel gets only the space left above the buttons.
		    Controls.AddRange(new Control[] {m_panelEntry, m_panelButton});

			ResourceManager rm = new ResourceManager(
				"ZenlaLix.ZenlaLix",
				GetType().Assembly);

			SuspendLayout();

			UltraToolbarsManager  toolbarsManager = new UltraToolbarsManager();
			// Docked within this form, the toolbars manager draws the form's frame in the rounded
			// Office 2007 style.
			toolbarsManager.Office2007UICompatibility = true;
			toolbarsManager.FormDisplayStyle = Infragistics.Win.UltraWinToolbars.FormDisplayStyle.RoundedSizable;
			toolbarsManager.DockWithinContainer = this;

			// Icon
			this.Icon = (Icon)rm.GetObject("ObberaIcon");
	
			// Style
			this.FormBorderStyle = FormBorderStyle.Sizable;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.Location = new Point(0, 0);
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text =  Localize.GetText(rm, "Header.AdaptColumns.Text");
			this.BackColor = UIDefaults.BackColor;

			this.m_entryMask = new TEntryMask();
			m_entryMask.Location = new Point(10, 10);
			this.m_panelEntry.Controls.Add(this.m_entryMask);

			// Buttons
	
			this.m_buttonOK = new TButtonX(rm, "OK");
			this.m_buttonOK.Location = new Point(10, 200);
			this.m_buttonOK.Click += new EventHandler(this.OnButtonOK);
			this.m_panelButton.Controls.Add(this.m_buttonOK);

			this.m_buttonCancel = new TButtonX(rm, "Cancel");
			// Cancel is placed 15 pixels right of OK; its Right edge is one of the inputs OnResize
			// uses for the form width.
			this.m_buttonCancel.Location = new Point(this.m_buttonOK.Right + 15, 200);
			this.m_buttonCancel.Click += new EventHandler(this.OnButtonCancel);
			this.m_panelButton.Controls.Add(this.m_buttonCancel);

            // Enter clicks OK and Esc clicks Cancel, so both keys go through the same handlers as
            // the buttons.
            this.AcceptButton = m_buttonOK;
            this.CancelButton = m_buttonCancel;

			OnResize();
			ResumeLayout();
			}

		private void OnResize()
		{
			// The content width is whichever ends further right, the mask or Cancel: with a mask
			// Right of 400 and Cancel at 250, the panel becomes 410 and the form 436.
			int entryWidth = m_entryMask.Right;
			if (m_buttonCancel.Right > entryWidth)
				entryWidth = m_buttonCancel.Right;

            this.m_panelEntry.Width = entryWidth + 10;
            this.Width = entryWidth + 36;

			m_panelEntry.Height = m_entryMask.Height;
			m_panelButton.Height = 40;
		    // Inside the 40-pixel bottom panel the buttons move to the top, which replaces the 200
		    // set in the constructor.
		    m_buttonOK.Top = 0;
		    m_buttonCancel.Top = 0;

			// The form is the mask height plus 140, up to 550: a mask of 300 gives 440, while a
			// mask of 500 gives 640, which is cut to 550; taller content then scrolls in the
			// auto-scrolling entry panel.
			int height = m_entryMask.Height + 140;
			if (height > 550)
				height = 550;
			this.Height = height;
		}
		#endregion
		//**************************************************************************

		public FieldList ShownColumns
		{
			get
			{
				// Each read builds a new FieldList and lets the mask write its current lines into
				// it.
				FieldList showFields = new FieldList();
				m_entryMask.Read(showFields);
				return showFields;
			}

			set
			{
				// Old lines are removed first; otherwise setting the property twice would add each
				// field again.
				m_entryMask.Clear();

				for (int i = 0; i < value.Count; i++)
				{
					// One line per field, in list order, with the field name passed as both of the
					// first two arguments and a fixed 100 as the third.
					m_entryMask.AddLineCheckBox(
						value.GetFieldName(i),
						value.GetFieldName(i),
						100,
						null,
						false);
				}

				// Fill runs only after every line exists, so the values from the list have a line
				// to land in.
				m_entryMask.Fill(value);
				
				// The line count has changed, so the form is sized again.
				OnResize();
			}
		}


		//**************************************************************************
		#region Callbacks
		private void OnButtonOK(object sender, EventArgs e)
		{
			// DialogResult is set before Close so ShowDialog returns OK to the caller.
			this.DialogResult = DialogResult.OK;
			Close();
		}

		private void OnButtonCancel(object sender, EventArgs e)
			{			
			this.DialogResult = DialogResult.Cancel;
			Close();
			}
		#endregion
		//**************************************************************************
	}
}
