/*
 * Label that sizes itself to its text over a transparent background, using the shared dialog font
 * and the color scheme's text color; the second constructor also sets text and position.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZenlaLix.Controls
{
    public class TLabel : Label
    {
        public TLabel()
        {
            AutoSize = true;
            this.Font = UIDefaults.DialogFont;
            this.BackColor = Color.Transparent;
            ColorScheme thisSchema = ColorScheme.Instance;
            // The color is copied once here, so later scheme changes don't reach this label.
            this.ForeColor = thisSchema.TextColor;
        }

        public TLabel(string strText, int iX, int iY)
        {
            AutoSize = true;
            this.Text = strText;
            this.Location = new Point(iX, iY);
            this.BackColor = Color.Transparent;
            this.Font = UIDefaults.DialogFont;
            ColorScheme thisSchema = ColorScheme.Instance;
            this.ForeColor = thisSchema.TextColor;
        }
    }
}
