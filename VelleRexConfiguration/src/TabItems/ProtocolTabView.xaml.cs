using System.Windows;
using ObberaControlLibrary;

namespace VelleRexConfiguration.TabItems
{
    /// <summary>
    /// Interaction logic for the protocol tab view.
    /// </summary>
    public partial class ProtocolTabView
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolTabView"/> class.
        /// </summary>
        public ProtocolTabView()
        {
            this.InitializeComponent();
            this.Style = (Style)this.TryFindResource(typeof(ObberaTabItem));
            object helpContent = this.helpControl.FindName("helpContent");
            if (helpContent is FrameworkElement)
            {
                (helpContent as FrameworkElement).Width = 180.0;
            }
        }
    }
}
