/*
 * Modal dialog shown after an unexpected error: it names the log file and the dump file written for it
 * and opens either with the program the system associates with it.
 */
namespace VelleRexCommon.ExceptionDialog
{
	using System;
	using System.Diagnostics;
	using System.Windows;

	/// <summary>
	/// Shows the log and dump files of an unexpected error.
	/// </summary>
	public partial class GlobalExceptionDialog
	{
		/// <summary>
		/// The log file of the error.
		/// </summary>
		public static readonly DependencyProperty LogFileProperty =
			DependencyProperty.Register("LogFile", typeof(string), typeof(GlobalExceptionDialog));

		/// <summary>
		/// The dump file of the error.
		/// </summary>
		public static readonly DependencyProperty DumpFileProperty =
			DependencyProperty.Register("DumpFile", typeof(string), typeof(GlobalExceptionDialog));

		/// <summary>
		/// Initializes a new instance of the <see cref="GlobalExceptionDialog"/> class.
		/// </summary>
		public GlobalExceptionDialog()
		{
			this.InitializeComponent();
			this.DataContext = this;
		}

		/// <summary>
		/// Gets or sets the path of the log file.
		/// </summary>
		public string LogFile
		{
			get { return (string)this.GetValue(LogFileProperty); }
			set { this.SetValue(LogFileProperty, value); }
		}

		/// <summary>
		/// Gets or sets the path of the dump file.
		/// </summary>
		public string DumpFile
		{
			get { return (string)this.GetValue(DumpFileProperty); }
			set { this.SetValue(DumpFileProperty, value); }
		}

		private void OpenLogFile_Click(object sender, RoutedEventArgs e)
		{
			this.Open(this.LogFile);
		}

		private void OpenDumpFile_Click(object sender, RoutedEventArgs e)
		{
			this.Open(this.DumpFile);
		}

		private void Ok_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void Open(string file)
		{
			try
			{
				Process.Start(file);
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.Title, MessageBoxButton.OK, MessageBoxImage.Exclamation);
			}
		}
	}
}
