/*
 * Lays out name/value pairs from a FieldList as a two-column label that can size itself to its
 * text, and turns values that pass an e-mail syntax check into clickable links. Adding, updating
 * or clearing lines and toggling AutomaticSize or ShowEmptyLine each remeasure the columns through
 * CalculateSize and then repaint. OnPaint draws the rows with the measured column widths and
 * rebuilds the list of link rectangles. The mouse handlers hit-test those rectangles to change the
 * cursor and, on a press and release over the same address, pass it to Mapi.mailto. GetLines
 * returns the same content as padded plain text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Obbera.Base;
using Obbera.Base.Mapi;

namespace ZenlaLix.Controls
{
	public class TDisplayList : UserControl
	{
		/// <summary>
		/// Names starting with "&lt;bold&gt;" are drawn in m_fontBold with that six-character
		/// prefix cut off.
		/// </summary>
		private FieldList m_fieldList;

		/// <summary>
		/// Widest name and widest value in pixels, and the tallest text height, filled by
		/// CalculateSize from the lines that are shown.
		/// </summary>
		private int m_widthColumn1, m_widthColumn2;
		private int m_heightLine;
		private bool m_autoSize;
		private bool m_showEmptyLine;

		/// <summary>
		/// Parallel lists filled by OnPaint: entry i of m_emailRectangle is the hit area of address
		/// i in m_emailAddress.
		/// </summary>
		private ArrayList m_emailRectangle;
		private ArrayList m_emailAddress;
		/// <summary>
		/// Address under the left button while it is held down; a non-empty value switches the link
		/// color to red and is sent on release.
		/// </summary>
		private string m_strEmail;

		private Font m_fontBold;

		public TDisplayList()
		{
			InternalConstruct();
		}

		private void InternalConstruct()
		{
			//	das Clearing erfolgt in meinem Handler, 
			//	sodaß dem Baseclasshandler nicht gesondert 
			//	Rechnung getragen braucht
			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint|ControlStyles.AllPaintingInWmPaint|ControlStyles.OptimizedDoubleBuffer, true);

			// supports transparent background
			SetStyle(ControlStyles.SupportsTransparentBackColor, true);
			BackColor = System.Drawing.Color.Transparent;

			m_fieldList = new FieldList();

			m_emailRectangle = new ArrayList();
			m_emailAddress = new ArrayList();
			m_strEmail = string.Empty;

			m_autoSize = true;
			m_showEmptyLine = false;

			m_widthColumn1 = 10;
			m_widthColumn2 = 10;
			m_heightLine = 0;
			Height = 0;
			Width = 0;

			// setze Fonts bzw. Farben
			Font = UIDefaults.DialogFont;
			m_fontBold = new Font(Font, FontStyle.Bold);

			ColorScheme colorScheme = ColorScheme.Instance;
			ForeColor = colorScheme.TextColor;
		}

		#region private members

		public void AddLine(string column1, string column2)
		{
			m_fieldList.AddField(column1, column2);

			CalculateSize();
			Invalidate();
		}

		/// <summary>
		/// Appends strOption2 to the value after a space, and adds nothing when the value is null
		/// or empty, so no row holding only the option appears.
		/// </summary>
		public void AddLine(string column1, string column2, string strOption2)
		{
			if(string.IsNullOrEmpty(column2))
				return;
			m_fieldList.AddField(column1, column2 + " " + strOption2);
			CalculateSize();
			Invalidate();
		}

		public void UpdateLine(string column1, string column2)
		{
			m_fieldList.SetField(column1, column2);

			CalculateSize();
			Invalidate();
		}

		public void Clear()
		{
			m_fieldList.Clear();
			CalculateSize();
			Invalidate();
		}

		/// <summary>
		/// Lines are counted only when their value is non-empty or ShowEmptyLine is set, matching
		/// the rows OnPaint draws, so the computed height fits them exactly.
		/// </summary>
		private void CalculateSize()
		{
			m_widthColumn1 = 0;
			m_widthColumn2 = 0;
			m_heightLine = 0;

			int shownLines = 0;

			Graphics g = this.CreateGraphics();
			for(int i=0; i<m_fieldList.Count; i++){
				if( m_showEmptyLine || m_fieldList.GetField(i).Length > 0){
					// für Spalte 1
					string strFieldName = m_fieldList.GetFieldName(i);
					if( strFieldName.StartsWith("<bold>")) {
						SizeF sizeF0 = g.MeasureString(strFieldName.Remove(0, 6), m_fontBold);
						if(sizeF0.Width > m_widthColumn1)
							m_widthColumn1 = (int) sizeF0.Width;
						if(sizeF0.Height > m_heightLine) m_heightLine = (int)sizeF0.Height;
					} else {
						SizeF sizeF0 = g.MeasureString(strFieldName, this.Font);
						if(sizeF0.Width > m_widthColumn1)
							m_widthColumn1 = (int) sizeF0.Width;
						if(sizeF0.Height > m_heightLine) m_heightLine = (int)sizeF0.Height;
					}

					// für Spalte 2
					SizeF sizeF1 = g.MeasureString(m_fieldList.GetField(i), this.Font);
					if(sizeF1.Width > m_widthColumn2)
						m_widthColumn2 = (int) sizeF1.Width;
					if(sizeF1.Height > m_heightLine) m_heightLine = (int)sizeF1.Height;

					shownLines ++;
				}
			}

			// Each row is the line height plus 2 pixels, and the width adds 15 pixels between the
			// columns and 15 after the second, e.g. columns of 60 and 120 pixels give a width of
			// 210. When nothing was measured, the width stays as it is.
			if( m_autoSize){
				if(m_widthColumn1 > 0 || m_widthColumn2 > 0)
					Width = m_widthColumn1 + m_widthColumn2 + 30;
				Height = (m_heightLine + 2) * shownLines;
			}
			g.Dispose();

		}
		#endregion

		#region properties
		public bool AutomaticSize
		{
			get { return m_autoSize; }
			set { m_autoSize = value; CalculateSize(); Invalidate(); }
		}

		public bool ShowEmptyLine
		{
			get { return m_showEmptyLine; }
			set { m_showEmptyLine = value; CalculateSize(); Invalidate(); }
		}

		/// <summary>
		/// X position of the value column in the parent's coordinates, so other controls can line
		/// up with it.
		/// </summary>
		public int SecondColumn
		{
			get { return this.Left + m_widthColumn1 + 15; }
		}

		protected override void OnPaint(PaintEventArgs e )
		{
			Graphics g = e.Graphics;
			base.OnPaint(e);

			int shownLines = 0;
			Font underLineFont = new Font(this.Font, FontStyle.Underline);
			// Link areas are rebuilt on every paint so they follow the current layout.
			m_emailRectangle.Clear();
			m_emailAddress.Clear();

			Color emailColor = Color.Blue;
			if( m_strEmail.Length > 0)
				emailColor = Color.Red;

			StringFormat stringFormat = new StringFormat();

			using(SolidBrush textBrush = new SolidBrush(this.ForeColor)){
				using(SolidBrush emailBrush = new SolidBrush(emailColor)){
					for(int i=0; i<m_fieldList.Count; i++){

						string strField = m_fieldList.GetField(i);
						if (m_showEmptyLine || strField.Length > 0){
							// ist es eine E-Mail Adresse
							bool emailAddress = false;
							// The '@' test skips the syntax check for values that cannot be
							// addresses.
							if( strField.IndexOf('@') >= 0)	// kein Regexp, da zu langsam
								emailAddress = EmailSyntax.Valid(strField, false);


							Rectangle field0 =
								new Rectangle(
									0,
									(m_heightLine +2) * shownLines,
									m_widthColumn1 + 15,
									m_heightLine + 2);

							Rectangle field1 =
								new Rectangle(
									m_widthColumn1 + 15,
									(m_heightLine +2) * shownLines,
									this.Width - m_widthColumn1 - 15,
									m_heightLine + 2);

							string strFieldName = m_fieldList.GetFieldName(i);
							if( strFieldName.StartsWith("<bold>")) {
								strFieldName = strFieldName.Remove(0, 6);
								e.Graphics.DrawString(
									strFieldName,
									m_fontBold,
									textBrush,
									field0,
									stringFormat);
							} else {
								e.Graphics.DrawString(
									strFieldName,
									this.Font,
									textBrush,
									field0,
									stringFormat);
							}

							if(emailAddress){
								SizeF sizeF = g.MeasureString(strField, underLineFont);
								// The hit area is only as wide as the underlined address text, so
								// clicks beside it in the value column do not count.
								Rectangle emailField = new Rectangle(
									m_widthColumn1 + 15,
									(m_heightLine +2) * shownLines,
									(int) sizeF.Width,
									m_heightLine + 2);

								m_emailRectangle.Add(emailField);
								m_emailAddress.Add(strField);

								e.Graphics.DrawString(
									strField,
									underLineFont,
									emailBrush,
									field1,
									stringFormat);

							} else {
								e.Graphics.DrawString(
									strField,
									this.Font,
									textBrush,
									field1,
									stringFormat);
							}

							shownLines ++;
						}
					}
				}
			}

			underLineFont.Dispose();
			stringFormat.Dispose();
		}


		protected override void OnMouseEnter(EventArgs e)
		{
			Cursor.Current = Cursors.Default;
			// Clears any pending address left by a press that was released outside the control.
			m_strEmail = string.Empty;
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			Cursor.Current = Cursors.Default;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if(CheckAddress(e.X, e.Y, false))
				Cursor.Current = Cursors.Hand;
			else
				Cursor.Current = Cursors.Default;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if( e.Button == MouseButtons.Left){
				CheckAddress(e.X, e.Y, true);
				Invalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			// The release checks the position again: if it is not over the same address that was
			// pressed, CheckAddress clears m_strEmail and no mail is started.
			if( e.Button == MouseButtons.Left){
				CheckAddress(e.X, e.Y, false);
				if( m_strEmail.Length > 0)
					Mapi.mailto(m_strEmail);
				m_strEmail = string.Empty;
				Invalidate();
			}
		}

		/// <summary>
		/// Returns whether (x, y) lies inside any link area. On a press it records that address; on
		/// a release or move it keeps the recorded address only while the pointer is still over it.
		/// It clears the address whenever the point is outside every area.
		/// </summary>
		private bool CheckAddress(int x, int y, bool bDown){
			int count = m_emailRectangle.Count;
			for(int i=0; i<count;i++){
				Rectangle rect = (Rectangle)m_emailRectangle[i];
				if(rect.Contains(x, y)){
					string addr = (string) m_emailAddress[i];
					if( bDown){
						m_strEmail = addr;
					}else {
						// falls man von aussen in den Kasten gedragt ist 
						if( !addr.Equals(m_strEmail))
							m_strEmail = string.Empty;
					}
					return true;
				}
			}
			m_strEmail = string.Empty;
			return false;
		}

		/// <summary>
		/// Unlike painting, every line is returned, including those with empty values, and all
		/// "&lt;bold&gt;" markers are removed.
		/// </summary>
		public string[] GetLines()
		{
			int nLines = m_fieldList.Count;
			string[] lines = new string[nLines];

			int maxLength = 0;

			for(int i=0; i<nLines; ++i)
			{
				string strLeft = m_fieldList.GetFieldName(i).Replace("<bold>", "");
				if(strLeft.Length > maxLength) maxLength = strLeft.Length;
			}
			// Names are padded to one more than the longest name, e.g. names of 4 and 6 characters
			// both become 7 wide, so the values line up with at least one space before them.
			++maxLength;

			for(int i=0; i<nLines; ++i)
			{
				string strLeft = m_fieldList.GetFieldName(i).Replace("<bold>", "");
				string strRight = m_fieldList.GetField(i);
				lines[i] = strLeft.PadRight(maxLength, ' ') + strRight;

			}

			return lines;
		}

		#endregion

		/// <summary>
		/// Gives direct access to the underlying list of name/value pairs.
		/// </summary>
		public FieldList FieldList
		{
			get { return m_fieldList; }
		}
	}
}
