/*
 * Popup form that lays out a grid of colour cells, twelve per row, from the named colours in
 * m_knownColor plus two fixed custom colours. Each cell is a Panel whose BackColor is its colour.
 * Hovering a cell draws a raised border and, if anyone listens, sets PreviewColor and raises
 * PreviewColorChanged; pressing draws the cell sunken. Releasing the mouse stores the colour in
 * Color and closes the form with OK, while Escape closes it with Cancel through a hidden button.
 * The form places itself at the screen point it is given and follows ColorScheme changes to its
 * background until it is disposed.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZenlaLix.Controls
{
	internal class TColorDialog : Form
	{
		public event EventHandler PreviewColorChanged;
		/// <summary>
		/// Cells per row; BuildPalette uses it to wrap the grid and the constructor uses it to
		/// compute the form height.
		/// </summary>
		const int m_iColumns = 12;
		/// <summary>
		/// Palette order, row by row; index i here also gives the tooltip text for cell i.
		/// </summary>
		private KnownColor[] m_knownColor = new KnownColor[]
		{
			KnownColor.Black, KnownColor.DimGray, KnownColor.Gray, KnownColor.DarkGray, KnownColor.Silver, KnownColor.LightGray, KnownColor.Gainsboro, KnownColor.GhostWhite,
			KnownColor.WhiteSmoke, KnownColor.White, KnownColor.Snow, KnownColor.FloralWhite, KnownColor.Ivory, KnownColor.OldLace, KnownColor.SeaShell, KnownColor.Linen, KnownColor.Beige,
			KnownColor.Cornsilk, KnownColor.AntiqueWhite, KnownColor.PapayaWhip, KnownColor.BlanchedAlmond, KnownColor.Bisque, KnownColor.NavajoWhite, KnownColor.Wheat,KnownColor.LightYellow, KnownColor.LemonChiffon, 
			KnownColor.PaleGoldenrod, KnownColor.LightGoldenrodYellow, KnownColor.Khaki, KnownColor.Gold, KnownColor.Yellow, KnownColor.Orange, KnownColor.SandyBrown, KnownColor.DarkOrange, KnownColor.PeachPuff,
			KnownColor.LightSalmon, KnownColor.DarkSalmon, KnownColor.LightCoral, KnownColor.Salmon, KnownColor.Coral, KnownColor.Tomato, KnownColor.OrangeRed, KnownColor.Red, KnownColor.Crimson, KnownColor.IndianRed, KnownColor.RosyBrown, KnownColor.LavenderBlush,
			KnownColor.MistyRose, KnownColor.Pink, KnownColor.LightPink, KnownColor.PaleVioletRed, KnownColor.Thistle, KnownColor.Plum, KnownColor.Orchid, KnownColor.Violet, KnownColor.Fuchsia, KnownColor.Magenta, KnownColor.DeepPink, KnownColor.HotPink, KnownColor.MediumVioletRed,
			KnownColor.DarkMagenta, KnownColor.Purple, KnownColor.MediumOrchid, KnownColor.DarkOrchid, KnownColor.DarkViolet, KnownColor.BlueViolet, KnownColor.Indigo, KnownColor.MediumPurple, KnownColor.MediumSlateBlue, KnownColor.SlateBlue,
			KnownColor.Lavender, KnownColor.AliceBlue, KnownColor.Azure, KnownColor.LightCyan, KnownColor.PaleTurquoise, KnownColor.PowderBlue, KnownColor.LightBlue,
			KnownColor.SkyBlue, KnownColor.LightSkyBlue, KnownColor.DeepSkyBlue, KnownColor.Cyan, KnownColor.Aqua, KnownColor.SlateGray, KnownColor.LightSlateGray,
			KnownColor.LightSteelBlue, KnownColor.SteelBlue, KnownColor.CornflowerBlue, KnownColor.DodgerBlue, KnownColor.RoyalBlue, KnownColor.Blue, KnownColor.MediumBlue, KnownColor.Navy,
			KnownColor.DarkBlue, KnownColor.DarkSlateBlue, KnownColor.MidnightBlue, KnownColor.MintCream, KnownColor.Honeydew, KnownColor.Aquamarine, KnownColor.Turquoise,
			KnownColor.MediumTurquoise, KnownColor.DarkTurquoise, KnownColor.LightSeaGreen, KnownColor.CadetBlue, KnownColor.DarkCyan, KnownColor.Teal, KnownColor.DarkSlateGray,
			KnownColor.DarkSeaGreen, KnownColor.MediumAquamarine, KnownColor.PaleGreen, KnownColor.LightGreen, KnownColor.MediumSpringGreen, KnownColor.SpringGreen, KnownColor.MediumSeaGreen,
			KnownColor.SeaGreen, KnownColor.ForestGreen, KnownColor.LimeGreen, KnownColor.Lime, KnownColor.LawnGreen, KnownColor.Chartreuse,
			KnownColor.GreenYellow, KnownColor.YellowGreen, KnownColor.Green, KnownColor.DarkGreen, KnownColor.DarkOliveGreen, KnownColor.Olive,
			KnownColor.DarkKhaki, KnownColor.Tan, KnownColor.BurlyWood, KnownColor.Goldenrod, KnownColor.DarkGoldenrod, KnownColor.Peru, KnownColor.Chocolate,
			KnownColor.Sienna, KnownColor.SaddleBrown, KnownColor.Maroon, KnownColor.DarkRed, KnownColor.Brown, KnownColor.Firebrick
		};

		/// <summary>
		/// One panel per entry of m_colors, with the same index.
		/// </summary>
		private Panel[] m_panels;
		private ToolTip m_toolTip;
		/// <summary>
		/// Last colour reported through PreviewColorChanged; it starts as Transparent, which no
		/// cell uses, so the first hover over any cell counts as a change.
		/// </summary>
		private Color m_colorPreview = Color.Transparent;
		private Color[]		m_colors;
		/// <summary>
		/// Set only when a cell is released; if the dialog is cancelled it stays at the default
		/// value, Color.Empty.
		/// </summary>
		private Color m_selectedColor;

		/// <summary>
		/// Default constructor. Specify initial position.
		/// </summary>
		/// <param name="iX"></param>
		/// <param name="iY"></param>
		public TColorDialog( int iX, int iY )
		{
			// Layout is suspended while the palette panels and the hidden button are added, and
			// resumed once size and position have been set.
			this.SuspendLayout();
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = MaximizeBox = ControlBox = false;
			ShowInTaskbar = false;
			// Manual start position, so the Left and Top assigned below are honoured instead of a
			// default placement.
			StartPosition = FormStartPosition.Manual;
			this.BackColor = UIDefaults.BackColor;

			m_toolTip = new ToolTip();
			m_toolTip.InitialDelay = 0;
			// Two extra slots hold the custom colours appended after the named ones.
			m_colors = new Color[m_knownColor.Length+2];
			for( int i = 0; i < m_knownColor.Length; i++ )
				m_colors[i] = Color.FromKnownColor( m_knownColor[i] );

			//Add to the end custom colors.
			m_colors[m_knownColor.Length] = Color.FromArgb( 255,182,1 );
			m_colors[m_knownColor.Length+1] = Color.FromArgb( 255,226,154 );

			// Must be allocated before BuildPalette, which fills it by index.
			m_panels = new Panel[m_colors.Length];
			BuildPalette();

			// Off-screen 5x5 button that exists only to be the form's CancelButton, so pressing
			// Escape clicks it and closes the dialog with Cancel.
			Button buttonCancel = new Button();
			buttonCancel.Left = -10;
			buttonCancel.Top	= -10;
			buttonCancel.Width = 5;
			buttonCancel.Height = 5;
			buttonCancel.Click += new EventHandler( OnButtonCancel );
			this.Controls.Add( buttonCancel );
			CancelButton = buttonCancel;

			this.Width = 230;
			// One 18-pixel row for each started row of twelve, plus 14 pixels. For example, 25
			// colours give (25+11)/12 = 3 rows and a height of 14 + 54 = 68.
			this.Height = 14 + 18 * ((m_colors.Length + m_iColumns - 1) / m_iColumns);

			this.Left = iX; 
			this.Top = iY;
			this.ResumeLayout();

			ColorScheme colorScheme = ColorScheme.Instance;
			// Keeps the background in step with scheme changes while the dialog is open. The
			// handler is removed on Disposed so that the shared ColorScheme instance no longer
			// references the disposed form.
			EventHandler colorsChanged = delegate(object sender, EventArgs e)
			{
				BackColor = UIDefaults.BackColor;
			};
			colorScheme.ColorsChanged += colorsChanged;
			Disposed += delegate { colorScheme.ColorsChanged -= colorsChanged; };
		}
		/// <summary>
		/// Selected color.
		/// </summary>
		public Color Color
		{
			get { return m_selectedColor; }
		}

		public Color PreviewColor
		{
			get { return m_colorPreview; }
		}

		/// <summary>
		/// Build rectangles with pre-defined colors.
		/// </summary>
		private void BuildPalette()
		{
			// Cells are 16x16 with a 2-pixel gap, starting 5 pixels from the top-left corner. The
			// horizontal step uses iHeight and the vertical step uses iWidth, both giving 18 here
			// because the two sizes are equal.
			byte iHeight = 16;
			byte iWidth = 16;
			byte iBorderGap = 2;
			byte iBorderLeft = 5;
			int iLeft = iBorderLeft;
			int iTop = iBorderLeft;

			for( int i = 0; i < m_colors.Length; i++ )
			{
				m_panels[i] = new Panel();
				m_panels[i].Height = iHeight;
				m_panels[i].Width = iWidth;
				m_panels[i].Location = new Point( iLeft, iTop );
				this.Controls.Add( m_panels[i] );

				// While iLeft is below 18*11 = 198 the next cell moves right, so x runs 5, 23,
				// ..., 185, 203. The cell at 203 is the twelfth in the row, after which x resets
				// to 5 and the next row starts 18 pixels lower.
				if( iLeft < (iHeight + iBorderGap) * (m_iColumns -1) )
					iLeft += (iHeight + iBorderGap);
				else
				{
					iLeft = iBorderLeft;
					iTop += iWidth + iBorderGap;
				}

				string strColorName;
				// Indexes past the end of m_knownColor, which are the two custom colours, throw
				// here, and the catch gives them a fixed tooltip text instead of a colour name.
				try
				{
					strColorName = m_knownColor[i].ToString();
				}
				catch
				{
					strColorName = "obbera";
				}
				m_toolTip.SetToolTip( m_panels[i], strColorName );
				m_panels[i].BackColor = m_colors[i];
				m_panels[i].MouseEnter += new EventHandler(OnMouseEnterPanel);
				m_panels[i].MouseLeave += new EventHandler(OnMouseLeavePanel);
				m_panels[i].MouseDown += new MouseEventHandler(OnMouseDownPanel);
				m_panels[i].MouseUp += new MouseEventHandler(OnMouseUpPanel);
				// The Paint handler redraws the flat border, so any repaint drops a hover or
				// pressed look.
				m_panels[i].Paint += new PaintEventHandler(OnPanelPaint);
			}
		}
		private void OnButtonCancel(object sender, EventArgs e)
		{
			// Handler for the hidden button: it sets Cancel explicitly and then closes the form.
			DialogResult = DialogResult.Cancel;
			Close();
		}

#region Panel Event Handler
		/// <summary>
		/// Draws the raised border, then reports the cell's colour as a preview only when there are
		/// subscribers and the colour differs from the last preview, so re-entering the same colour
		/// raises no repeat event.
		/// </summary>
		private void OnMouseEnterPanel(object sender, EventArgs e)
		{
			DrawPanel( sender, 1 );
			if( PreviewColorChanged != null )
			{
				Panel panelMouse = (Panel)sender;
				if( m_colorPreview != panelMouse.BackColor )
				{
					m_colorPreview = panelMouse.BackColor;
					PreviewColorChanged( this, EventArgs.Empty );
				}
			}
		}
		private void OnMouseLeavePanel(object sender, EventArgs e)
		{
			DrawPanel( sender, 0 );
		}
		private void OnMouseDownPanel(object sender, MouseEventArgs e)
		{
			DrawPanel( sender, 2 );
		}
		/// <summary>
		/// Mouse capture delivers the release to the panel that was pressed, so that cell's colour
		/// is taken even if the pointer has since moved off it.
		/// </summary>
		private void OnMouseUpPanel(object sender, MouseEventArgs e)
		{
			Panel panelMouse = (Panel)sender;
			m_selectedColor = panelMouse.BackColor;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// State 0 is flat, 1 is hover (light top and left edges, dark bottom and right, so the
		/// cell looks raised) and 2 is pressed (the reverse, so it looks sunken). It draws at once
		/// through CreateGraphics instead of waiting for a paint, and disposes its pens and
		/// graphics afterwards.
		/// </summary>
		private void DrawPanel( object sender, byte state )
		{
			Panel panelMouse = (Panel)sender;
			Graphics g = panelMouse.CreateGraphics();

			Pen penColor, penPreview;

			if( state == 1 )	// mouse enter
			{
				penColor = new Pen( SystemColors.ControlLightLight );
				penPreview = new Pen( SystemColors.ControlDarkDark );
			}
			else if( state == 2 )	// mouse down
			{
				penColor = new Pen( SystemColors.ControlDarkDark );
				penPreview = new Pen(  SystemColors.ControlLightLight );
			}
			else
			{
				penColor = new Pen( SystemColors.ControlDark );
				penPreview = new Pen(  SystemColors.ControlDark );
			}

			// Right and Bottom are exclusive, hence the -1 to stay on the last visible pixel; for
			// example, a 16x16 panel draws its edges at 0 and 15.
			Rectangle rectClient = panelMouse.ClientRectangle;
			Point ptTopLeft = new Point( rectClient.Left, rectClient.Top );
			Point ptTopRight = new Point( rectClient.Right - 1, rectClient.Top );
			Point ptBottomLeft = new Point( rectClient.Left, rectClient.Bottom -1 );
			Point ptBottomRight = new Point( rectClient.Right - 1, rectClient.Bottom -1 );
			g.DrawLine( penColor, ptTopLeft, ptTopRight );
			g.DrawLine( penColor, ptTopLeft, ptBottomLeft );
			g.DrawLine( penPreview, ptTopRight, ptBottomRight );
			g.DrawLine( penPreview, ptBottomLeft, ptBottomRight );
			penColor.Dispose();
			penPreview.Dispose();
			g.Dispose();
		}

		/// <summary>
		/// Restores the flat border each time the panel paints its own background.
		/// </summary>
		private void OnPanelPaint(object sender, PaintEventArgs e)
		{
			DrawPanel( sender, 0 );
		}
#endregion
	}
}
