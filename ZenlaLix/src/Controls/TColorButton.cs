/*
 * Owner-drawn button that shows a colour swatch with a drop-down arrow. When clicked, it opens a
 * TColorDialog just below itself so the user can pick a new colour. The current colour is held in
 * m_colorButton, drawn by OnPaint and announced through ColorChanged. With LivePreview on, the
 * dialog's hover previews are copied into the swatch field and raised as ColorChanged. A cancelled
 * dialog then restores the colour held before the click.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace ZenlaLix.Controls
{
	public class TColorButton : System.Windows.Forms.Button
	{
		/// <summary>
		/// Occurs when the color is changed.
		/// </summary>
		public event EventHandler ColorChanged;

		/// <summary>
		/// Colour shown in the swatch; the live-preview handler writes this field directly instead
		/// of going through the ColorButton property.
		/// </summary>
		private Color m_colorButton;
		/// <summary>
		/// When true, hovering over palette cells raises ColorChanged before any choice is
		/// confirmed.
		/// </summary>
		private bool m_bLivePreview;

		public TColorButton()
		{
			// ResizeRedraw repaints the whole control on every resize, since the swatch, separator
			// and arrow positions are all computed from Width and Height.
			SetStyle( ControlStyles.ResizeRedraw, true );
			SetStyle( ControlStyles.UserPaint 
				| ControlStyles.AllPaintingInWmPaint 
				| ControlStyles.OptimizedDoubleBuffer, true);

			this.BackColor = UIDefaults.BackColor;
			m_colorButton = Color.Black;
			m_bLivePreview = false;
		}
		public Color ColorButton
		{
			get { return m_colorButton; }
			// The setter repaints so the swatch follows the new colour; it does not raise
			// ColorChanged, which OnClick raises itself after using it.
			set
			{
				m_colorButton = value;
				Invalidate();
			}
		}
		public bool LivePreview
		{
			get { return m_bLivePreview; }
			set { m_bLivePreview = value; }

		}
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);

			// Bottom-left corner of the button converted to screen coordinates, so the dialog
			// opens directly under the button.
			Point pt = new Point( 0, this.Height );
			pt = PointToScreen( pt );
			// Kept so that a cancelled live preview can be rolled back to the colour shown before
			// the click.
			Color colorCurrent = m_colorButton;

			TColorDialog dlg = new TColorDialog( pt.X, pt.Y );

			if( m_bLivePreview )
			{
				// Each hover onto a differently coloured cell updates the stored colour and
				// notifies listeners, so they can show the effect before OK is given.
				dlg.PreviewColorChanged += delegate(object sender, EventArgs evPreview)
				{
					m_colorButton = dlg.PreviewColor;
					if( ColorChanged != null )
						ColorChanged( this, EventArgs.Empty );
				};
			}
			// ShowDialog blocks until a palette cell is released (OK) or Escape triggers the
			// dialog's hidden cancel button (Cancel).
			if( dlg.ShowDialog() == DialogResult.OK )
			{
				ColorButton = dlg.Color;
				if( ColorChanged != null )
					ColorChanged( this, EventArgs.Empty );
			}
			else
			{
				// Without live preview nothing was changed, so a cancel needs no event; with it,
				// listeners have seen preview colours and must be told about the restore.
				if( m_bLivePreview )
				{
					m_colorButton = colorCurrent;
					if( ColorChanged != null )
						ColorChanged( this, EventArgs.Empty );
				}
			}
			// ShowDialog does not dispose the form, so disposing it here also runs its Disposed
			// handler that unhooks it from ColorScheme.
			dlg.Dispose();
		}
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle r = this.ClientRectangle;
			int iW = this.Width;
			int iH = this.Height;

			g.InterpolationMode = InterpolationMode.HighQualityBilinear;
			g.CompositingQuality = CompositingQuality.HighQuality;
			g.SmoothingMode = SmoothingMode.HighQuality;
			g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

			ColorScheme colorScheme = ColorScheme.Instance;
			Color buttonNormalBegin = colorScheme.ButtonNormalBegin;
			Color buttonNormalMiddleBegin = colorScheme.ButtonNormalMiddleBegin;
			Color buttonNormalMiddleEnd = colorScheme.ButtonNormalMiddleEnd;
			Color buttonNormalEnd = colorScheme.ButtonNormalEnd;
			// The fill area starts one pixel down and stops short of the right and bottom edges,
			// where the border lines are drawn afterwards.
			Rectangle rectNormal = new Rectangle( 0, 1, iW - 2, iH - 3 );
 
 
			// Gradient Button Color.
			ColorBlend cblNormal = new ColorBlend();
			// Two stops share the PaintRatio position, so the blend jumps from the middle-begin to
			// the middle-end colour there. For example, PaintRatio 0.5 shades the top half from
			// Begin to MiddleBegin and the bottom half from MiddleEnd to End.
			cblNormal.Colors    = new Color[] { buttonNormalBegin, buttonNormalMiddleBegin, buttonNormalMiddleEnd, buttonNormalEnd };
			cblNormal.Positions = new float[] { 0.0f, colorScheme.PaintRatio, colorScheme.PaintRatio, 1.0f };
 
			// Angle 90 makes the gradient run top to bottom; the two end colours passed here are
			// overridden by the InterpolationColors blend.
			using( LinearGradientBrush brushNormal = new LinearGradientBrush( rectNormal,
				buttonNormalBegin,
				buttonNormalEnd,
				90 ) )
			{
				brushNormal.InterpolationColors = cblNormal;
				g.FillRectangle( brushNormal, rectNormal );
			}

			// Outer border.
			using( Pen borderOuterPen = new Pen( Color.FromArgb( 85,125,162 ) ) )
			{
				//Top-left
				g.DrawLine( borderOuterPen, 0,2,2,0 ); 
				// Top-right
				g.DrawLine( borderOuterPen, iW - 1,2, iW-3, 0 ); 
				// Bottom-left
				g.DrawLine( borderOuterPen, 0, iH - 3, 2, iH - 1 ); 
				// Bottom-right
				g.DrawLine( borderOuterPen, iW - 1, iH - 3, iW - 3, iH - 1 );
			}

			// Glass Effec
			using( Pen borderGlassPen = new Pen( Color.FromArgb( 192,85,125,162 ) ) )
			{
				//Top-left
				g.DrawLine( borderGlassPen, 0,1,1,0 ); 
				// Bottom-left
				g.DrawLine( borderGlassPen, 0, iH - 2, 1, iH - 1 ); 
				// Top-right
				g.DrawLine( borderGlassPen, iW - 1,1, iW-2, 0 ); 
				// Bottom-right
				g.DrawLine( borderGlassPen, iW - 1, iH - 2, iW - 2, iH - 1 );
			}

			// Inner Border.
			using( Pen borderInnerPen = new Pen( colorScheme.BorderColor ) )
			{
				// Top
				g.DrawLine( borderInnerPen, 2, 0, iW - 3, 0 );
				// Bottom
				g.DrawLine( borderInnerPen, 2, iH - 1, iW - 3, iH - 1 );
				// Left
				g.DrawLine( borderInnerPen, 0, 2, 0, iH - 3 );
				// Right
				g.DrawLine( borderInnerPen, iW - 1, 2, iW - 1, iH - 2 );
			}
 
			// iLeft is the swatch inset on the left, top and bottom, and iWide reserves the
			// right-hand strip for the arrow. For a 75x23 client area the swatch is placed at
			// (4,4), 55 wide (75-4-15-1) and 14 high (23-8-1).
			int iLeft   = 4;
			int iWide   = 15;

			// Paint the color rectangle.
			Rectangle rectColor = new Rectangle(
				r.Left + iLeft,
				r.Top + iLeft,
				(r.Width - iLeft - iWide) - 1,
				(r.Height - (iLeft*2)) - 1 );
			using( SolidBrush brush = new SolidBrush( m_colorButton ) )
			{
				g.FillRectangle( brush, rectColor );
			}

			using( Pen pen = new Pen( Color.Black ) )
			{
				// The same black pen outlines the swatch and then draws the arrow below.
				g.DrawRectangle( pen, rectColor );

				// Paint drop - down button part.
				Point ptTopLeft = new Point( r.Width - 9, r.Height / 2 - 1 );
				// The arrow is three stacked lines, 5 and 3 pixels wide and then a 2-pixel
				// vertical stub, all centred on x = Width-7 just under mid-height, forming a small
				// downward triangle.
				Point ptTopRight = new Point( r.Width - 5, r.Height / 2 - 1 );
				g.DrawLine( pen, ptTopLeft, ptTopRight );

				ptTopLeft = new Point( r.Width - 8, r.Height / 2 );
				ptTopRight = new Point( r.Width - 6, r.Height / 2 );
				g.DrawLine( pen, ptTopLeft, ptTopRight );

				ptTopLeft = new Point( r.Width - 7, r.Height / 2 );
				ptTopRight = new Point( r.Width - 7, r.Height / 2 + 1 );
				g.DrawLine( pen, ptTopLeft, ptTopRight );
			}

			using( Pen pen = new Pen( SystemColors.ControlDark ) )
			{
				// A dark line at Width-12 followed by a light one at Width-11 forms an etched
				// separator between swatch and arrow, running from 4 pixels below the top to 5
				// above the bottom.
				Point ptStart = new Point( r.Width - 12, 4 );
				Point ptEnd = new Point( r.Width - 12, r.Height - 5 );
				g.DrawLine( pen, ptStart, ptEnd );
			}

			using( Pen pen = new Pen( SystemColors.ControlLightLight ) )
			{
				Point ptStart = new Point( r.Width - 11, 4 );
				Point ptEnd = new Point( r.Width - 11, r.Height - 5 );
				g.DrawLine( pen, ptStart, ptEnd );
			}
		}
	}
}
