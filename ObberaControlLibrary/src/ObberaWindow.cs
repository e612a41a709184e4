/*
 * Base window of the maker's programs: a dialog-like window sized to its content, centred on the screen.
 */
namespace ObberaControlLibrary
{
	using System.Windows;

	/// <summary>
	/// Base class of the windows of VelleRex and VelleRexConfiguration.
	/// </summary>
	public class ObberaWindow : Window
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObberaWindow"/> class.
		/// </summary>
		public ObberaWindow()
		{
			this.SizeToContent = SizeToContent.WidthAndHeight;
			this.ResizeMode = ResizeMode.CanMinimize;
			this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
		}
	}
}
