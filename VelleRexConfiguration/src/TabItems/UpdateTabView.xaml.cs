using System.Windows;
using ObberaControlLibrary;

namespace VelleRexConfiguration.TabItems
{
    /// <summary>
    /// Interaction logic for the UpdateTabView.xaml.
    /// </summary>
    /// <seealso cref="ObberaControlLibrary.ObberaTabItem" />
    public partial class UpdateTabView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateTabView"/> class.
        /// </summary>
        public UpdateTabView()
        {
            this.InitializeComponent();
            this.Style = (Style)this.TryFindResource(typeof(ObberaTabItem));
            object helpContent = this.helpControl.FindName("helpContent");
            if (helpContent is FrameworkElement)
            {
                (helpContent as FrameworkElement).Width = 180.0;
            }
        }

        private void UpdateExecute_Click(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is UpdateTabModel)
            {
                (this.DataContext as UpdateTabModel).UpdateExecute_Clicked(sender, e);
            }
        }
    }
}
