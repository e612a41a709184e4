/*
 * Draws a push button by hand in one of five colour schemes, and wraps a vendor suite button in a
 * second class. TButtonEx takes its caption and optional tooltip from a resource manager. On each
 * paint it chooses a flat or gradient fill from Enabled and the inherited state, then draws a
 * border over it. CreateRegion clips the control to an outline with notched corners and builds the
 * small corner rectangles that the fill and border methods shade, so it must run before the first
 * paint. The gradient colours sit in fields that OnPaint sets and PaintNormal reads.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using Infragistics.Win;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.Misc;
namespace ZenlaLix.Controls
{
    /// <summary>Кнопка TButtonEx</summary>
    public class TButtonEx : TButtonExBase
    {
        /// <summary>Стиль</summary>
        public enum Schemes { Blue, OliveGreen, Silver, Green, Red };

        private System.Drawing.Rectangle[] sideRects;
        /// <summary>
        /// Eight 2×2 squares, two per corner, that PaintDisabled and PaintBorder fill in
        /// translucent colours to soften the corners. The field is assigned only in CreateRegion,
        /// so painting relies on that having run first.
        /// </summary>
        private Rectangle[] cornerRects;
        private Schemes scheme;

        /// <summary>
        /// Gradient ends written by OnPaint on every paint before PaintNormal reads them. They
        /// restart from the scheme's colours each time, so the pushed swap and the hover shift
        /// never build up across paints.
        /// </summary>
        private Color m_colorTop = Color.Black;
        private Color m_colorBottom = Color.Black;

        /// <summary>
        /// Made only when the resources hold a help text for this button, otherwise it stays null;
        /// Dispose releases it.
        /// </summary>
        private ToolTip m_toolTip;

        /// <summary>Конструктор</summary>
        /// <param name="rm">Ресурсы</param>
        /// <param name="name">Имя ресурсного ключа</param>
        /// <param name="buttonScheme">Стиль</param>
        public TButtonEx(ResourceManager rm, string name, Schemes buttonScheme)
        {
            // The caption key is "Button." + name + ".Text"; with no resource manager the caption
            // is left as the base sets it.
            if (rm != null) Text = rm.GetString("Button." + name + ".Text");
            // Size scales from a base of 130 by 23 and is truncated, so a ScaleFactor of 1.25
            // gives 162 by 28.
            Width = (int)(130 * UIDefaults.ScaleFactor);
            Height = (int)(23 * UIDefaults.ScaleFactor);
            Font = UIDefaults.DialogFont;
            m_toolTip = null;
            if (rm != null)
            {
                // A missing help key gives null, so no tooltip is made.
                String helpText = rm.GetString("Button." + name + ".Help");
                if (helpText != null)
                {
                    m_toolTip = new ToolTip();
                    m_toolTip.SetToolTip(this, helpText);
                }
            }
            scheme = buttonScheme;
        }
        /// <summary>Обработчик события Dispose</summary>
        protected override void Dispose(bool disposing)
        {
            if (m_toolTip != null)
            {
                m_toolTip.Dispose();
                m_toolTip = null;
            }
            base.Dispose(disposing);
        }
        /// <summary>Стиль</summary>
        public Schemes Scheme
        {
            get { return scheme; }
            // Invalidates so the new scheme shows on the next paint.
            set { scheme = value; Invalidate(); }
        }

        /// <summary>
        /// Paints the disabled look as a flat pale fill in the inner area plus edge lines and
        /// corner squares. Only OliveGreen and Silver have their own colours; Green and Red take
        /// the Blue branch. OnPaint draws the border over this afterwards.
        /// </summary>
        private void PaintDisabled(Graphics g, int X, int Y)
        {
            SolidBrush hlBrush;
            SolidBrush brBackColor;
            Pen hlPen, brdPen;

            switch (scheme)
            {
                case Schemes.OliveGreen:
                    hlBrush = new SolidBrush(Color.FromArgb(64, 202, 196, 184));
                    brBackColor = new SolidBrush(Color.FromArgb(246, 242, 233));
                    hlPen = new Pen(Color.FromArgb(243, 238, 219));
                    brdPen = new Pen(Color.FromArgb(236, 225, 201));
                    break;
                case Schemes.Silver:
                    hlBrush = new SolidBrush(Color.FromArgb(64, 196, 195, 191));
                    brBackColor = new SolidBrush(Color.FromArgb(241, 241, 237));
                    hlPen = new Pen(Color.FromArgb(236, 235, 230));
                    brdPen = new Pen(Color.FromArgb(226, 233, 214));
                    break;
                default://Blue
                    hlBrush = new SolidBrush(Color.FromArgb(64, 201, 199, 186));
                    brBackColor = new SolidBrush(Color.FromArgb(245, 244, 234));
                    hlPen = new Pen(Color.FromArgb(236, 235, 230));
                    brdPen = new Pen(Color.FromArgb(226, 233, 214));
                    break;
            }
            // The fill is inset 2 px on every side, leaving the outer ring for the border.
            g.FillRectangle(brBackColor, 2, 2, X - 4, Y - 4);
            g.DrawLine(hlPen, 3, 1, X - 4, 1);
            g.DrawLine(hlPen, 3, Y - 2, X - 4, Y - 2);
            g.DrawLine(hlPen, 1, 3, 1, Y - 4);
            g.DrawLine(hlPen, X - 2, 3, X - 2, Y - 4);
            g.DrawLine(brdPen, 1, 2, 2, 1);
            g.DrawLine(brdPen, 1, Y - 3, 2, Y - 2);
            g.DrawLine(brdPen, X - 2, 2, X - 3, 1);
            g.DrawLine(brdPen, X - 2, Y - 3, X - 3, Y - 2);
            g.FillRectangles(hlBrush, cornerRects);
            hlPen.Dispose();
            brdPen.Dispose();
            hlBrush.Dispose();
            brBackColor.Dispose();
        }
        /// <summary>
        /// Fills the area inset 2 px with a gradient from m_colorTop to m_colorBottom; an angle of
        /// 90 runs it top to bottom. The fill is one pixel wider than the gradient rectangle, and
        /// because the gradient changes only vertically, that column gets the same colours.
        /// </summary>
        private void PaintNormal(Graphics g, int X, int Y)
        {
            System.Drawing.Rectangle r = new System.Drawing.Rectangle(2, 2, X - 4, Y - 4);
            using (System.Drawing.Brush normalBrush = new System.Drawing.Drawing2D.LinearGradientBrush(r, m_colorTop, m_colorBottom, 90))
                g.FillRectangle(normalBrush, 2, 2, X - 3, Y - 4);
        }

        /// <summary>
        /// Draws the frame one pixel inside the control. Solid gl_brd edges run from 3 to X-4 along
        /// each side, each corner gets a wh_brd diagonal and a shorter translucent br_brd diagonal,
        /// and the cornerRects squares are filled last. Silver has no branch of its own and uses the
        /// Blue colours.
        /// </summary>
        private void PaintBorder(Graphics g, int X, int Y)
        {
            Pen gl_brd, wh_brd, br_brd;
            Brush edgeBrush;

            switch (scheme)
            {
                case Schemes.OliveGreen:
                    gl_brd = new Pen(Color.FromArgb(55, 98, 6));
                    wh_brd = new Pen(Color.FromArgb(109, 138, 77));
                    br_brd = new Pen(Color.FromArgb(192, 109, 138, 77));
                    edgeBrush = new SolidBrush(Color.FromArgb(92, 109, 138, 77));
                    break;
                case Schemes.Green:
                    gl_brd = new Pen(Color.FromArgb(11, 104, 18));
                    wh_brd = new Pen(Color.FromArgb(16, 163, 27));
                    br_brd = new Pen(Color.FromArgb(192, 16, 163, 27));
                    edgeBrush = new SolidBrush(Color.FromArgb(92, 16, 163, 27));
                    break;
                case Schemes.Red:
                    gl_brd = new Pen(Color.FromArgb(184, 39, 3));
                    wh_brd = new Pen(Color.FromArgb(252, 101, 63));
                    br_brd = new Pen(Color.FromArgb(192, 252, 101, 63));
                    edgeBrush = new SolidBrush(Color.FromArgb(92, 252, 101, 63));
                    break;
                default://Blue:
                    gl_brd = new Pen(Color.FromArgb(0, 60, 116));
                    wh_brd = new Pen(Color.FromArgb(85, 125, 162));
                    br_brd = new Pen(Color.FromArgb(192, 85, 125, 162));
                    edgeBrush = new SolidBrush(Color.FromArgb(92, 85, 125, 162));
                    break;
            }
            g.DrawLine(wh_brd, 1, 3, 3, 1);
            g.DrawLine(wh_brd, X - 2, 3, X - 4, 1);
            g.DrawLine(wh_brd, 1, Y - 4, 3, Y - 2);
            g.DrawLine(wh_brd, X - 2, Y - 4, X - 4, Y - 2);
            g.DrawLine(br_brd, 1, 2, 2, 1);
            g.DrawLine(br_brd, 1, Y - 3, 2, Y - 2);
            g.DrawLine(br_brd, X - 2, 2, X - 3, 1);
            g.DrawLine(br_brd, X - 2, Y - 3, X - 3, Y - 2);
            g.DrawLine(gl_brd, 3, 1, X - 4, 1);
            g.DrawLine(gl_brd, 3, Y - 2, X - 4, Y - 2);
            g.DrawLine(gl_brd, 1, 3, 1, Y - 4);
            g.DrawLine(gl_brd, X - 2, 3, X - 2, Y - 4);
            g.FillRectangles(edgeBrush, cornerRects);
            edgeBrush.Dispose();
            gl_brd.Dispose();
            wh_brd.Dispose();
            br_brd.Dispose();
        }

        /// <summary>Обработчик события Paint</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int X = Width;
            int Y = Height;
            // Gamma correction changes how the translucent colours used below (alpha 64, 92 and
            // 192) blend with what lies behind them.
            e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.GammaCorrected;

            // Disabled buttons ignore the inherited state and focus and get only the flat fill
            // plus the border.
            if (Enabled == false)
            {
                PaintDisabled(e.Graphics, X, Y);
                PaintBorder(e.Graphics, X, Y);
            }
            else
            {
                {
                    System.Drawing.Drawing2D.LinearGradientBrush brb;
                    System.Drawing.Rectangle r = new System.Drawing.Rectangle(0, 0, X, Y);
                    // A near-vertical translucent wash over the whole control, including the outer
                    // ring the inner fill leaves bare, so the parent's colour shows softly around
                    // the frame.
                    brb = new System.Drawing.Drawing2D.LinearGradientBrush(r, Color.FromArgb(64, 171, 168, 137), Color.FromArgb(92, 255, 255, 255), 85f);
                    e.Graphics.FillRectangle(brb, new System.Drawing.Rectangle(0, 0, X, Y));
                    brb.Dispose();
                }
                switch (scheme)
                {
                    case Schemes.OliveGreen:
                        m_colorTop = Color.FromArgb(255, 255, 246);
                        m_colorBottom = Color.FromArgb(246, 243, 224);
                        break;
                    case Schemes.Green:
                        m_colorTop = Color.FromArgb(223, 253, 213);
                        m_colorBottom = Color.FromArgb(56, 193, 11);
                        break;
                    case Schemes.Red:
                        m_colorTop = Color.FromArgb(254, 211, 201);
                        m_colorBottom = Color.FromArgb(251, 84, 43);
                        break;
                    default://Blue
                        m_colorTop = Color.FromArgb(255, 255, 255);
                        m_colorBottom = Color.FromArgb(240, 240, 234);
                        break;
                }
                // Pushed swaps the two ends so the gradient runs the other way. MouseOver passes
                // both ends through HSBColor with -32. Any other state keeps the scheme's colours.
                switch (state)
                {
                    case States.Pushed:
                        Color swap = m_colorTop;
                        m_colorTop = m_colorBottom;
                        m_colorBottom = swap;
                        break;
                    case States.MouseOver:
                        m_colorTop = HSBColor.ShiftSaturation(m_colorTop, -32);
                        m_colorBottom = HSBColor.ShiftSaturation(m_colorBottom, -32);
                        break;
                }

                PaintNormal(e.Graphics, X, Y);
                PaintBorder(e.Graphics, X, Y);
                if (Focused)
                {
                    // The focus rectangle is inset 3 px, just inside the 2 px frame.
                    ControlPaint.DrawFocusRectangle(e.Graphics, new Rectangle(3, 3, X - 6, Y - 6), Color.Black, BackColor);
                }
            }
            // Runs after all custom drawing, so anything the base paints or any Paint handler
            // draws goes on top.
            base.OnPaint(e);
        }

        /// <summary>Обработчик события ParentChanged</summary>
        protected override void OnParentChanged(System.EventArgs e)
        {
            // With no parent there is no colour to copy; the base handler still raises ParentChanged.
            if (Parent == null) { base.OnParentChanged(e); return; }
            // Takes the parent's RGB with alpha 0, so the button's own background is fully
            // transparent.
            BackColor = Color.FromArgb(0, Parent.BackColor);
            base.OnParentChanged(e);
        }

        /// <summary>Обработчик события CreateRegion</summary>
        protected override void CreateRegion()
        {
            // Derives the corner squares and the window region from Width and Height as they are
            // when this runs.
            int X = this.Width, Y = this.Height;
            sideRects = new Rectangle[2];
            sideRects[0] = new Rectangle(2, 4, 2, Y - 8);
            sideRects[1] = new Rectangle(X - 4, 4, 2, Y - 8);

            cornerRects = new Rectangle[8];
            // Each corner gets two 2×2 squares that overlap diagonally; top left uses (2,1) and
            // (1,2), and the other corners mirror these against X and Y.
            cornerRects[0] = new Rectangle(2, 1, 2, 2);
            cornerRects[1] = new Rectangle(1, 2, 2, 2);

            cornerRects[2] = new Rectangle(X - 4, 1, 2, 2);
            cornerRects[3] = new Rectangle(X - 3, 2, 2, 2);

            cornerRects[4] = new Rectangle(2, Y - 3, 2, 2);
            cornerRects[5] = new Rectangle(1, Y - 4, 2, 2);

            cornerRects[6] = new Rectangle(X - 4, Y - 3, 2, 2);
            cornerRects[7] = new Rectangle(X - 3, Y - 4, 2, 2);

            // Twelve points trace the outline with a one-pixel notch at each corner. For 130 by 23
            // they run (1,0), (129,0), (129,1), (130,1), (130,22) and onward, so the four corner
            // pixels fall outside the region.
            Point[] ap = new Point[]{
										new Point(1,0),new Point(X-1,0),
										new Point(X-1,1),new Point(X,1),
										new Point(X,Y-1),new Point(X-1,Y-1),
										new Point(X-1,Y),new Point(1,Y),
										new Point(1,Y-1),new Point(0,Y-1),
										new Point(0,1),new Point(1,1)};
            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            gp.AddLines(ap);
            // Pixels outside the region are neither drawn nor receive mouse input, which gives the
            // rounded outline.
            this.Region = new Region(gp);
            gp.Dispose();
            base.CreateRegion();
        }
    }
    /// <summary>Кнопка Infragistics</summary>
    public class TButtonXInfragistics : Infragistics.Win.Misc.UltraButton
    {
        ResourceManager m_rm;

        /// <summary>Конструктор</summary>
        public TButtonXInfragistics(ResourceManager rm, string name)
        {
            if (rm != null) this.Text = rm.GetString("Button." + name + ".Text");
            this.m_rm = rm;

            // A fixed 130 by 23, unlike TButtonEx, which scales by UIDefaults.ScaleFactor.
            this.Size = new System.Drawing.Size(130, 23);
            this.Location = new System.Drawing.Point(10, 10);
            this.Font = UIDefaults.DialogFont;

            // The two background gradient ends come from the shared ColorScheme instance, and hot
            // tracking lets the control change its look under the mouse.
            ColorScheme Colors = ColorScheme.Instance;
            this.UseHotTracking = DefaultableBoolean.True;
            this.Appearance.BackColor = Colors.ButtonNormalBegin;
            this.Appearance.BackColor2 = Colors.ButtonNormalEnd;
            this.ButtonStyle = UIElementButtonStyle.VisualStudio2005Button;
        }
    }
}
