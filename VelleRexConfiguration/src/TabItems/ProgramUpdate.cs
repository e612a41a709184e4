/*
 * Checks a web page for a newer program build and offers to download it. Check fetches the
 * update-site page and passes its text to InterpretWebPage. That method reads '$'-separated
 * key/value entries and compares the server version with the file version of the executable named
 * in the registry. When the server build is newer, it opens a modal DownloadView bound to this
 * object, whose download command calls UpdateDownload and whose cancel button calls
 * OnDownloadCancelClicked. Failures are logged and reported in message boxes rather than thrown.
 */
namespace VelleRexConfiguration.TabItems
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Windows;
    using System.Windows.Input;
    using Microsoft.Win32;

    /// <summary>
    /// Represents the online service driver update.
    /// </summary>
    /// <seealso cref="VelleRexConfiguration.ModelBase" />
    internal class ProgramUpdate : ModelBase
    {
        /// <summary>
        /// Saves the download link of the program update.
        /// </summary>
        private string downloadLink;

        /// <summary>
        /// Saves the installed program version.
        /// </summary>
        private string version;

        /// <summary>
        /// The program update link on the server.
        /// </summary>
        private string updateLink;

        /// <summary>
        /// Saves the download command.
        /// </summary>
        private ICommand downloadCommand;

        /// <summary>
        /// The view where to show.
        /// </summary>
        private DownloadView view;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgramUpdate"/> class.
        /// </summary>
        public ProgramUpdate()
            : base(App.GetResourceManager())
        {
            // The link stays empty until InterpretWebPage finds a newer server build; the version
            // key and link key are read here and matched against page entries later.
            this.downloadLink = string.Empty;
            this.version = NonTranslatableResources.Update_Version;
            this.updateLink = NonTranslatableResources.Update_Link;
        }

        /// <summary>
        /// Gets or sets the download command.
        /// </summary>
        /// <value>
        /// The download command.
        /// </value>
        public ICommand DownloadCommand
        {
            get
            {
                return this.downloadCommand;
            }

            set
            {
                this.downloadCommand = value;
                this.OnPropertyChanged("DownloadCommand");
            }
        }

        /// <summary>
        /// Gets or sets the download link.
        /// </summary>
        /// <value>
        /// The download link.
        /// </value>
        public string DownloadLink
        {
            get
            {
                return this.downloadLink;
            }

            set
            {
                this.downloadLink = value;
                this.OnPropertyChanged("DownloadLink");
            }
        }

        /// <summary>
        /// Checks if any update occured on the website.
        /// </summary>
        public void Check()
        {
            // Create runs outside the try, and only WebException is caught, so other exceptions,
            // such as those from an unusable address, reach the caller.
            WebRequest webRequest = WebRequest.Create(NonTranslatableResources.Update_Site);
            try
            {
                WebResponse webresponse = webRequest.GetResponse();

                // Only a 200 response is interpreted; any other status skips straight to closing
                // the response.
                if (webresponse is HttpWebResponse
                    && (webresponse as HttpWebResponse).StatusCode == HttpStatusCode.OK)
                {
                    Stream data = webresponse.GetResponseStream();
                    StreamReader reader = new StreamReader(data, Encoding.UTF8);
                    // The whole body is decoded as UTF-8 and handed over as one string before the
                    // reader is closed.
                    this.InterpretWebPage(reader.ReadToEnd());
                    reader.Close();
                }

                webresponse.Close();
            }
            catch (WebException wex)
            {
                App.Logger.Error(this.localize["Exception.ServerNotFound.Message"] + " " + wex.Message);
                MessageBox.Show(
                    this.localize["Exception.ServerNotFound.Message"],
                    this.localize["Exception.ServerNotFound.Title"],
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Interprets the web page by given content.
        /// </summary>
        /// <param name="content">The content.</param>
        private void InterpretWebPage(string content)
        {
            // Records whether the version key matched and an executable path was found; it decides
            // whether the final 'update not found' message appears.
            bool found = false;
            try
            {
                if (content != null)
                {
                    // The page is read as a flat sequence in which each entry is a key and the
                    // next entry is its value: "x$VER$1.2.3$LINK$url$" splits into x, VER, 1.2.3,
                    // LINK, url and an empty tail. Stopping at Length - 1 keeps i + 1 in range.
                    string[] webVersions = content.Split('$');
                    for (int i = 0; i < webVersions.Length - 1; i++)
                    {
                        // Page entries are upper-cased before comparison, so the stored version
                        // key must itself be upper case to ever match.
                        if (webVersions[i].ToUpperInvariant() == this.version)
                        {
                            string path = null;

                            // Only a string value names the executable; a missing value or a value
                            // of another type leaves path null.
                            object registryValue = Registry.GetValue(
                                NonTranslatableResources.InstallationRegistryKey,
                                NonTranslatableResources.Registry_Filename,
                                null);
                            if (registryValue is string)
                            {
                                path = registryValue as string;
                            }

                            if (path == null)
                            {
                                MessageBox.Show(
                                    this.localize["Exception.DriverNotFound.Message"],
                                    this.localize["Exception.DriverNotFound.Title"],
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                                // The search goes on with later entries; if none succeeds, found
                                // stays false and the 'update not found' message follows as well.
                                continue;
                            }

                            found = true;
                            // GetVersionInfo throws if the file does not exist, which lands in the
                            // catch after found is already true, so only the driver message
                            // appears.
                            FileVersionInfo driverFileInfo = FileVersionInfo.GetVersionInfo(path);
                            string[] webNumbers = webVersions[i + 1].Split('.');
                            // Each version is packed into one integer so that a single comparison
                            // orders them: 2.3.45 becomes 2*10000000 + 3*100000 + 45 = 20300045.
                            // The order holds while minor stays below 100 and build below 100000.
                            int localProgramVersion = (10000000 * driverFileInfo.FileMajorPart)
                                + (100000 * driverFileInfo.FileMinorPart) + driverFileInfo.FileBuildPart;
                            // A server value with fewer than three dot-separated parts, or with
                            // non-numeric parts, throws into the catch below.
                            int serverProgramVersion = (10000000 * int.Parse(webNumbers[0], CultureInfo.InvariantCulture))
                                + (100000 * int.Parse(webNumbers[1], CultureInfo.InvariantCulture))
                                + int.Parse(webNumbers[2], CultureInfo.InvariantCulture);
                            App.Logger.Info(
                                string.Format(
                                    CultureInfo.CurrentCulture,
                                    this.localize["Program.Version"],
                                    localProgramVersion,
                                    serverProgramVersion));
                            if (serverProgramVersion > localProgramVersion)
                            {
                                // A second scan looks up the link key; each matching entry sets
                                // the link and opens its own modal dialog.
                                for (int j = 0; j < webVersions.Length - 1; j++)
                                {
                                    if (webVersions[j].ToUpperInvariant() == this.updateLink)
                                    {
                                        this.downloadLink = webVersions[j + 1];
                                        // DataContext is set before the dialog opens, so the
                                        // view's bindings read downloadLink even though the field
                                        // was written without a change notification.
                                        this.view = new DownloadView
                                        {
                                            DataContext = this
                                        };
                                        // The command is assigned before ShowDialog, which blocks
                                        // until the view closes, for example through
                                        // OnDownloadCancelClicked.
                                        this.DownloadCommand =
                                            new RelayCommand(c => this.UpdateDownload());
                                        this.view.ShowDialog();
                                    }
                                }
                            }
                            else
                            {
                                MessageBox.Show(
                                    this.localize["Info.NoUpdateAvailable.Message"],
                                    this.localize["Info.NoUpdateAvailable.Title"],
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Asterisk);
                            }

                            // The outer scan ends after the first version key that yields a path,
                            // whatever the comparison result.
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including version parsing and file lookup, is logged with its
                // exception and reported as a missing driver.
                App.Logger.Error(this.localize["Exception.DriverNotFound.Message"]);
                App.Logger.Error(ex);
                MessageBox.Show(
                    this.localize["Exception.DriverNotFound.Message"],
                    this.localize["Exception.DriverNotFound.Title"],
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }

            if (!found)
            {
                App.Logger.Error(this.localize["Exception.UpdateNotFound.Message"]);
                MessageBox.Show(
                    this.localize["Exception.UpdateNotFound.Message"],
                    this.localize["Exception.UpdateNotFound.Title"],
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
            }
        }

        /// <summary>
        /// Cancels the download: closes the download view.
        /// </summary>
        public void OnDownloadCancelClicked()
        {
            // view is set only after InterpretWebPage has opened the dialog, so this is meant to
            // be called from that dialog's cancel button.
            this.view.Close();
        }

        /// <summary>
        /// Updates the driver download.
        /// </summary>
        private void UpdateDownload()
        {
            App.Logger.Info(
                string.Format(
                    CultureInfo.CurrentCulture,
                    this.localize["Program.DownloadURL"],
                    this.downloadLink));
            Uri downloadUri;
            // Only an absolute http or https address is started; an empty link, as left when no
            // newer build was found, fails TryCreate and shows the 'update not found' message.
            if (!Uri.TryCreate(this.downloadLink, UriKind.Absolute, out downloadUri)
                || (downloadUri.Scheme != Uri.UriSchemeHttp && downloadUri.Scheme != Uri.UriSchemeHttps))
            {
                App.Logger.Error(this.localize["Exception.UpdateNotFound.Message"]);
                MessageBox.Show(
                    this.localize["Exception.UpdateNotFound.Message"],
                    this.localize["Exception.UpdateNotFound.Title"],
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return;
            }

            // The stored string itself, not the parsed Uri, is passed to Process.Start once the
            // check has passed.
            Process.Start(this.downloadLink);
        }
    }
}
