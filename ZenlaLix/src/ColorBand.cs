/*
 * Renders a horizontal colour band with rounded ends into a new bitmap, with optional black
 * boundary ticks, a downward pointer with a caption above the band, and an upward pointer with a
 * footer caption below it. Callers set fractional positions (0 to 1) and texts through the
 * properties, then read Bitmap, which draws everything in one pass. Any position outside 0 to 1,
 * including the float.MinValue defaults, leaves that element out. Labels, if set, are spread
 * evenly across a white strip in the middle of the band.
 */
using System;
using System.Drawing;

namespace ZenlaLix
{
	public class ColorBand
	{
		private int m_iHeight;
		private int m_iWidth;
		private float m_fValue;
		private float m_fFooterValue;
		private string m_strText;
		private string m_strFooterText;
		private float m_fLowerBound;
		private float m_fHigherBound;
		private string[] m_strLabels;
		private bool m_bSingle;
		private int m_iFontSize;

		/// <summary>
		/// The float.MinValue starting values fail the 0-to-1 checks in Bitmap, so nothing is drawn
		/// for them until they are set.
		/// </summary>
		public ColorBand() 
		{
		    m_iWidth = 4000;
			m_iHeight= 700;
			m_fValue = float.MinValue;
			m_fFooterValue = float.MinValue;
			m_strFooterText = String.Empty;
			m_strText = String.Empty;
			m_fLowerBound = float.MinValue;
			m_fHigherBound = float.MinValue;
			m_strLabels = null;
			m_bSingle  = true;
			m_iFontSize = 48;
		}

		public float Value
		{
			get { return m_fValue; }
			set { m_fValue = value; }
		}

		public float FooterValue
		{
			get { return m_fFooterValue; }
			set { m_fFooterValue = value; }
		}

		public float LowerBound
		{
			get { return m_fLowerBound; }
			set { m_fLowerBound = value; }
		}

		public float HigherBound
		{
			get { return m_fHigherBound; }
			set { m_fHigherBound = value; }
		}
		
		public bool Single
		{
			get { return m_bSingle; }
			set { m_bSingle = value; }
		}

		public string Text
		{
			get { return m_strText; }
			set { m_strText = value; }
		}

		public string FooterText
		{
			get { return m_strFooterText; }
			set { m_strFooterText = value; }
		}

		public string[] Labels
		{
			get { return m_strLabels; }
			set { m_strLabels = value; }
		}	

		public int FontSize
		{
			get { return m_iFontSize; }
			set { m_iFontSize = value; }
		}

		/// <summary>
		/// Each read builds a fresh bitmap that the caller must dispose; the Graphics and Font are
		/// disposed before returning.
		/// </summary>
		public Bitmap Bitmap 
		{
			get
			{
				Bitmap bitmap = new Bitmap(m_iWidth, m_iHeight);
				Graphics graphics = Graphics.FromImage(bitmap);
				Font font = new Font("Arial", m_iFontSize);

				// At the default height of 700, the values below give oval top 140, label strip
				// 294 to 406, oval bottom 560 and end radius 105.
				graphics.FillRectangle(Brushes.White, 0, 0, m_iWidth, m_iHeight);
				// Oberer Rand des Ovals
				int marginTop = (int)(0.2 * m_iHeight);
				// Oberer Rand des Vierecks
				int rectTop = (int)(0.42 * m_iHeight);
				// Unterer Rand des Vierecks
				int rectBottom = (int)(0.58 * m_iHeight);
				// Unterer Rand des Ovals
				int marginBottom = (int)(0.8* m_iHeight);
				// Berechne Hoehe des Ovals
				int iOvalHeight = (int)(0.15 * m_iHeight);

				// Erzeuge Farben
				Color[] LMH = new Color[11];
				LMH[0] = Color.FromArgb(35, 136, 68);
				LMH[1] = Color.FromArgb(51, 153, 54);
				LMH[2] = Color.FromArgb(117, 177, 55);
				LMH[3] = Color.FromArgb(223, 220, 31);
				LMH[4] = Color.FromArgb(254, 243, 14);
				LMH[5] = Color.FromArgb(253, 190, 25);
				LMH[6] = Color.FromArgb(250, 112, 21);
				LMH[7] = Color.FromArgb(235, 60, 15);
				LMH[8] = Color.FromArgb(208, 29, 25);
				LMH[9] = Color.FromArgb(197, 15, 30);
				LMH[10] = Color.FromArgb(194, 2, 17);
				
				// Berechne Zehntelbreite
				int widTen = m_iWidth / 12;

				// Berechne Einheit für LowerBound
				int iLeftFirst = -10000;
				// widTen is one twelfth of the width (333 at 4000), and the band spans ten units
				// in m. A bound of 0.5 gives 1665 and a black tick at m 1656 to 1664. The -10000
				// default is far from any m, so no tick is drawn.
				if (m_fLowerBound >= 0 && m_fLowerBound <= 1)
				{
					iLeftFirst = (int)(10 * widTen * m_fLowerBound);
				}

				// Berechne Einheit für HigherBound
				int iLeftSecond = -10000;
				if (m_fHigherBound >= 0 && m_fHigherBound <= 1)
				{
					iLeftSecond = (int)(10 * widTen * m_fHigherBound);
				}
				
				// Berechne Farben für Wert und Fußpunkt
				int iPointValPos = -10000;
				int iPointFootValPos = -10000;

				Color fillColorVal = Color.Black;
				Color fillColorFootVal = Color.Black;

				// These positions use the loop's m coordinate, so the pointer's fill colour can be
				// captured when the loop passes that column.
				if (m_fValue >= 0 && m_fValue <= 1)
				{
					iPointValPos = (int)((10 * m_fValue) * widTen);
				}
				if (m_fFooterValue >= 0 && m_fFooterValue <= 1)
				{
					iPointFootValPos = (int)((10 * m_fFooterValue) * widTen);
				}

				// Einfärben
				for (int k = 0; k < 10; k++)
				{
					int red = LMH[k].R;
					int green = LMH[k].G;
					int blue = LMH[k].B;
					int redNext = LMH[k+1].R;					
					int greenNext = LMH[k+1].G;
					int blueNext = LMH[k+1].B;
					// In non-single mode every second entry is used, mirrored: k=0 runs from entry
					// 10 to 8, k=4 from 2 to 0, k=5 from 0 to 2 and k=9 from 8 to 10. This puts
					// entry 0 in the centre and entry 10 at both ends.
					if (!m_bSingle)
					{
						if (k < 5)
						{
							red = LMH[10 - (2 * k)].R;
							green = LMH[10 - (2 * k)].G;
							blue = LMH[10 - (2 * k)].B;
							redNext = LMH[8 -(2 * k)].R;					
							greenNext = LMH[8 -(2 * k)].G;
							blueNext = LMH[8 -(2 * k)].B;
						}
						else
						{
							red = LMH[(2 * k) - 10].R;
							green = LMH[(2 * k) - 10].G;
							blue = LMH[(2 * k) - 10].B;
							redNext = LMH[(2 * k) - 8].R;					
							greenNext = LMH[(2 * k) - 8].G;
							blueNext = LMH[(2 * k) - 8].B;
						}
					}
					// Each column l of segment k gets a colour interpolated linearly from the
					// segment's start colour towards its end colour by l/widTen, using integer
					// division.
					for(int l = 0; l < widTen; l++)
					{
						// Berechne Minverkleinerung für jede eingefärbte Linie
						int iMin = 0;
						int m = (k * widTen) + l;
						// Rounds the left end: at m=0, iMin equals the radius, shortening the line
						// by 105 at the default height; this falls to 0 at m equal to the radius,
						// tracing a quarter circle.
						if (m < iOvalHeight)
						{
							// m korrespondiert mit der x-Koordinate
							// Y-Achse zeigt nach unten !
							double val = Math.Asin((double)(iOvalHeight - m) / (double)iOvalHeight);
							double cosVal = Math.Cos(val);
							iMin = (int)((1.0 - cosVal) * iOvalHeight);
						}

						if (m > (10 * widTen) - iOvalHeight)
						{
							// m korrespondiert mit der x-Koordinate
							double val = Math.Asin((double)(m - ((10 * widTen) - iOvalHeight)) / (double)iOvalHeight);
							double cosVal = Math.Cos(val);
							iMin = (int)((1.0 - cosVal) * iOvalHeight);
						}

						// Berechne Farbe der Linie
						Color colorLine = Color.FromArgb(red + ((l * (redNext - red)) / widTen), green + ((l * (greenNext - green)) / widTen), blue + ((l * (blueNext - blue)) / widTen));

						// Markiere LowerBound und HigherBound schwarz
						if (m > iLeftFirst - 10 && m < iLeftFirst)
						{
							colorLine = Color.Black;
						}

						if (m > iLeftSecond - 10 && m < iLeftSecond)
						{
							colorLine = Color.Black;
						}
					
						// Male Viereck
						using(Pen p = new Pen(colorLine, 1))
						{
							// Adding widTen leaves one unit of white margin on the left. Drawing
							// each column in two pieces keeps the strip between rectTop and
							// rectBottom white for labels.
							graphics.DrawLine(p, m + widTen, marginTop + iMin, m + widTen, rectTop);
							graphics.DrawLine(p, m + widTen, rectBottom , m + widTen, marginBottom - iMin);
						}

						// Captures the column colour under the pointer, which is black if the
						// pointer sits on a boundary tick.
						if (m == iPointValPos)
						{
							fillColorVal = colorLine;
						}

						if (m == iPointFootValPos)
						{
							fillColorFootVal = colorLine;
						}
					}
				}

				int iOff = (int)(0.1 * m_iHeight);

				// Erzeuge Punkt für Wert
				if (m_fValue >= 0 && m_fValue <= 1)
				{
					// The pointer uses the same x as its matching column. At height 700 its tip is
					// at y 210 and its base, 140 wide, at y 70.
					int iPointVal = (int)(widTen + ((10 * m_fValue) * widTen));
					// Zeiger
					Point[] ptVal = 
					{
						new Point (iPointVal, marginTop + iOff),
						new Point (iPointVal + iOff, marginTop - iOff),
						new Point (iPointVal - iOff, marginTop - iOff),
					};
					using (SolidBrush brushVal = new SolidBrush(fillColorVal))
					{
						graphics.FillPolygon(brushVal, ptVal);
					}
					using (Pen p = new Pen(Brushes.Black, 5))
					{
						graphics.DrawPolygon(p, ptVal);
					}
					// Measure string
					SizeF stringSizeVal = graphics.MeasureString(Text, font);
					float fWidthVal = stringSizeVal.Width;
					// Berechneter Abstand vom string
					int iHDis = (int)(fWidthVal + 10.0f);
					
					// Below 0.5 the caption goes right of the pointer, otherwise left of it,
					// offset by 0.02 of the band. Its box is the measured width plus 10, placed in
					// the top margin.
					if (m_fValue < 0.5)
					{
						int iTextX = (int)(widTen + (10.0 * (m_fValue + 0.02) * widTen));
						Rectangle rect = new Rectangle(iTextX, 0, iHDis, marginTop);
						graphics.DrawString(m_strText, font, Brushes.Black, rect);
					}
					else
					{
						int iTextX = (int)(widTen + (10.0 * (m_fValue - 0.02) * widTen));
						Rectangle rect = new Rectangle(iTextX - iHDis, 0, iHDis, marginTop);
						graphics.DrawString(m_strText, font, Brushes.Black, rect);
					}
				}

				// Erzeuge Punkt für FooterValue
				if (m_fFooterValue >= 0 && m_fFooterValue <= 1)
				{
					// Mirrors the top pointer, with its tip at y 490 and base at y 630 for height
					// 700; the caption fills y 630 to the bottom.
					int iPointV = (int)(0.1 * m_iHeight);
					int iPointValFoot = (int)(widTen + ((10 * m_fFooterValue) * widTen));
					int iPointOval = marginBottom + iPointV;
					// Zeiger
					Point[] ptValFoot = 
					{
						new Point (iPointValFoot, marginBottom - iPointV),
						new Point (iPointValFoot + iPointV, marginBottom + iPointV),
						new Point (iPointValFoot - iPointV, marginBottom + iPointV),
					};
					using (SolidBrush brushVal = new SolidBrush(fillColorFootVal))
					{
						graphics.FillPolygon(brushVal, ptValFoot);
					}
					using (Pen p = new Pen(Brushes.Black, 5))
					{
						graphics.DrawPolygon(p, ptValFoot);
					}
					// Measure string
					SizeF stringSizeValFoot = graphics.MeasureString(m_strFooterText, font);
					float fWidthValFoot = stringSizeValFoot.Width;
					// Berechneter Abstand vom string
					int iHDisFoot = (int)(fWidthValFoot + 10.0f);
					
					if (m_fFooterValue < 0.5)
					{
						int iFootTextX = (int)(widTen + (10.0 * (m_fFooterValue + 0.02) * widTen));
						Rectangle rect = new Rectangle(iFootTextX, iPointOval, iHDisFoot, m_iHeight - iPointOval);
						graphics.DrawString(m_strFooterText, font, Brushes.Black, rect);
					}
					else
					{
						int iFootTextX = (int)(widTen + (10.0 * (m_fFooterValue - 0.02) * widTen));
						Rectangle rect = new Rectangle(iFootTextX - iHDisFoot, iPointOval, iHDisFoot, m_iHeight - iPointOval);
						graphics.DrawString(m_strFooterText, font, Brushes.Black, rect);
					}
				}

				// Schreibe die Labels in die Mitte des Bandes
				if (m_strLabels != null)
				{
					int labelCount = m_strLabels.Length;
					for(int i = 0; i < labelCount; i++)
					{
						SizeF stringSize = graphics.MeasureString(m_strLabels[i], font);
						float fWidth = stringSize.Width;
						// Label i is centred near widTen + i*10*widTen/(n-1), so three labels land
						// at 333, 1998 and 3663 by default. Math.Max lets a single label avoid
						// dividing by zero, which places it at the left end.
						Rectangle rect = new Rectangle(widTen + ((i * 10 * widTen) / Math.Max(labelCount - 1, 1)) - ((int)(fWidth - 10.0f) / 2), rectTop, (int)(fWidth + 10.0f), rectBottom - rectTop);
						StringFormat sf = new StringFormat();
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Center;
						graphics.DrawString(m_strLabels[i], font, Brushes.Black, rect, sf);
						sf.Dispose();
					}
				}
				// Aufraeumen
				font.Dispose();
				graphics.Dispose();

				return bitmap;
			}
		}
	}
}
