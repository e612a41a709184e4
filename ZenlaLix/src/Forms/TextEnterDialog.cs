/*
 * Builds a fixed-size modal dialog in code. It stacks an info box, a text box prefilled with a
 * default value, and a row with OK and Cancel buttons, sizing most gaps by UIDefaults.ScaleFactor.
 * Each button sets DialogResult and closes the form. The caller then reads TextEntered, which
 * returns the text box content whichever button was used. An UltraToolbarsManager docked in the
 * form gives it the Office 2007 frame style.
 */
using System;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using ZenlaLix.Controls;

namespace ZenlaLix.Forms
{
    public class TextEnterDialog : Form
    {
        private Panel m_panel;
        private ResourceManager m_rm;
        private TInfoBox m_infoBox;
        private TTextBox m_textBox;
        private TButtonX m_buttonOK;
        private TButtonX m_buttonCancel;
        //================== constructor ==================================
		public TextEnterDialog(string strHeader, string strInfo, string strDefaultText)
		:base()
        {
            // Layout is suspended while controls are created and moved and resumed at the end, so
            // the form does not lay out again after every change.
            this.SuspendLayout();

            // This manager supplies the form icon and is passed to both buttons together with
            // their keys "OK" and "Cancel".
            m_rm = new ResourceManager("ZenlaLix.ZenlaLix", GetType().Assembly);

            UltraToolbarsManager toolbarMng = new UltraToolbarsManager();
            toolbarMng.Office2007UICompatibility = true;
            toolbarMng.FormDisplayStyle = FormDisplayStyle.Office2007;
            toolbarMng.DockWithinContainer = this;

            Icon = (System.Drawing.Icon)m_rm.GetObject("ObberaIcon");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = strHeader;

            BackColor = UIDefaults.BackColor;

            m_panel = new Panel();
            m_panel.Dock = DockStyle.Fill;
            m_panel.BackColor = System.Drawing.Color.Transparent;
            Controls.Add(m_panel);

            m_infoBox = new TInfoBox();
            m_infoBox.Top = 10;
            m_infoBox.Left = 10;
            // Only some offsets scale: with ScaleFactor 1.25 the box is 100 px high, while its
            // position of 10 px is fixed.
            m_infoBox.Height = (int)(80f * UIDefaults.ScaleFactor);
            m_infoBox.Text = strInfo;
            m_panel.Controls.Add(m_infoBox);

            m_textBox = new TTextBox();
            m_textBox.Text = strDefaultText;
            m_textBox.Left = m_infoBox.Left;
            m_textBox.Width = (int)(400f * UIDefaults.ScaleFactor);
            // Places the text box 10 scaled pixels below the info box; the width of 400 set above
            // is replaced later.
            m_textBox.Top = m_infoBox.Bottom + (int)(10f * UIDefaults.ScaleFactor);

            m_panel.Controls.Add(m_textBox);

            m_buttonOK = new TButtonX(m_rm, "OK");
            m_buttonOK.Enabled = true;
            m_buttonOK.Left = m_infoBox.Left;
            m_buttonOK.Top = m_textBox.Bottom + 15;
            m_buttonOK.Click += new System.EventHandler(OnOKClicked);
            
            m_panel.Controls.Add(m_buttonOK);

            m_buttonCancel = new TButtonX(m_rm, "Cancel");
            m_buttonCancel.Top = m_buttonOK.Top;
            // Puts Cancel to the right of OK with a fixed 15 px gap.
            m_buttonCancel.Left = m_buttonOK.Right + 15;
            m_buttonCancel.Click += new System.EventHandler(OnCancelClicked);
            
            m_panel.Controls.Add(m_buttonCancel);

            // Widens the info box and text box to end at Cancel's right edge, so they span exactly
            // the button row.
            m_infoBox.Width = m_buttonCancel.Right - m_infoBox.Left;
            m_textBox.Width = m_infoBox.Width;

            Width = m_infoBox.Width + (int)(40f * UIDefaults.ScaleFactor);
            // Example with ScaleFactor 1: if OK ends at y = 200, the form is 200 + 35 + 40 = 275
            // px high.
            Height = m_buttonOK.Bottom + 35 + (int)(40f * UIDefaults.ScaleFactor);

            // These make Esc act as Cancel and Enter act as OK.
            CancelButton = m_buttonCancel;
            AcceptButton = m_buttonOK;

            m_textBox.Focus();

            this.ResumeLayout();
        }
        //================== event handlers ==================================
        private void OnOKClicked(object sender, System.EventArgs e)
        {
            // Setting DialogResult makes ShowDialog return OK, and Close ends the modal loop.
            DialogResult = DialogResult.OK;
            Close();
        }
        private void OnCancelClicked(object sender, System.EventArgs e)
        {
            if (sender != m_textBox)
            {
                DialogResult = DialogResult.Cancel;
                Close();
            }
        }
        //========= properties ===================
        public string TextEntered
        {
            // Returns the current text even after Cancel, so callers check the DialogResult first.
            get { return m_textBox.Text; }
        }
    }
}
