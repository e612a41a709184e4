/*
 * Help box of a tab page: shows the page's help text in the element named helpContent, whose width the
 * pages set, and its tooltip.
 */
namespace ObberaControlLibrary
{
	using System.Windows;

	/// <summary>
	/// Shows a help text (element "helpContent") with a tooltip.
	/// </summary>
	public partial class ObberaHelpControl
	{
		/// <summary>
		/// The help text shown.
		/// </summary>
		public static readonly DependencyProperty HelpTextProperty =
			DependencyProperty.Register("HelpText", typeof(string), typeof(ObberaHelpControl));

		/// <summary>
		/// The tooltip of the help text.
		/// </summary>
		public static readonly DependencyProperty HelpTooltipProperty =
			DependencyProperty.Register("HelpTooltip", typeof(string), typeof(ObberaHelpControl));

		/// <summary>
		/// Initializes a new instance of the <see cref="ObberaHelpControl"/> class.
		/// </summary>
		public ObberaHelpControl()
		{
			this.InitializeComponent();
		}

		/// <summary>
		/// Gets or sets the help text.
		/// </summary>
		public string HelpText
		{
			get { return (string)this.GetValue(HelpTextProperty); }
			set { this.SetValue(HelpTextProperty, value); }
		}

		/// <summary>
		/// Gets or sets the tooltip of the help text.
		/// </summary>
		public string HelpTooltip
		{
			get { return (string)this.GetValue(HelpTooltipProperty); }
			set { this.SetValue(HelpTooltipProperty, value); }
		}
	}
}
