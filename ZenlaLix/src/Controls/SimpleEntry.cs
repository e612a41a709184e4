/*
 * A modal dialog that asks for one text value, with a label above a text box and OK and Cancel
 * buttons below it; the caller reads DialogResult and then TextEntry after it closes. Captions and
 * the icon come from the assembly's ZenlaLix.ZenlaLix resources. Sizes are laid out in code, with
 * vertical positions multiplied by UIDefaults.ScaleFactor and widths derived from the buttons. OK
 * starts disabled, and its state is re-evaluated only when the text changes, using EmptyAllowed to
 * decide whether an empty entry may be confirmed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

// Obbera framework
using Obbera.Base;

namespace ZenlaLix.Controls
{
  /// <summary>
  /// Simple entry window with a certain number of supplied actions making use of so called actionobjects.
  /// </summary>	
  public class SimpleEntry : System.Windows.Forms.Form
	{
    #region Constructors

		/// <summary>
		/// Standard constructor initializing all native controls and placing the window in the desired position. 
		/// </summary>
		public SimpleEntry()
		{
      m_bEmptyAllowed = false;

			System.Resources.ResourceManager rm = new System.Resources.ResourceManager("ZenlaLix.ZenlaLix", this.GetType().Assembly);

      // Layout stays suspended while all controls are sized and placed, and ResumeLayout at the
      // end applies it once.
      this.SuspendLayout();

      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Icon = (Icon)rm.GetObject("ObberaIcon");
      this.MaximizeBox = false;
      this.MinimizeBox = false;
			this.ShowInTaskbar = false;
      this.Location = new Point(0, 0);
      this.StartPosition = FormStartPosition.CenterParent;
      // The width of 240 is provisional; it is replaced further down once the button positions are
      // known.
      this.Size = new Size(240, (int)(215 * UIDefaults.ScaleFactor));
      this.Text = rm.GetString("SimpleEntryHeader");
      this.BackColor = UIDefaults.BackColor;


			// create a new generic label control and define its properties
			m_labelText = new System.Windows.Forms.Label();
			m_labelText.Left = 10;
			m_labelText.Top = 20;
			m_labelText.Height = 70;
			this.Controls.Add(m_labelText);

			// create a new textbox control and define its properties
			m_textBox = new ZenlaLix.Controls.TTextBox();
			// Vertical positions are scaled by the same factor as the form height, so the text box
			// and buttons keep their place relative to the window.
			m_textBox.Location = new Point (10, (int)(100 * UIDefaults.ScaleFactor));
			m_textBox.TextChanged += new System.EventHandler(OnTextChanged);
			this.Controls.Add(m_textBox);	

      // OK button
			m_buttonOK = new TButtonX(rm, "OK");
			// OK stays disabled until OnTextChanged runs, so a dialog whose text never changes
			// cannot be confirmed with OK or Enter.
			m_buttonOK.Enabled = false;
      m_buttonOK.Location = new Point(10, (int)(145*UIDefaults.ScaleFactor));
			m_buttonOK.Click += new System.EventHandler(OnOKButtonClick);
			this.Controls.Add(m_buttonOK);

      // Cancel button
      m_buttonCancel = new TButtonX(rm, "Cancel");
      // Cancel sits 15 pixels right of OK, on the same row.
      m_buttonCancel.Location = new Point(m_buttonOK.Right+15, m_buttonOK.Top);
      m_buttonCancel.Click += new System.EventHandler(OnCancelButtonClick);
			this.Controls.Add(m_buttonCancel);	


      // The text box spans from OK's left edge to Cancel's right edge, the label matches it, and
      // the form adds a 16 pixel margin past the text box.
      m_textBox.Width = m_buttonCancel.Right - m_buttonOK.Left;
      m_labelText.Width = m_textBox.Width;

      this.Width = m_textBox.Right+16;

      // Enter triggers OK and Escape triggers Cancel, through the same click handlers.
      this.AcceptButton = m_buttonOK;
      this.CancelButton = m_buttonCancel;

      this.ResumeLayout();
		}
    #endregion


    #region Public properties
    /// <summary>
    /// Sets the text of the textlabel.
    /// </summary>
    public string TextLabel
    {
      get { return m_labelText.Text; }
      set	{ m_labelText.Text = value; }
    }

    /// <summary>
    /// Sets the text of the textbox.
    /// </summary>
    public string TextEntry
    {
      get { return m_textBox.Text; }
      set { m_textBox.Text = value; }
    }

    /// <summary>
    /// Maximum number of characters
    /// </summary>
    public int MaxLength
    {
      get
      {
        return m_textBox.MaxLength;
      }
      set
      {
        m_textBox.MaxLength = value;
      }
    }

    /// <summary>
    /// Empty entry allowed?
    /// </summary>
    public bool EmptyAllowed
    {
      get 
      {
        return m_bEmptyAllowed;
      }
      set
      {
        m_bEmptyAllowed = value;
      }
    }
    #endregion


    #region Event handling
    /// <summary>
    /// Event handling when user clicks OK.
    /// </summary>
    void OnOKButtonClick(object sender, EventArgs e)
    {
      // DialogResult is set before Close so that ShowDialog returns OK to the caller.
      this.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.Close();
    }

    /// <summary>
    /// Event handling when user clicks Cancel.
    /// </summary>
    void OnCancelButtonClick(object sender, EventArgs e)
    {
      this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.Close();
    }

    /// <summary>
    /// With EmptyAllowed set, any text change enables OK; otherwise OK is enabled only while the
    /// text box holds at least one character.
    /// </summary>
    void OnTextChanged(object sender, EventArgs e)
    {
      if(m_bEmptyAllowed)
      {
        m_buttonOK.Enabled = true;
      }
      else
      {
        m_buttonOK.Enabled= (m_textBox.Text.Length>0);
      }

    }

    #endregion

    #region Properties
    /// <summary>
    /// When true, the text box masks input with the system password character.
    /// </summary>
    public bool IsPassword
    {
      get
      {
        return this.m_textBox.UseSystemPasswordChar;

      }
      set
      {
        this.m_textBox.UseSystemPasswordChar = value;
      }
    }
    #endregion
    #region Private data					

    private System.Windows.Forms.Label		  m_labelText;		  // a simple message
		private System.Windows.Forms.TextBox	  m_textBox;        // a simple edit field
    private ZenlaLix.Controls.TButtonX	    m_buttonOK;	      // OK - button
    private ZenlaLix.Controls.TButtonX	    m_buttonCancel;	  // Cancel - button
    /// <summary>
    /// Read only in OnTextChanged, so it should be set before TextEntry is assigned or the user
    /// types.
    /// </summary>
    private bool m_bEmptyAllowed;
#endregion
	}

}
