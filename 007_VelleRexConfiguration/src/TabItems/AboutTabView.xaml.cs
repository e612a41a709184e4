using System.Windows;
using ObberaControlLibrary;

namespace VelleRexConfiguration.TabItems
{
    /// <summary>
    /// Interaction logic for the AboutTabView.xaml.
    /// </summary>
    /// <seealso cref="ObberaControlLibrary.ObberaTabItem" />
    public partial class AboutTabView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AboutTabView"/> class.
        /// </summary>
        public AboutTabView()
        {
            this.InitializeComponent();
            this.Style = (Style)this.TryFindResource(typeof(ObberaTabItem));
            object helpContent = this.helpControl.FindName("helpContent");
            if (helpContent is FrameworkElement)
            {
                (helpContent as FrameworkElement).Width = 98.0 * 2.0 - 16.0;
            }
        }
    }
}
