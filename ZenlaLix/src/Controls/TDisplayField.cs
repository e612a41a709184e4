/*
 * Shows one numeric reading in large centered text with its unit below it, and keeps a running
 * minimum, maximum and mean over every value assigned through Value. Each assignment turns a
 * leading asterisk marker into two dilution flags, updates the statistics and repaints. Type then
 * picks whether DisplayValue returns the current value, the mean, the minimum or the maximum.
 * Reset clears the statistics and flags but keeps the unit and the current value. Painting fits
 * the font size to the control width and draws DisplayValue, using a bold italic face when it
 * carries the asterisk.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ZenlaLix.Common;

namespace ZenlaLix.Controls
{
	public class TDisplayField : UserControl
	{
		/// <summary>
		/// Minimum, maximum and mean are kept as strings, with "-" meaning no valid number yet;
		/// minimum and maximum keep the exact text that was assigned.
		/// </summary>
		private string m_strUnit, m_strValue;
		private string m_strMin, m_strMax, m_strMean;
		private float m_fSum;
		private int m_iCount;
		/// <summary>
		/// 1 selects the mean, 2 the minimum and 3 the maximum; 0 and any other value select the
		/// current value.
		/// </summary>
		private int m_iType;
		/// <summary>
		/// WasEverDiluted covers every value since the last Reset and marks the statistics, while
		/// LastWasDiluted covers only the most recent value.
		/// </summary>
		private bool m_bWasEverDiluted, m_bLastWasDiluted;

		public TDisplayField()
		{
			m_iType = 0; 

			SetStyle(ControlStyles.ResizeRedraw, true);
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			// setze Default-Font der Formulare
			Font = UIDefaults.DialogFont;

			// Hintergrundfarbe initialisieren
			BackColor = TColorHelper.NearestDeviceColor(SystemColors.Window);

			// Initialisierungen
			m_strUnit = String.Empty;
			m_strValue = String.Empty;
			m_bWasEverDiluted = false;
			// Min. max initialisieren
			Reset();
		}

		public void Reset()
		{
			m_strMin = "-";
			m_strMax = "-";
			m_strMean = "-";
			m_fSum = 0.0f;
			m_iCount = 0;
			m_bWasEverDiluted = false;
			m_bLastWasDiluted = false;
		}
		public int Type
		{
			get { return m_iType; }
			set { m_iType = value; }
		}

		public string Unit
		{
			get { return m_strUnit; }
			set { m_strUnit = value; Invalidate(); }
		}

		public string Value
		{
			get { return m_strValue; }
			set {
				m_strValue = value;

				// A leading asterisk flags a diluted reading; Replace removes every asterisk from
				// the text, not just the first.
				if( m_strValue.StartsWith("*")) {
					m_strValue = m_strValue.Replace("*", "");
					m_bWasEverDiluted = true;
					m_bLastWasDiluted = true;
				} else {
					m_bLastWasDiluted = false;
				}
				

				// berechne max, min, mean
				try {
					// When the text does not parse, Convert throws before any statistic changes,
					// so the field only repaints the new text and leaves min, max and mean
					// untouched.
					float v = Convert.ToSingle(m_strValue);
					if (m_strMin == "-") m_strMin = m_strValue;
					if (m_strMax == "-") m_strMax = m_strValue;
					float fMin = Convert.ToSingle (m_strMin);
					float fMax = Convert.ToSingle (m_strMax);
					if ( v < fMin) m_strMin = m_strValue;
					if ( v > fMax) m_strMax = m_strValue;
					m_fSum += v;
					m_iCount ++;
					float fMean = m_fSum / m_iCount;

					// The mean gets as many decimals as the newest value has after the current
					// culture's separator: with "." as the separator, "12.50" gives index 2 and
					// length 5, so 5 - 2 - 1 = 2 and the format is "F2"; a value without a
					// separator gives "F0".
					int iDecimals = 0;
					int iSeparator = m_strValue.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
					if( iSeparator >= 0) iDecimals = -iSeparator + m_strValue.Length - 1;
					m_strMean = fMean.ToString("F" + iDecimals);

					Invalidate();
				} catch {
					Invalidate();
				}
			}
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;

			// let base class paint first (clears background, etc...)
			base.OnPaint(e);

			int width = this.Width;
			int height = this.Height;

			Color colorHilite = SystemColors.ControlDark;
			Color colorShadow = SystemColors.ControlDark;

			// draw the left and top border in the highlight color
			using(Pen hilitePen = new Pen(colorHilite)){
				g.DrawLine(hilitePen, 0, 0, width, 0);
				g.DrawLine(hilitePen, 0, 0, 0, height);
			}
						
			// draw the right and bottom border in the shadow color
			using(Pen shadowPen = new Pen(colorShadow)){
				g.DrawLine(shadowPen, 0, height -1, width - 1, height - 1);
				g.DrawLine(shadowPen, width - 1, 0, width - 1, height - 1);
			}
			

			// define the size for the actual display
			Rectangle topRect = new Rectangle(0, 0, this.Width, this.Height*2/3);
			Rectangle bottomRect = new Rectangle(0, this.Height*2/3, this.Width, this.Height/3);

			// Pixel heights for the value and unit text, larger for controls wider than 300 or 500
			// pixels.
			int iFirst = 28;
			int iSecond = 16;
			if( this.Width > 500){
				iFirst = 140;
				iSecond = 80;
			}else if( this.Width > 300){
				iFirst = 80;
				iSecond = 40;
			}

			while(true){
				using(Font font = new Font(this.Font.Name, iFirst, FontStyle.Bold, GraphicsUnit.Pixel)){
					// Shrinks the value font by 2 pixels until its text fits within the width
					// minus a 6 pixel margin, stopping once the size is 10 or less; continue
					// restarts the loop with the new size, and the final break leaves after one
					// draw.
					if(iFirst > 10 && g.MeasureString(Value, font).Width > this.Width-6){
						iFirst -= 2;
						continue;
					}

					Font largeFont = new Font(this.Font.Name, iFirst, FontStyle.Bold|FontStyle.Italic, GraphicsUnit.Pixel);
					Font smallFont = new Font(this.Font.Name, iSecond, FontStyle.Regular, GraphicsUnit.Pixel);

					StringFormat sf = new StringFormat();
					sf.LineAlignment = StringAlignment.Center;
					sf.Alignment = StringAlignment.Center;

					using(SolidBrush b = new SolidBrush(SystemColors.ControlText)){
						string strVal;
						try {
							strVal = DisplayValue;
							// The asterisk from DisplayValue is not drawn; the rest of the text is
							// shown in bold italic instead.
							if(strVal.StartsWith("*")) {
								g.DrawString(strVal.Substring(1), largeFont, b, topRect, sf);
							} else {
								g.DrawString(strVal, font, b, topRect, sf);
							}
							g.DrawString(Unit, smallFont, b, bottomRect, sf);
						} finally {
						}
					} // using Brush

					smallFont.Dispose();
					largeFont.Dispose();
					sf.Dispose();
				}

				break;
			}
		}

		public string DisplayValue
		{
			get {
				string strGet;
				switch( m_iType) {
					case 1:
						strGet = m_strMean;
						break;
					case 2:
						strGet = m_strMin;
						break;
					case 3:
						strGet = m_strMax;
						break;
					default:
						strGet = m_strValue;
						break;
				}

				// Statistics are marked when any value since Reset was diluted, and the current
				// value only when it was diluted itself.
				if( (m_iType > 0 && m_bWasEverDiluted) || (m_iType == 0 && m_bLastWasDiluted)) {
					strGet = "*" + strGet;
				}
				return strGet;
			}
		}
	}
}
