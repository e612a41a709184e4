//  other GDI Drawings  are done by using the Graphics object
//  but the ROP2Code does not work in that GDI object at all.
//  so I have to use direct GDI call for drawing XOR rectangle.

namespace ZenlaLix.Graph
{
  using System;
  using System.Drawing;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Draws rectangles and lines through raw GDI calls on the device context of a Graphics, with
  /// raster modes that mix the pen with the pixels already there instead of painting over them.
  /// </summary>
  internal class Rubberband
  {
    /// <summary>
    /// Pen style for DrawXORRectangle only; DrawXORLine always creates a solid pen.
    /// </summary>
    PenStyles m_penStyle;
    private int NULL_BRUSH = 5;
    private int R2_NOTXORPEN = 10;
    private const int R2_NOTMERGEPEN = 2;
    private int BLACK_PEN = 0; // RGB(0, 0, 0);

    [DllImport("gdi32.dll")]
    private static extern int SetROP2(IntPtr hdc, int enDrawMode);  // hdc = handle of gdi

    [DllImport("gdi32.dll")]
    private static extern IntPtr CreatePen(PenStyles enPenStyle, int nWidth, int crColor);

    [DllImport("gdi32.dll")]
    private static extern bool DeleteObject(IntPtr hObject);

    [DllImport("gdi32.dll")]
    private static extern IntPtr SelectObject(IntPtr hdc, IntPtr hObject);

    [DllImport("gdi32.dll")]
    private static extern bool MoveToEx(IntPtr hdc, int X, int Y,
                IntPtr lpPoint);

    [DllImport("gdi32.dll")]
    private static extern void LineTo(IntPtr hdc, int X, int Y);

    [DllImport("gdi32.dll")]
    private static extern void Rectangle(IntPtr hdc, int X1, int Y1, int X2, int Y2);

    [DllImport("gdi32.dll")]
    private static extern IntPtr GetStockObject(int brStyle);	// brStyle : Brush Style

    public Rubberband()
    {
      m_penStyle = PenStyles.PS_DOT;
    }

    //  public properties
    public PenStyles PenStyle
    {
      get
      {
        return m_penStyle;
      }

      set
      {
        m_penStyle = value;
      }
    }

    //  drawing function for Rectangle
    public void DrawXORRectangle(Graphics grp, int X1, int Y1, int X2, int Y2)
    {
      IntPtr hPen;

      IntPtr hDC = grp.GetHdc();
      hPen = CreatePen(m_penStyle, 1, BLACK_PEN);
      // With the black pen (colour 0), R2_NOTXORPEN gives NOT(screen XOR 0), which inverts each
      // pixel. Drawing the same rectangle a second time inverts the pixels back, which erases it.
      SetROP2(hDC, R2_NOTXORPEN);
      IntPtr hOldPen = SelectObject(hDC, hPen);
      // The null stock brush makes Rectangle draw only the outline and leave the inside untouched.
      IntPtr hBrush = SelectObject(hDC, GetStockObject(NULL_BRUSH));
      Rectangle(hDC, X1, Y1, X2, Y2);
      // The old brush and pen are selected back before DeleteObject, so the pen is no longer
      // selected into the context when it is deleted.
      SelectObject(hDC, hBrush);
      SelectObject(hDC, hOldPen);
      DeleteObject(hPen);
      // Until ReleaseHdc runs, the Graphics cannot be drawn with, so the handle must be released
      // on the way out.
      grp.ReleaseHdc(hDC);
    }

    //  drawing function for Line
    public void DrawXORLine(Graphics grp, int X1, int Y1, int X2, int Y2)
    {
      IntPtr solidPen;

      IntPtr hDC = grp.GetHdc();
      solidPen = CreatePen(PenStyles.PS_SOLID, 1, BLACK_PEN);
      // R2_NOTMERGEPEN gives NOT(screen OR pen); with a pen of 0 this is NOT screen, so the line
      // is inverted too and a second draw removes it.
      SetROP2(hDC, R2_NOTMERGEPEN);
      IntPtr hOldPen = SelectObject(hDC, solidPen);
      IntPtr hBrush = SelectObject(hDC, GetStockObject(NULL_BRUSH));
      MoveToEx(hDC, X1, Y1, IntPtr.Zero);
      LineTo(hDC, X2, Y2);
      SelectObject(hDC, hBrush);
      SelectObject(hDC, hOldPen);
      DeleteObject(solidPen);
      grp.ReleaseHdc(hDC);
    }

    /// <summary>
    /// Packs a GDI COLORREF with red in the low byte: RGB(0, 0, 255) gives 255 &lt;&lt; 16 =
    /// 16711680.
    /// </summary>
    private static int RGB(int R, int G, int B)
    {
      return R | (G << 8) | (B << 16);
    }
  }
}
