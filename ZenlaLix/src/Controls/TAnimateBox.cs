/*
 * A user-painted box that draws a one-pixel border, an optional animated image at the left,
 * vertically centred text beside it, and optionally a progress bar along the bottom. Animation is
 * driven by ImageAnimator: Start registers the current image, each frame change invalidates the
 * control, and OnPaint advances the frame before drawing. The image should be assigned before
 * Start, and Stop unregisters that same image. Setting Progress repaints immediately, while
 * ShowProgress and Image take effect on the next paint.
 */
using System;
using Obbera.Base;

namespace ZenlaLix.Controls
{
	/// <summary>
	/// Summary description for TAnimateBox.
	/// </summary>
	// ====================================================================================================
	public class TAnimateBox : System.Windows.Forms.UserControl
	// ====================================================================================================
	{
		#region Private data
		private System.Drawing.Image     m_image= null;
		private System.Drawing.Color     borderColor;
    private bool m_bShowProgress;
    private int m_iProgress;
	#endregion

    public TAnimateBox()
		{
      InternalConstruct();
    }

		public TAnimateBox(string text, int left, int top, int width, int height)
		{
      InternalConstruct();

			Text = (text);
			Bounds = new System.Drawing.Rectangle(left, top, width, height);
		}

    #region Methods
	#region Construct
    private void InternalConstruct()
    {
      // ResizeRedraw repaints the whole box on resize, since every position depends on its size;
      // double buffering avoids flicker while frames change.
      SetStyle(System.Windows.Forms.ControlStyles.ResizeRedraw, true);
      SetStyle(System.Windows.Forms.ControlStyles.UserPaint | System.Windows.Forms.ControlStyles.AllPaintingInWmPaint | System.Windows.Forms.ControlStyles.DoubleBuffer, true);

      BackColor = System.Drawing.Color.Transparent;
      
      
      ColorScheme scheme = ColorScheme.Instance;
      this.ForeColor = scheme.TextColor;

			m_image = null;
			borderColor = System.Drawing.SystemColors.ControlDark;
			Font = UIDefaults.DialogFont;
      m_bShowProgress = false;
    }
	#endregion

    #region Animate image
    public void Start()
    {
      // Animation only runs for an image assigned before this call; assigning another image later
      // does not register it.
      System.Drawing.ImageAnimator.Animate(m_image, new System.EventHandler(this.OnFrameChanged));
    }
    
    public void Stop()
    {
      // A new delegate on the same method and instance compares equal to the one passed to
      // Animate, so this removes the earlier registration.
      System.Drawing.ImageAnimator.StopAnimate(m_image, new System.EventHandler(this.OnFrameChanged));
    }

    private void OnFrameChanged(object sender, System.EventArgs e)
    {
      Invalidate();
    }	
    #endregion
    #endregion
    #region Overrides to paint custom client

    public override string Text 
    {
      get 
      {
        return base.Text;
      }
      
      set 
      {
        // An unchanged text skips the repaint.
        if (value == base.Text)
          return;
        
        base.Text = value;
        Invalidate();
      }
    }

    /// <summary>
    /// Show progress bar
    /// </summary>
    public bool ShowProgress
    {
      get
      {
        return m_bShowProgress;
      }
      set
      {
        m_bShowProgress = value;
      }
    }

    /// <summary>
    /// Set progress in percent
    /// </summary>
    public int Progress
    {
      get
      {
        return m_iProgress;
      }
      set
      {
        m_iProgress = value;
        // Refresh repaints synchronously, so the bar updates even while the caller keeps the UI
        // thread busy.
        Refresh();
      }
    }

    protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
    {
		  System.Drawing.Graphics gfx = e.Graphics;
		  
		  base.OnPaint(e);
		  
      System.Drawing.Size bounds = Size;

		  // The 16 pixels reserved at the bottom for the bar are excluded when centring the image
		  // and text.
		  int iPbarOffset = 0;
		  if (m_bShowProgress)
		  {
			  iPbarOffset = 16;
		  }

		  // Draw frame
		  System.Drawing.Rectangle frameRect = new
			  System.Drawing.Rectangle(0, 0, bounds.Width-1, bounds.Height-1);
		  using (System.Drawing.Pen pen = new System.Drawing.Pen(borderColor))
			  gfx.DrawRectangle(pen, frameRect);

		  int textLeft = 10;
		  
		  // Draw image
		  if (m_image != null)
		  {
			  // UpdateFrames advances animated images to their current frame before drawing.
			  System.Drawing.ImageAnimator.UpdateFrames();
			  // Example: height 60 with the bar shown and a 32 pixel image gives (60 - 16 - 32) /
			  // 2 = 6. If the result is zero or less, the image is not drawn and text starts at
			  // 10.
			  int imageTop = (bounds.Height-iPbarOffset-m_image.Height)/2;
			  if (imageTop > 0)
			  {
				  gfx.DrawImageUnscaled(m_image, textLeft, imageTop);
				  textLeft += m_image.Width + 10;
			  }
		  }
		  
		  // Draw text
		  if (Text != null)
		  {
			  // The text area runs from after the image to 5 pixels before the right edge and
			  // stops above the bar area.
			  System.Drawing.Rectangle textRect =
			    new System.Drawing.Rectangle(textLeft, 0, bounds.Width-textLeft-5, (bounds.Height-1)-iPbarOffset);
			  System.Drawing.StringFormat   format = new System.Drawing.StringFormat();
			  format.LineAlignment = System.Drawing.StringAlignment.Center;
			  using(System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(ForeColor))
				  e.Graphics.DrawString(Text, Font, brush, textRect, format);
			  format.Dispose();
		  }

		  if (m_bShowProgress)
		  {
			  // Paint thermometer like progress bar
			  System.Drawing.Rectangle frame = new System.Drawing.Rectangle(10, bounds.Height-22,
                bounds.Width-20, 16);
			  using (System.Drawing.Pen pen = new System.Drawing.Pen(borderColor))
				  gfx.DrawRectangle(pen, frame);

			  // The fill sits one pixel inside the frame; its width scales Progress as a
			  // percentage. Example: width 220 and Progress 50 give 50 * 198 / 100 = 99 pixels.
			  System.Drawing.Rectangle bar = new System.Drawing.Rectangle(11, bounds.Height-21,
                          m_iProgress*(bounds.Width-22)/100, 15);
			  using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(System.Drawing.SystemColors.Highlight))
				  gfx.FillRectangle(brush, bar);
		  }
    }
		#region Public properties
		/// <summary>
		/// Set/Get the image to be animated
		/// </summary>
		public System.Drawing.Image Image
		{
			get 
			{
				return m_image;
			}
			set 
			{
				// Setting the image neither repaints nor starts animation; Start must be called
				// afterwards.
				m_image = value;
			}
		}

		/// <summary>
		/// BorderColor: Set it to Color.Empty if you do not want the control to draw a border
		/// </summary>
		public System.Drawing.Color BorderColor
		{
			get
			{
				return borderColor;
			}
			set
			{
				borderColor = value;
			}
		}
		#endregion
	#endregion
}
	
}
