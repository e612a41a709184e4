/*
 * ComboBox that completes typed text from its item list and tracks whether the text has changed
 * since it was last set from code. It shows an error string both as an ErrorProvider icon with a
 * beige background and as a balloon whenever focus enters. SetOptimalWidth sizes the control to
 * fit its widest item.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win;
using ZenlaLix.Balloon;

namespace ZenlaLix.Controls
{
	/// <summary>
	/// Implementation of the normal ComboBox. TComboBox provides auto-completion and error reporting.
	/// </summary>
	public class TComboBox : System.Windows.Forms.ComboBox
	{
		/// <summary>
		/// Set to true by every TextChanged and cleared only by the Text setter.
		/// </summary>
		private bool m_bDirty;
		private string m_strError;
		private ErrorProvider m_errorProvider;

		public TComboBox()
		{
			m_bDirty = false;

			m_strError = string.Empty;
			m_errorProvider = new ErrorProvider();
			m_errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;

			this.FlatStyle = FlatStyle.System;

			// Auto-completion
			this.KeyUp += new KeyEventHandler( OnKeyUp );
			this.TextChanged += new EventHandler( OnTextChanged );

			this.Font = UIDefaults.DialogFont;
		}
		private void OnKeyUp(object sender, KeyEventArgs e)
		{
			// Navigation and deletion keys skip completion, so the user can erase or move past the
			// suggested suffix without it being added back.
			switch( e.KeyCode )
			{
				case Keys.Back:
				case Keys.Left:
				case Keys.Up:
				case Keys.Right:
				case Keys.Down:
				case Keys.Delete:
					return;

				default:
					break;
			}

			try
			{
				string searchText = this.Text;
				// FindString matches a case-insensitive prefix. For example, typing "ap" with an
				// item "Apple" sets the text to "ap" + "ple" and selects "ple", so the next
				// keystroke overwrites the suggestion.
				int iFindIndex = this.FindString( searchText );
				if( iFindIndex >= 0 )
				{
					object foundItem = this.Items[ iFindIndex ];
					string item = this.GetItemText( foundItem );
					string suffixText = item.Substring( searchText.Length );
					// Assigning base.Text bypasses the override, so a completion leaves the
					// control marked dirty.
					base.Text = searchText + suffixText;
					this.SelectionStart = searchText.Length;
					this.SelectionLength = suffixText.Length;
				}
			}
			catch {}
		}

		public bool IsDirty()
		{
			return m_bDirty;
		}
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// base.Text raises TextChanged, which sets the flag, so it is cleared afterwards;
				// text set from code therefore does not count as dirty.
				base.Text = value;
				m_bDirty = false;
			}
		}
		private void OnTextChanged(object sender, EventArgs e)
		{
			m_bDirty = true;
		}
		public string ErrorString
		{
			get
			{
				return m_strError;
			}
			set
			{
				m_strError = value;
				// A non-empty string marks the control and an empty one clears the mark; the value
				// must not be null, since its Length is read.
				if( m_strError.Length > 0 )
				{
					this.BackColor = Color.Beige;
					m_errorProvider.SetError( this, m_strError );
				}
				else
				{
					this.ResetBackColor();
					m_errorProvider.SetError( this, string.Empty );
				}
			}
		}
		protected override void OnEnter(EventArgs e)
		{
			base.OnEnter(e);
			if( m_strError.Length > 0 )
			{
				BalloonHelp balloon = new BalloonHelp();
				balloon.Text = m_strError;
				balloon.ShowBalloon( this );
			}
		}
		/// <summary>
		/// Sets optimal width according to the items list.
		/// </summary>
		public void SetOptimalWidth()
		{
			// The width becomes the widest item text plus Height; for example, a widest item of 80
			// pixels at height 21 gives 101. With no items the width is just Height.
			int optimalWidth = 0;
			for(int i=0;i<this.Items.Count;i++)
			{
				Size cbItemSize = TextRenderer.MeasureText(this.Items[i].ToString(), this.Font);
				if(cbItemSize.Width > optimalWidth)
				{
					optimalWidth = cbItemSize.Width;
				}
			}
			this.Width = optimalWidth+this.Height;
		}
	}
}
