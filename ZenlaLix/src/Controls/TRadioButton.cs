/*
 * A radio button with a transparent background whose text colour follows the shared ColorScheme.
 * It is set at construction and set again whenever the scheme raises ColorsChanged.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ZenlaLix.Controls
{
    public class TRadioButton : RadioButton
    {
        public TRadioButton()
        {
            ColorScheme thisSchema = ColorScheme.Instance;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            this.ForeColor = thisSchema.TextColor;
            thisSchema.ColorsChanged += new EventHandler(OnColorSchemeChanged);
            // Unsubscribing on dispose stops the shared scheme from holding and calling a disposed
            // control.
            Disposed += delegate { thisSchema.ColorsChanged -= new EventHandler(OnColorSchemeChanged); };
        }

        private void OnColorSchemeChanged(object sender, EventArgs e)
        {
            ColorScheme thisSchema = ColorScheme.Instance;
            this.ForeColor = thisSchema.TextColor;
        }
    }
}
