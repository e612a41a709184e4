/*
 * Three small modal dialogs built entirely in code. SelectPrinterDialog lists the installed
 * printers, preselects the Windows default printer, enables OK only while exactly one entry is
 * selected, and exposes the chosen name through SelectedPrinter. WaitSomeSeconds shows a message
 * in which "#" is replaced by a countdown that drops by one each second, and closes itself at
 * zero. WaitUSBDialog shows a fixed message and closes itself on the first one-second tick. All
 * three read their texts from the same resource set and dispose their timer once the form has
 * closed.
 */
namespace ZenlaLix.Forms
{
  using System;
  using System.Windows.Forms;
  using System.Resources;
  using System.Drawing;
  using System.Drawing.Printing;
  using System.Text;
  using System.Runtime.InteropServices;
  using Obbera.Base;
  using ZenlaLix.Controls;

  public class SelectPrinterDialog : Form
  {
    private ResourceManager m_rm;

    private Panel m_panel;
    private TInfoBox m_infoBox;
    private ListBox m_listPrinters;
    private TButtonX m_buttonOK;
    private TButtonX m_buttonCancel;

    /// <summary>
    /// Holds the last single selection; it is not cleared when the selection later becomes empty,
    /// so read it only after the dialog returns OK.
    /// </summary>
    private String m_strSelectedPrinter;

    public SelectPrinterDialog()
    {
      m_strSelectedPrinter = String.Empty;
      SuspendLayout();

      // Resource Manager
      this.m_rm = new ResourceManager("ZenlaLix.ZenlaLix", this.GetType().Assembly);

      // Set Toolbarmanager
      Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager;
      ultraToolbarsManager = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager();
      ultraToolbarsManager.Office2007UICompatibility = true;
      ultraToolbarsManager.FormDisplayStyle = Infragistics.Win.UltraWinToolbars.FormDisplayStyle.RoundedSizable;
      ultraToolbarsManager.DockWithinContainer = this;

      // Dialog
      Icon = (Icon)m_rm.GetObject("ObberaIcon");
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = m_rm.GetString("Header.SelectPrinter.Text");
      BackColor = UIDefaults.BackColor;

      m_panel = new Panel();
      m_panel.Dock = DockStyle.Fill;
      m_panel.BackColor = Color.Transparent;
      Controls.Add(m_panel);

      // list all installed printers
      m_listPrinters = new ListBox();
      m_listPrinters.Left = 10;
      m_listPrinters.Top = 10;
      m_listPrinters.Height = 200;
      m_panel.Controls.Add(m_listPrinters);

      // The buffer size is counted in characters and passed by reference to GetDefaultPrinter. Its
      // return value is not checked; if no installed name then equals the builder's text, the
      // first printer is preselected.
      int bufferSize = 256;
      StringBuilder defaultPrinter = new StringBuilder(bufferSize);
      GetDefaultPrinter(defaultPrinter, ref bufferSize);

      // Example: with installed printers A, B and C and default B, the loop leaves this at 1. With
      // no match it stays 0.
      int defaultIndex = 0;

      foreach (String printer in PrinterSettings.InstalledPrinters)
      {
        m_listPrinters.Items.Add(printer);
        if (printer == defaultPrinter.ToString())
        {
          defaultIndex = m_listPrinters.Items.Count - 1;
        }
      }

      // Info Box
      m_infoBox = new TInfoBox();
      // Controls are stacked top to bottom with 15 pixel gaps, each placed relative to the Bottom
      // of the one above.
      m_infoBox.Top = m_listPrinters.Bottom + 15;
      m_infoBox.Left = m_listPrinters.Left;
      m_infoBox.Height = 80;
      m_infoBox.Text = Localize.GetText(m_rm, "Info.SelectPrinter.Text");
      m_panel.Controls.Add(m_infoBox);

      // Buttons
      m_buttonOK = new TButtonX(m_rm, "OK");
      // Only the SelectedIndexChanged handler below enables OK, when exactly one item is selected.
      m_buttonOK.Enabled = false;
      m_buttonOK.Left = m_infoBox.Left;
      m_buttonOK.Top = m_infoBox.Bottom + 15;

      m_buttonOK.Click += new EventHandler(this.OnOKClicked);
      m_panel.Controls.Add(m_buttonOK);

      m_buttonCancel = new TButtonX(m_rm, "Cancel");
      m_buttonCancel.Top = m_buttonOK.Top;
      m_buttonCancel.Left = m_buttonOK.Right + 15;

      m_buttonCancel.Click += new EventHandler(this.OnCancelClicked);
      m_panel.Controls.Add(m_buttonCancel);

      // Widths follow the button row: the info box spans from its left edge to Cancel's right
      // edge, and the list takes the same width.
      m_infoBox.Width = m_buttonCancel.Right - m_infoBox.Left;
      m_listPrinters.Width = m_infoBox.Width;

      // Subscribed before the initial selection below, so setting SelectedIndex runs this handler,
      // which enables OK and fills m_strSelectedPrinter. With no printers, Count is 0, the guard
      // skips the selection and OK stays disabled.
      m_listPrinters.SelectedIndexChanged += delegate
      {
        if (m_listPrinters.SelectedItems.Count == 1)
        {
          m_buttonOK.Enabled = true;
          m_strSelectedPrinter = m_listPrinters.SelectedItems[0].ToString();
        }
        else
          m_buttonOK.Enabled = false;
      };

      // select the default printer initially
      if(defaultIndex < m_listPrinters.Items.Count)
        m_listPrinters.SelectedIndex = defaultIndex;

      // The pixel offsets are fixed, while the outer padding grows with UIDefaults.ScaleFactor.
      Width = m_buttonCancel.Right + (int)(20.0f * UIDefaults.ScaleFactor);
      Height = m_buttonOK.Bottom + 35 + (int)(40.0f * UIDefaults.ScaleFactor);

      // Esc triggers Cancel, and Enter triggers OK while it is enabled.
      CancelButton = m_buttonCancel;
      AcceptButton = m_buttonOK;

      ResumeLayout();
    }

    private void OnOKClicked(object sender, EventArgs e)
    {
      DialogResult = DialogResult.OK;
      Close();
    }

    private void OnCancelClicked(object sender, EventArgs e)
    {
      DialogResult = DialogResult.Cancel;
      Close();
    }


    // public property
    public String SelectedPrinter
    {
      // Holds an empty string if no printer was ever selected.
      get
      {
        return m_strSelectedPrinter;
      }
    }

    // P/Invoke
    [DllImport("winspool.Drv", EntryPoint = "GetDefaultPrinter")]
    internal static extern bool GetDefaultPrinter(StringBuilder pszBuffer,
      ref int pcchBuffer);
  }

  public class WaitSomeSeconds : Form
  {
     private int m_iSeconds;
    private TInfoBox m_infoBox;
    private ResourceManager m_rm;

    /// <summary>
    /// iSeconds is both the starting count shown in place of "#" and the number of one-second ticks
    /// before the dialog closes.
    /// </summary>
    public WaitSomeSeconds(int iSeconds)
    {
      SuspendLayout();

      m_iSeconds = iSeconds;

      // Resource Manager
      this.m_rm = new ResourceManager("ZenlaLix.ZenlaLix", this.GetType().Assembly);

      FormBorderStyle = FormBorderStyle.FixedDialog;
      Text = Localize.GetText(m_rm, "Header.Wait.Text");
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = false;

      // Adjust size
      Location = new Point(0, 0);

      StartPosition = FormStartPosition.CenterParent;
      Size = new Size(400, 200);

      // Info Box
      m_infoBox = new TInfoBox();
      m_infoBox.Left = 10;
      m_infoBox.Top = 10;
      // Example: 400 - 24 = 376 wide and 200 - 48 = 152 high, leaving room for the border and
      // title bar.
      m_infoBox.Width = this.Width - 24;
      m_infoBox.Height = this.Height - 48;
      m_infoBox.Text = Localize.GetText(m_rm, "Infobox.WaitSeconds.Text").Replace("#", m_iSeconds.ToString());
      Controls.Add(m_infoBox);

      // This is the Windows Forms timer, so Tick runs on the UI thread and may update controls
      // directly. It is disposed on FormClosed so that it stops ticking.
      Timer tmDisplay = new Timer();
      tmDisplay.Enabled = true;
      tmDisplay.Interval = 1000;
      tmDisplay.Tick += new System.EventHandler(OnTimerTick);
      FormClosed += delegate { tmDisplay.Dispose(); };
      ResumeLayout();
    }

    private void OnTimerTick(object sender, EventArgs e)
    {
      // Example: starting at 3, the ticks show 2, 1 and 0, and the dialog closes at 0 after about
      // three seconds. A start of 0 or less closes it on the first tick.
      m_iSeconds--;
      m_infoBox.Text = Localize.GetText(m_rm, "Infobox.WaitSeconds.Text").Replace("#", m_iSeconds.ToString());
      if (m_iSeconds <= 0)
      {
        this.Close();
      }
    }

  }

  public class WaitUSBDialog : Form
  {
    public WaitUSBDialog()
    {
      SuspendLayout();

      // Resource Manager
      ResourceManager rm = new ResourceManager("ZenlaLix.ZenlaLix", this.GetType().Assembly);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      Text = Localize.GetText(rm, "Header.WaitDataTransfer.Text");
      MaximizeBox = false;
      MinimizeBox = false;
      ShowInTaskbar = false;

      // Adjust size
      Location = new Point(0, 0);

      StartPosition = FormStartPosition.CenterParent;
      Size = new Size(400, 200);

      // Info Box
      TInfoBox infoBox = new TInfoBox();
      infoBox.Left = 10;
      infoBox.Top = 10;
      infoBox.Width = this.Width - 24;
      infoBox.Height = this.Height - 48;
      infoBox.Text = Localize.GetText(rm, "Infobox.WaitDataTransfer.Text");
      Controls.Add(infoBox);


      // The first tick, about 1000 ms after construction, closes the dialog. Nothing else in this
      // class ends the wait.
      Timer tmDisplay = new Timer();
      tmDisplay.Enabled = true;
      tmDisplay.Interval = 1000;
      tmDisplay.Tick += new System.EventHandler(OnTimerTick);
      FormClosed += delegate { tmDisplay.Dispose(); };
      ResumeLayout();

    }

    private void OnTimerTick(object sender, EventArgs e)
    {
      Close();
    }

  }
}
