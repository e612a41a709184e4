/*
 * Progress bar of the maker's progress windows, counting in percent (0 to 100).
 */
namespace ObberaControlLibrary
{
	using System.Windows.Controls;

	/// <summary>
	/// Progress bar from 0 to 100 percent.
	/// </summary>
	public class ObberaProgressBar : ProgressBar
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ObberaProgressBar"/> class.
		/// </summary>
		public ObberaProgressBar()
		{
			this.Minimum = 0.0;
			this.Maximum = 100.0;
			this.Height = 20.0;
			this.MinWidth = 300.0;
		}
	}
}
