/*
 * Border that frames a window's content (and its help line) in the maker's look.
 */
namespace ObberaControlLibrary
{
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Media;

	/// <summary>
	/// Framing border of a window's content.
	/// </summary>
	public class ObberaBorder : Border
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObberaBorder"/> class.
		/// </summary>
		public ObberaBorder()
		{
			this.BorderBrush = SystemColors.ActiveBorderBrush;
			this.BorderThickness = new Thickness(1.0);
			this.Padding = new Thickness(6.0);
		}
	}
}
