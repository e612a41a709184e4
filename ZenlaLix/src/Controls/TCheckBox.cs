/*
 * Checkbox with a transparent background that takes the dialog font and the colour scheme's text
 * colour when it is constructed.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZenlaLix.Controls
{
	public class TCheckBox : System.Windows.Forms.CheckBox
	{
		public TCheckBox()
		{
			// This style has to be on before the next line, because a control rejects a
			// transparent BackColor unless it supports one.
			SetStyle( ControlStyles.SupportsTransparentBackColor, true );
			BackColor = Color.Transparent;
			this.Font = UIDefaults.DialogFont;
			ColorScheme colorScheme = ColorScheme.Instance;
			ForeColor = colorScheme.TextColor;
		}
	}
}
