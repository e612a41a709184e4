/*
 * A system-styled button whose caption and tooltip come from the resource strings
 * "Button.<name>.Text" and "Button.<name>.Help". A tooltip is created only when the help string
 * exists, and it is disposed with the button.
 */
using System.Resources;
using System.Windows.Forms;

namespace ZenlaLix.Controls
{
	/// <summary>
	/// Render standard buttons adjusted to color scheme.
	/// </summary>
	public class TButtonOld : System.Windows.Forms.Button
	{
	  #region Constructors
	  /// <summary>
		/// Create a new standard button.
		/// </summary>
		public TButtonOld(ResourceManager rm, string name) 
		{
      // Without a resource manager the button has no caption and no tooltip.
      if(rm != null)
      {
			  this.Text = rm.GetString("Button." + name + ".Text");
      }

      // client area specifications
      this.FlatStyle = FlatStyle.System;
      // Fixed size and position; callers move it after construction.
      this.Size = new System.Drawing.Size(130, 23);
			this.Location = new System.Drawing.Point(10, 10);

			// brush default background
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);	


			// set fonts
			this.Font = UIDefaults.DialogFont;


			// tooltips
      m_toolTip = null;
      if(rm != null)
      {
        string help = rm.GetString("Button." + name + ".Help");
			  if(help != null) 
			  {
				  m_toolTip = new System.Windows.Forms.ToolTip();
				  m_toolTip.SetToolTip(this, help);
			  }
      }
		}
    #endregion

    #region Methods

    protected override void Dispose(bool disposing)
    {
      // The tooltip is disposed and cleared before the base dispose, so repeated Dispose calls
      // skip it.
      if(m_toolTip != null)
      {
        m_toolTip.Dispose();
        m_toolTip = null;
      }
      base.Dispose (disposing);
    }

    #endregion
		#region Private data

    // tooltip
    ToolTip m_toolTip;

		#endregion
	}
}
