/*
 * Progress window that appears on its first update, shows a value that may only rise, and refuses
 * every close request.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace VelleRex
{
	/// <summary>
	/// Main window.
	/// </summary>
	public partial class MainWindow
	{	
		/// <summary>
		/// Initializes a new instance of the <see cref="MainWindow"/> class.
		/// </summary>
		public MainWindow()
		{
			InitializeComponent();
		}
		
		/// <summary>
		/// Passes percent progress and a message to the progress bar.
		/// </summary>
		/// <param name="percent">Percent progress that should be given to progress bar.</param>
		/// <param name="message">Current progress output.</param>
		public void UpdateProgress(double percent, string message)
		{
			// Equal values pass, but 40 after 60 throws.
			if (this.progressBar.Value > percent)
			{
				throw new Exception(NonTranslatableResources.Error_Wrong_ProgressBar_Value);
			}
			
			if (this.IsVisible == false)
			{
				Show();
			}
			
			this.progressBar.Value = percent;
			this.label1.Content = message;
			
			if (100 == percent)
			{
				// OnClosing cancels this request, so the window stays open until the application
				// ends.
				Close();
			}
		}

		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			e.Cancel = true;
		}
	}
}
