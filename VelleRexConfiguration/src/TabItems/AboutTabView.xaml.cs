/*
 * Sets up the About tab: applies the shared tab-item style, widens the embedded help content,
 * fills the version text from a localized format string with the build number, and points the link
 * at the update site's root, which opens externally when clicked.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Navigation;
using Obbera;
using Obbera.Base;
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
            // The width expression evaluates to 180; if the help control holds no element named
            // helpContent, the width is left unchanged.
            if (helpContent is FrameworkElement)
            {
                (helpContent as FrameworkElement).Width = 98.0 * 2.0 - 16.0;
            }

            this.versionText.Text = string.Format(
                CultureInfo.CurrentCulture,
                Localize.GetText(App.GetResourceManager(), "About.Version"),
                CurrentVersion.VELLEREXBUILD);
            // Resolving "/" against the site address keeps only its scheme, host and port and
            // drops any path.
            this.link.NavigateUri = new Uri(new Uri(NonTranslatableResources.Update_Site), "/");
        }

        private void Link_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.AbsoluteUri);
            e.Handled = true;
        }
    }
}
