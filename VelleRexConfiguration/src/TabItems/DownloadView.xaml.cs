namespace VelleRexConfiguration.TabItems
{
    using System.Windows;

    /// <summary>
    /// Shows the DownloadView.
    /// </summary>
    public partial class DownloadView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadView"/> class.
        /// </summary>
        public DownloadView()
        {
            this.InitializeComponent();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ProgramUpdate)
            {
                (this.DataContext as ProgramUpdate).OnDownloadCancelClicked();
            }
        }
    }
}
