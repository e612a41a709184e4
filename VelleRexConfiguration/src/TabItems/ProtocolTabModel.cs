namespace VelleRexConfiguration.TabItems
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Windows;
    using System.Windows.Input;
    using log4net.Appender;
    using log4net.Repository.Hierarchy;

    /// <summary>
    /// Represents the data for the protocol tab item.
    /// </summary>
    /// <seealso cref="VelleRexConfiguration.ModelBase" />
    internal class ProtocolTabModel : ModelBase
    {
        /// <summary>
        /// Saves the log file label.
        /// </summary>
        private string logFileLabel;

        /// <summary>
        /// Saves recent log file.
        /// </summary>
        private string logFile;

        /// <summary>
        /// Saves the command to open the log file.
        /// </summary>
        private ICommand logFileCmd;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProtocolTabModel"/> class.
        /// </summary>
        public ProtocolTabModel()
            : base(App.GetResourceManager())
        {
            this.UpdateProtocolData();
            this.logFileCmd = new RelayCommand(a => 
                this.OpenLogFile());
        }

        /// <summary>
        /// Updates the protocol data.
        /// </summary>
        public void UpdateProtocolData()
        {
            string tempFolder =
                Path.GetTempPath() ?? AppDomain.CurrentDomain.BaseDirectory;
            string newLogFile = Path.Combine(
                tempFolder,
                this.localize["Logger.DisplayFileName"]
                    + DateTime.Now.ToString(
                        "yyyy_MM_dd_HH_mm_ss",
                        CultureInfo.CurrentCulture) + ".txt");
            FileAppender fileAppender = (FileAppender)((Hierarchy)App.Logger.Logger.Repository).Root.Appenders[0];
            string path = Path.Combine(tempFolder, fileAppender.File);
            if (File.Exists(path))
            {
                this.LogFileLabel = this.localize["Label.Logger"];
                this.LogFile = newLogFile;
            }
            else
            {
                this.LogFileLabel = this.localize["Label.NoLogger"];
                this.LogFile = "";
            }
        }

        /// <summary>
        /// Gets or sets the logfile label.
        /// </summary>
        /// <value>
        /// The logfile label.
        /// </value>
        public string LogFileLabel
        {
            get
            {
                return this.logFileLabel;
            }

            set
            {
                this.logFileLabel = value;
                this.OnPropertyChanged("LogFileLabel");
            }
        }

        /// <summary>
        /// Gets or sets the recent log file.
        /// </summary>
        /// <value>
        /// The recent log file.
        /// </value>
        public string LogFile
        {
            get
            {
                return this.logFile;
            }

            set
            {
                this.logFile = value;
                this.OnPropertyChanged("LogFile");
            }
        }

        /// <summary>
        /// Gets or sets the log file command.
        /// </summary>
        /// <value>
        /// The log file command.
        /// </value>
        public ICommand LogFileCmd
        {
            get
            {
                return this.logFileCmd;
            }

            set
            {
                this.logFileCmd = value;
                this.OnPropertyChanged("LogFileCmd");
            }
        }

        /// <summary>
        /// Opens the log file.
        /// </summary>
        private void OpenLogFile()
        {
            string tempFolder =
                Path.GetTempPath() ?? AppDomain.CurrentDomain.BaseDirectory;
            string path = Path.Combine(tempFolder, "ObberaVelleRex.txt");
            try
            {
                File.Copy(path, this.LogFile, true);
                Process.Start(this.LogFile);
            }
            catch (Exception)
            {
                MessageBox.Show(
                    this.localize["Exception.LogFile.Message"],
                    this.localize["Exception.LogFile.Title"],
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
            }
        }
    }
}
