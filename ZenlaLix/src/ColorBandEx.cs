/*
 * Renders a horizontal eleven-color scale into a 4000 by 700 bitmap, with optional range boxes,
 * triangular value markers, captions and evenly spaced labels. Callers set the value, bound, text
 * and label properties, then read Bitmap, which draws everything afresh from the current fields on
 * every read. Numeric inputs are fractions from 0 to 1 along the scale; the constructor sets them
 * to float.MinValue, and any value outside that range is not drawn. Marker fills reuse the
 * gradient color found at each marker's position during the gradient pass, so that pass must run
 * before the markers are drawn.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;

namespace ZenlaLix
{
	public class ColorBandEx
	{
		/// <summary>
		/// Bitmap size in pixels; it is set only in the constructor, and every coordinate in Bitmap
		/// is derived from it.
		/// </summary>
		private int m_iHeight;
		private int m_iWidth;
		
		/// <summary>
		/// Fractions along the scale for the marker above the upper band and the two markers below
		/// the lower band; float.MinValue means not set.
		/// </summary>
		private float m_fValue;
		private float m_fFooterValue1;
		private float m_fFooterValue2;
		
		/// <summary>
		/// Captions drawn next to the upper marker and the two footer markers.
		/// </summary>
		private string m_strText;
		private string m_strFooterText1;
		private string m_strFooterText2;
		
		/// <summary>
		/// Start and end fractions of the range box on the upper band (set 1) and on the lower band
		/// (set 2). A box appears only when both ends are within 0 to 1 and the end lies right of
		/// the start.
		/// </summary>
		private float m_fLowerBound1;
		private float m_fHigherBound1;
		private float m_fLowerBound2;
		private float m_fHigherBound2;
		
		/// <summary>
		/// Labels written in the gap between the two bands, spread evenly from the left end of the
		/// scale to the right end; null draws none.
		/// </summary>
		private string[] m_strLabels;

		/// <summary>
		/// Captions written inside the two range boxes; an empty string draws no caption.
		/// </summary>
		private string m_strTextRange1;
		private string m_strTextRange2;
        /// <summary>
        /// When true the eleven colors are walked from last to first, so the last color is at the
        /// left and the first at the right; it is set here and only read in Bitmap.
        /// </summary>
        private bool m_bBlueLeft = true;


		/// <summary>
		/// Starts with a 4000 by 700 canvas, every fraction at float.MinValue and every text empty,
		/// so a fresh instance renders only the bare gradient bands.
		/// </summary>
		public ColorBandEx ()
		{
			m_iWidth = 4000;
			m_iHeight = 700;
			
			m_fValue = float.MinValue;
			
			m_strText = string.Empty;
			
			m_fFooterValue1 = float.MinValue;
			m_fFooterValue2 = float.MinValue;
			
			m_fLowerBound1 = float.MinValue;
			m_fHigherBound1 = float.MinValue;
			
			m_fLowerBound2 = float.MinValue;
			m_fHigherBound2 = float.MinValue;
			
			m_strFooterText1 = string.Empty;
			m_strFooterText2 = string.Empty;
			
			m_strLabels = null;
			
			m_strTextRange1 = string.Empty;
			m_strTextRange2 = string.Empty;
		}
		
		public float Value
		{
			get
			{
				return m_fValue;
			}
			set
			{
				m_fValue = value;
			}
		}
		
		public float FooterValue1
		{
			get
			{
				return m_fFooterValue1;
			}
			set
			{
				m_fFooterValue1 = value;
			}
		}
		
		public float FooterValue2
		{
			get
			{
				return m_fFooterValue2;
			}
			set
			{
				m_fFooterValue2 = value;
			}
		}
		
		public float LowerBound1
		{
			get
			{
				return m_fLowerBound1;
			}
			set
			{
				m_fLowerBound1 = value;
			}
		}
		
		public float HigherBound1
		{
			get
			{
				return m_fHigherBound1;
			}
			set
			{
				m_fHigherBound1 = value;
			}
		}
		
		public float LowerBound2
		{
			get
			{
				return m_fLowerBound2;
			}
			set
			{
				m_fLowerBound2 = value;
			}
		}
		
		public float HigherBound2
		{
			get
			{
				return m_fHigherBound2;
			}
			set
			{
				m_fHigherBound2 = value;
			}
		}
		
		public string Text
		{
			get
			{
				return m_strText;
			}
			set
			{
				m_strText = value;
			}
		}
		
		public string TextRange1
		{
			get
			{
				return m_strTextRange1;
			}
			set
			{
				m_strTextRange1 = value;
			}
		}
		
		public string TextRange2
		{
			get
			{
				return m_strTextRange2;
			}
			set
			{
				m_strTextRange2 = value;
			}
		}
		
		public string FooterText1
		{
			get
			{
				return m_strFooterText1;
			}
			set
			{
				m_strFooterText1 = value;
			}
		}
		
		public string FooterText2
		{
			get
			{
				return m_strFooterText2;
			}
			set
			{
				m_strFooterText2 = value;
			}
		}
		
		public string[] Labels
		{
			get
			{
				return m_strLabels;
			}
			set
			{
				m_strLabels = value;
			}
		}
		
		/// <summary>
		/// Each read builds a new bitmap that the caller owns and must dispose; the Graphics and
		/// Font used to draw it are disposed before it is returned.
		/// </summary>
		public Bitmap Bitmap
		{
			get
			{
				Bitmap _bmpBarRange = new Bitmap(m_iWidth, m_iHeight);
				Graphics _grsRange = Graphics.FromImage(_bmpBarRange);
				Font _fonValue = new Font("Arial", 48);
				
				_grsRange.FillRectangle(Brushes.White, 0, 0, m_iWidth, m_iHeight);
				
                // Vertical layout as fractions of the height. With 700 pixels the upper band runs
                // from y 140 to 294 and the lower band from 406 to 560, the labels sit between
                // them, and the corner radius is 105.
                int _iRangeLUY = (int)(0.20 * m_iHeight);
                int _iRangeLLY = (int)(0.42 * m_iHeight);
                int _iRangeRUY = (int)(0.58 * m_iHeight);
                int _iRangeRLY = (int)(0.80 * m_iHeight);
                int _iRounded = (int)(0.15 * m_iHeight);

				Color[] _colDefCol = new Color[11];
				
				_colDefCol[0] = Color.FromArgb(194, 2, 17);
				_colDefCol[1] = Color.FromArgb(208, 29, 25);
				_colDefCol[2] = Color.FromArgb(250, 112, 21);
				_colDefCol[3] = Color.FromArgb(254, 243, 14);
				_colDefCol[4] = Color.FromArgb(117, 177, 55);
				_colDefCol[5] = Color.FromArgb(35, 136, 68);
				_colDefCol[6] = Color.FromArgb(30, 140, 80);
				_colDefCol[7] = Color.FromArgb(38, 180, 160);
				_colDefCol[8] = Color.FromArgb(47, 225, 225);
				_colDefCol[9] = Color.FromArgb(26, 202, 247);
				_colDefCol[10] = Color.FromArgb(19, 13, 255);

				// The width is split into twelve columns: one margin column on the left, ten for
				// the scale and the rest on the right. At 4000 pixels a column is 333 wide, so the
				// scale covers x 333 to 3662.
				int _iRangeXWidth = (int)((double)m_iWidth / 12);
				
				// -10000 marks a bound as not set and fails the >= 0 test later. A valid bound
				// maps to an absolute x; for example, 0.25 gives (int)(3330 * 0.25) + 333 = 1165.
				int _iXLB1 = -10000;
				int _iXHB1 = -10000;
				int _iXLB2 = -10000;
				int _iXHB2 = -10000;
				
				if((m_fLowerBound1 >= 0) && (m_fLowerBound1 <= 1))
				{
					_iXLB1 = (int)(_iRangeXWidth * 10 * m_fLowerBound1) + _iRangeXWidth;
				}
				
				if((m_fHigherBound1 >= 0) && (m_fHigherBound1 <= 1))
				{
					_iXHB1 = (int)(_iRangeXWidth * 10 * m_fHigherBound1) + _iRangeXWidth;
				}
				
				if((m_fLowerBound2 >= 0) && (m_fLowerBound2 <= 1))
				{
					_iXLB2 = (int)(_iRangeXWidth * 10 * m_fLowerBound2) + _iRangeXWidth;
				}
				
				if((m_fHigherBound2 >= 0) && (m_fHigherBound2 <= 1))
				{
					_iXHB2 = (int)(_iRangeXWidth * 10 * m_fHigherBound2) + _iRangeXWidth;
				}
				
				// Unlike the bounds, these positions leave out the left margin. They are compared
				// with the loop's offset into the scale to pick up the color under each marker,
				// and black remains if no column matches.
				int _iUpperX = -10000;
				int _iFooterX1 = -10000;
				int _iFooterX2 = -10000;

				Color _colUpperColor = Color.Black;
				Color _colFooterColor1 = Color.Black;
				Color _colFooterColor2 = Color.Black;
				
				if((m_fValue >= 0) && (m_fValue <= 1))
				{
					_iUpperX = (int)(10 * m_fValue * _iRangeXWidth);
				}
				
				if((m_fFooterValue1 >= 0) && (m_fFooterValue1 <= 1))
				{
					_iFooterX1 = (int)(10 * m_fFooterValue1 * _iRangeXWidth);
				}
				
				if((m_fFooterValue2 >= 0) && (m_fFooterValue2 <= 1))
				{
					_iFooterX2 = (int)(10 * m_fFooterValue2 * _iRangeXWidth);
				}
				
				#region Lower Bar
				// Ten gradient segments, each one column wide, draw both bands together one pixel
				// column at a time.
				for(int _i = 0; _i < 10; _i++)
				{
					int _iR1 = _colDefCol[_i].R;
					int _iG1 = _colDefCol[_i].G;
					int _iB1 = _colDefCol[_i].B;
					
					int _iR2 = _colDefCol[_i + 1].R;
					int _iG2 = _colDefCol[_i + 1].G;
					int _iB2 = _colDefCol[_i + 1].B;

                    // Reversed order: segment 0 blends from color 10 to color 9, and segment 9
                    // blends from color 1 to color 0.
                    if (m_bBlueLeft)
                    {
                        _iR1 = _colDefCol[10 - _i].R;
                        _iG1 = _colDefCol[10 - _i].G;
                        _iB1 = _colDefCol[10 - _i].B;

                        _iR2 = _colDefCol[9 - _i].R;
                        _iG2 = _colDefCol[9 - _i].G;
                        _iB2 = _colDefCol[9 - _i].B;
                    }

					for(int _j = 0; _j < _iRangeXWidth; _j++)
					{
						int _iYHeight = 0;
						int _iX = _i * _iRangeXWidth + _j;
						
						// Rounds the left end. For an offset x below the radius r, the band edge
						// moves in by r*(1 - cos(asin((r - x)/r))), which is r at x = 0 and 0 at x
						// = r. Only the upper band's top edge and the lower band's bottom edge are
						// trimmed, so the two bands together look like one rounded bar split by
						// the label gap.
						if(_iX < _iRounded)
						{
							double _dbRadius1 = Math.Asin((double)(_iRounded - _iX) / (double)_iRounded);
							double _dbYHeight1 = Math.Cos(_dbRadius1);
							_iYHeight = (int)((1 - _dbYHeight1) * _iRounded);
						}
						
						// Mirrors the left rounding over the last r columns, measured from the
						// scale's right end at 10 columns.
						if(_iX > 10 * _iRangeXWidth - _iRounded)
						{
							double _dbRadius2 = Math.Asin((double)(_iX - 10 * _iRangeXWidth + _iRounded) / (double)_iRounded);
							double _dbYHeight2 = Math.Cos(_dbRadius2);
							_iYHeight = (int)((1 - _dbYHeight2) * _iRounded);
						}
						
						// Linear blend across the segment using integer division. At j = 0 it is
						// exactly the first color, and at j = 332 it is within one step of the
						// second.
						Color _colCurrent = Color.FromArgb(_iR1 + _j * (_iR2 - _iR1) / _iRangeXWidth, _iG1 + _j * (_iG2 - _iG1) / _iRangeXWidth, _iB1 + _j * (_iB2 - _iB1) / _iRangeXWidth);
						
						using(Pen _pen = new Pen(_colCurrent, 1))
						{
							// The margin column is added here, so offset x lands at pixel x + 333.
							_grsRange.DrawLine(_pen, _iX + _iRangeXWidth, _iRangeLUY + _iYHeight, _iX + _iRangeXWidth, _iRangeLLY);
							_grsRange.DrawLine(_pen, _iX + _iRangeXWidth, _iRangeRUY, _iX + _iRangeXWidth, _iRangeRLY - _iYHeight);
						}
						
						// Captures the color under each marker. Exact equality works because the
						// marker offsets were computed with the same (int) truncation onto the
						// same grid.
						if((_iX == _iUpperX))
						{
							_colUpperColor = _colCurrent;
						}
						
						if((_iX == _iFooterX1))
						{
							_colFooterColor1 = _colCurrent;
						}
						
						if((_iX == _iFooterX2))
						{
							_colFooterColor2 = _colCurrent;
						}
					}
				}
				
				#region Lower Bar Range
				// The box covers the lower two thirds of the upper band, y 191 to 293 with 700
				// pixels. The gradient brush at 90 degrees runs top to bottom from lighter to
				// darker green.
				if((_iXLB1 >= 0) && (_iXHB1 > _iXLB1))
				{
					Color _colLB1 = Color.FromArgb(64, 244, 19);
					Color _colLB2 = Color.FromArgb(41, 177, 7);
					
					Rectangle _recLB1 = new Rectangle(_iXLB1, _iRangeLUY + (_iRangeLLY - _iRangeLUY) / 3, _iXHB1 - _iXLB1, 2 * (_iRangeLLY - _iRangeLUY) / 3);
					
					using(LinearGradientBrush _linLB1 = new LinearGradientBrush(_recLB1, _colLB1, _colLB2, 90))
					{
                        _grsRange.FillRectangle(_linLB1, _recLB1);
					}
					
					using(Pen _penLB1 = new Pen(Brushes.Black, 5))
					{
                        _grsRange.DrawRectangle(_penLB1, _recLB1);
					}
					
					if(m_strTextRange1.Length > 0)
					{
					    float _fTRLB1 = _grsRange.MeasureString(m_strTextRange1, _fonValue).Width;
					    int _iTRLBW1 = (int)(_fTRLB1 + 10);
					    // The caption box is the text width plus 10, centered on the range
					    // midpoint. Far alignment pushes the text against the box's right edge,
					    // and the line is centered vertically.
					    int _iTRLBX1 = (_iXHB1 + _iXLB1) / 2;
					    
					    StringFormat _strTRFormat1 = new StringFormat();
					    _strTRFormat1.Alignment = StringAlignment.Far;
					    _strTRFormat1.LineAlignment = StringAlignment.Center;
					    
					    Rectangle _recTX1 = new Rectangle(_iTRLBX1 - _iTRLBW1 / 2, _iRangeLUY + (_iRangeLLY - _iRangeLUY) / 3, _iTRLBW1, 2 * (_iRangeLLY - _iRangeLUY) / 3);
					    
					    _grsRange.DrawString(m_strTextRange1, _fonValue, Brushes.Black, _recTX1, _strTRFormat1);
					    _strTRFormat1.Dispose();
					}
				}
				#endregion
				#endregion
				
				#region Upper Bar
				#region Upper Bar Range
				// Same box on the lower band, but covering its upper two thirds, y 406 to 508 with
				// 700 pixels.
				if((_iXLB2 >= 0) && (_iXHB2 > _iXLB2))
				{
					Color _colLB1 = Color.FromArgb(64, 244, 19);
					Color _colLB2 = Color.FromArgb(41, 177, 7);
					
					Rectangle _recLB1 = new Rectangle(_iXLB2, _iRangeRUY, _iXHB2 - _iXLB2, 2 * (_iRangeRLY - _iRangeRUY) / 3);
					
					using(LinearGradientBrush _linLB1 = new LinearGradientBrush(_recLB1, _colLB1, _colLB2, 90))
					{
                        _grsRange.FillRectangle(_linLB1, _recLB1);
					}
					
					using(Pen _penLB1 = new Pen(Brushes.Black, 5))
					{
                        _grsRange.DrawRectangle(_penLB1, _recLB1);
					}
					
					if(m_strTextRange2.Length > 0)
					{
					    float _fTRLB2 = _grsRange.MeasureString(m_strTextRange2, _fonValue).Width;
					    int _iTRLBW2 = (int)(_fTRLB2 + 10);
					    int _iTRLBX2 = (_iXHB2 + _iXLB2) / 2;
					    
					    StringFormat _strTRFormat2 = new StringFormat();
					    _strTRFormat2.Alignment = StringAlignment.Far;
					    _strTRFormat2.LineAlignment = StringAlignment.Center;
					    
					    Rectangle _recTX2 = new Rectangle(_iTRLBX2 - _iTRLBW2 / 2, _iRangeRUY, _iTRLBW2, 2 * (_iRangeRLY - _iRangeRUY) / 3);
					    	
					    _grsRange.DrawString(m_strTextRange2, _fonValue, Brushes.Black, _recTX2, _strTRFormat2);
					    _strTRFormat2.Dispose();
					}
				}
				#endregion
				
				#region Upper Value
				if((m_fValue >= 0) && (m_fValue <= 1))
				{
					// Downward triangle with half-width r = 70: its base is at y 70 above the band
					// and its tip at y 210 inside it, at absolute x 333 + 3330 * value.
					int _iR = (int)(0.1 * m_iHeight);
					int _iX = (int)(_iRangeXWidth + 10 * m_fValue * _iRangeXWidth);
					int _iYHB = _iRangeLUY + _iR;
					
					Point[] _pntFV = new Point[3];
					
					
					_pntFV[0] = new Point(_iX, _iYHB);
					_pntFV[1] = new Point(_iX + _iR, _iRangeLUY - _iR);
					_pntFV[2] = new Point(_iX - _iR, _iRangeLUY - _iR);
					
					using(SolidBrush _colB = new SolidBrush(_colUpperColor))
					{
						_grsRange.FillPolygon(_colB, _pntFV);
					}
					
					using(Pen _pen = new Pen(Brushes.Black, 5))
					{
						_grsRange.DrawPolygon(_pen, _pntFV);
					}
					
					float _fTRV = _grsRange.MeasureString(m_strText, _fonValue).Width;
					int _iTRVW = (int)(_fTRV + 10);
					
					StringFormat _strTRFormat = new StringFormat();
					_strTRFormat.Alignment = StringAlignment.Center;
					_strTRFormat.LineAlignment = StringAlignment.Near;
					
					Rectangle _recVR;
					
					// The caption sits top-aligned in the strip above the band. Values below 0.5
					// put it right of the marker and others put it left, offset by 0.02 of the
					// scale (about 66 pixels) so it clears the triangle. For 0.3 the box starts at
					// 333 + 3330 * 0.32 = 1398.
					if(m_fValue < 0.5)
					{
					    int _iTRVX = (int)(_iRangeXWidth + 10 * (m_fValue + 0.02) * _iRangeXWidth);
					    _recVR = new Rectangle(_iTRVX, 0, _iTRVW, _iRangeLUY);
					}
					else
					{
					    int _iTRVX = (int)(_iRangeXWidth + 10 * (m_fValue - 0.02) * _iRangeXWidth);
					    _recVR = new Rectangle(_iTRVX - _iTRVW, 0, _iTRVW, _iRangeLUY);
					}
					
					_grsRange.DrawString(m_strText, _fonValue, Brushes.Black, _recVR, _strTRFormat);
					_strTRFormat.Dispose();
				}
				#endregion
				#endregion
				
				#region Footer Bar
				#region Footer Value
				if((m_fFooterValue1 >= 0) && (m_fFooterValue1 <= 1))
				{
					// Upward triangle mirrored on the lower band, with its tip at y 490 and its
					// base at 630 below the band.
					int _iR = (int)(0.1 * m_iHeight);
					int _iX = (int)(_iRangeXWidth + 10 * m_fFooterValue1 * _iRangeXWidth);
					int _iYS = _iRangeRLY - _iR;
					
					Point[] _pntFV = new Point[3];
					
					_pntFV[0] = new Point(_iX, _iYS);
					_pntFV[1] = new Point(_iX + _iR, _iRangeRLY + _iR);
					_pntFV[2] = new Point(_iX - _iR, _iRangeRLY + _iR);
					
					using(SolidBrush _colB = new SolidBrush(_colFooterColor1))
					{
						_grsRange.FillPolygon(_colB, _pntFV);
					}
					
					using(Pen _pen = new Pen(Brushes.Black, 5))
					{
						_grsRange.DrawPolygon(_pen, _pntFV);
					}
					
					float _fTRFV1 = _grsRange.MeasureString(m_strFooterText1, _fonValue).Width;
					int _iTRFVW1 = (int)(_fTRFV1 + 10);
					
					int _iTRFVX1;
					
					StringFormat _strTRFormat1 = new StringFormat();
					_strTRFormat1.Alignment = StringAlignment.Center;
					_strTRFormat1.LineAlignment = StringAlignment.Far;
					
					Rectangle _recFVR1;
					
					// Of the two footer captions, the larger value's goes right of its marker and
					// the other's goes left, keeping them apart. An unset second value is
					// float.MinValue, so the first caption then goes right. A right-side caption
					// that would run past the bitmap width is moved to the left side instead.
					if(m_fFooterValue1 > m_fFooterValue2)
					{
						_iTRFVX1 = (int)(_iRangeXWidth + 10 * (m_fFooterValue1 + 0.02) * _iRangeXWidth);
						
						if(_iTRFVX1 + _iTRFVW1 > m_iWidth)
						{
						    _iTRFVX1 = (int)(_iRangeXWidth + 10 * (m_fFooterValue1 - 0.02) * _iRangeXWidth);
						    _recFVR1 = new Rectangle(_iTRFVX1 - _iTRFVW1, _iRangeRLY, _iTRFVW1, m_iHeight - _iRangeRLY);
						}
						else
						{
						    _recFVR1 = new Rectangle(_iTRFVX1, _iRangeRLY, _iTRFVW1, m_iHeight - _iRangeRLY);
						}
						
					}
					else
					{
						_iTRFVX1 = (int)(_iRangeXWidth + 10 * (m_fFooterValue1 - 0.02) * _iRangeXWidth);
						_recFVR1 = new Rectangle(_iTRFVX1 - _iTRFVW1, _iRangeRLY, _iTRFVW1, m_iHeight - _iRangeRLY);
					}
					
					_grsRange.DrawString(m_strFooterText1, _fonValue, Brushes.Black, _recFVR1, _strTRFormat1);
					_strTRFormat1.Dispose();
				}
				#endregion
				
				#region Footer Value
				if((m_fFooterValue2 >= 0) && (m_fFooterValue2 <= 1))
				{
					int _iR = (int)(0.1 * m_iHeight);
					int _iX = (int)(_iRangeXWidth + 10 * m_fFooterValue2 * _iRangeXWidth);
					int _iYS = _iRangeRLY - _iR;
					
					Point[] _pntFV = new Point[3];
					
					_pntFV[0] = new Point(_iX, _iYS);
					_pntFV[1] = new Point(_iX + _iR, _iRangeRLY + _iR);
					_pntFV[2] = new Point(_iX - _iR, _iRangeRLY + _iR);
					
					using(SolidBrush _colB = new SolidBrush(_colFooterColor2))
					{
						_grsRange.FillPolygon(_colB, _pntFV);
					}
					
					using(Pen _pen = new Pen(Brushes.Black, 5))
					{
						_grsRange.DrawPolygon(_pen, _pntFV);
					}
					
					float _fTRFV2 = _grsRange.MeasureString(m_strFooterText2, _fonValue).Width;
					int _iTRFVW2 = (int)(_fTRFV2 + 10);
					
					StringFormat _strTRFormat2 = new StringFormat();
					_strTRFormat2.Alignment = StringAlignment.Center;
					_strTRFormat2.LineAlignment = StringAlignment.Far;
					
					Rectangle _recFVR2;
					
					// Applies the rule above from the other side; on equal values this caption
					// also goes left.
					if(m_fFooterValue2 > m_fFooterValue1)
					{
						int _iTRFVX2 = (int)(_iRangeXWidth + 10 * (m_fFooterValue2 + 0.02) * _iRangeXWidth);
						_recFVR2 = new Rectangle(_iTRFVX2, _iRangeRLY, _iTRFVW2, m_iHeight - _iRangeRLY);
					}
					else
					{
						int _iTRFVX2 = (int)(_iRangeXWidth + 10 * (m_fFooterValue2 - 0.02) * _iRangeXWidth);
						_recFVR2 = new Rectangle(_iTRFVX2 - _iTRFVW2, _iRangeRLY, _iTRFVW2, m_iHeight - _iRangeRLY);
					}
					
					_grsRange.DrawString(m_strFooterText2, _fonValue, Brushes.Black, _recFVR2, _strTRFormat2);
					_strTRFormat2.Dispose();
				}
				#endregion
				#endregion
				
				#region Labels
				// Labels are spaced 3330 / (count - 1) pixels apart from the scale's left end, so
				// 11 labels land 333 px apart, with the last at the right end. With one label,
				// Math.Max keeps the divisor at 1 and the label sits at the left end. Each text is
				// roughly centered on its point and vertically centered in the gap between the
				// bands.
				if(m_strLabels != null)
				{
					int _iLabelCount = m_strLabels.Length;
					for(int _i = 0; _i < _iLabelCount; _i++)
					{
						float _fLT = _grsRange.MeasureString(m_strLabels[_i], _fonValue).Width;
						Rectangle _recLT = new Rectangle(_iRangeXWidth + _i * 10 * _iRangeXWidth / Math.Max(_iLabelCount - 1, 1) - (int)(_fLT - 10) / 2, _iRangeLLY, (int)(_fLT + 10), _iRangeRUY - _iRangeLLY);
						StringFormat _strLabel = new StringFormat();
						_strLabel.Alignment = StringAlignment.Center;
						_strLabel.LineAlignment = StringAlignment.Center;

						_grsRange.DrawString(m_strLabels[_i], _fonValue, Brushes.Black, _recLT, _strLabel);
						_strLabel.Dispose();
					}
				}
				#endregion
				
				// Disposed only after all drawing; the bitmap itself is returned undisposed.
				_fonValue.Dispose();
				_grsRange.Dispose();
				
				return _bmpBarRange;
			}
		}
	}
}
