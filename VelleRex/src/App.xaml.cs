/*
 * Runs one command chosen from the command line on a BackgroundWorker while a progress window
 * follows it, then ends the application. OnStartup copies the culture and builds the worker in
 * Initialize. It then creates the window and starts the worker with the startup arguments, and the
 * worker dispatches them to a command found in this assembly. Commands call the static
 * UpdateProgress, which reports through the worker so that ProgressChanged runs on the UI thread
 * and forwards to MainWindow. On completion, the listed exception types go to a message box and
 * any other failure to a crash dump and log dialog; Shutdown then runs in every case.
 */
#region includes

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Resources;
using System.Windows;
using Obbera.Base;
using ObberaControlLibrary;
using VelleRex.Commands;
using System.Reflection;
using System.Threading;
using System.Xml;
using System.Xml.Schema;
using System.Security;

using VelleRexCommon.ExceptionDialog;
using MessageBox = System.Windows.MessageBox;
using Application = System.Windows.Application;
using ZenlaLix;
using System.Windows.Forms;

#endregion
namespace VelleRex
{
	/// <summary>
	/// The application class
	/// </summary>
	public partial class App
	{
		#region Fields

		private static ResourceManager resourceManager;
		private static log4net.ILog logger;
		/// <summary>
		/// Static so that commands, which only reach the static UpdateProgress, report through the
		/// same worker the instance handlers were wired to.
		/// </summary>
		private static BackgroundWorker backgroundWorker;
		private static MainWindow mainWindow;
		private LocalizeHelper localizeHelper;

		#endregion

		#region Methods

		#region Ressourcen

		/// <summary>
		/// Gets the resource manager.
		/// </summary>
		public static ResourceManager GetResourceManager()
		{
			// Built on the first call and reused by every later lookup made through this class.
			if (resourceManager == null)
			{
				resourceManager = new ResourceManager("VelleRex.VelleRexResources", Assembly.GetExecutingAssembly());
				if (resourceManager == null)
				{
					throw new Exception("ResourceManager is null");
				}
			}

			return resourceManager;
		}

		#endregion

		static internal log4net.ILog Logger
		{
			get
			{
				// Fetched once for the App type and cached for the rest of the process.
				if (logger == null)
				{
					logger = log4net.LogManager.GetLogger(typeof(App));
				}
				return logger;
			}
		}

		/// <summary>
		/// Raises the <see cref="E:System.Windows.Application.Startup"/> event.
		/// </summary>
		/// <param name="e"><see cref="T:System.Windows.StartupEventArgs"/> that contains the event data.</param>
		protected override void OnStartup(StartupEventArgs e)
		{
			base.OnStartup(e);
			// Makes resource lookups on the UI thread use the same culture as number and date
			// formatting.
			System.Threading.Thread.CurrentThread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// Must run before the window is wired and the worker started, because the Closing
			// handler and RunWorkerAsync below both use the worker it creates.
			Initialize();
			// The window is not shown here; it first appears when the first progress report
			// reaches it.
			mainWindow = new MainWindow();
            mainWindow.Closing += new CancelEventHandler(MainWindow_Closing);
            SetScaleFactor();
			// The argument array becomes DoWork's e.Argument, and because this is called on the UI
			// thread, progress and completion events come back on that thread.
			backgroundWorker.RunWorkerAsync(e.Args);
		}

        /// <summary>
        /// Scales the color scheme by how wide the menu font draws a sample text; the int width is
        /// divided as a float, so a width of 47 pixels gives 2.0 and 23 gives about 0.98.
        /// </summary>
        private static void SetScaleFactor()
        {
            ColorScheme.Instance.ScaleFactor = TextRenderer.MeasureText("MJX", SystemInformation.MenuFont).Width / 23.5f;
        }

		/// <summary>
		/// Initializes this <see cref="App"/> 
        /// and all needed objects for start.
		/// </summary>
		protected void Initialize()
		{
			localizeHelper = new LocalizeHelper();

            backgroundWorker = new BackgroundWorker();
			// Without this flag, ReportProgress inside UpdateProgress would throw
			// InvalidOperationException.
			backgroundWorker.WorkerReportsProgress = true;
			backgroundWorker.WorkerSupportsCancellation = true;
			backgroundWorker.DoWork += backgroundWorker_DoWork;
            backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
            backgroundWorker.ProgressChanged += backgroundWorker_ProgressChanged;
		}

		/// <summary>
		/// Cleans this <see cref="App"/>
		/// and all existing objects for end.
		/// </summary>
		protected void Clean()
		{
			localizeHelper = null;
			// After this, UpdateProgress drops every report because the worker is null.
			backgroundWorker = null;
		}
		
		/// <summary>
		/// Locates for commands and executes it.
		/// </summary>
		protected static void LocateAndExecuteCommand(string[] args)
		{
			CommandDispatcher.DispatchCommand(GetCommands(), args);
        }

		/// <summary>
		/// Gets available commands.
		/// </summary>
		private static IEnumerable<Command> GetCommands()
		{
            // Only commands defined in the assembly that holds App are candidates.
            return CommandDispatcher.FindCommandsInSameAssemblyAs(typeof(App));
        }

        /// <summary>
        /// Update the progress of the background worker.
        /// </summary>
        /// <param name="percent">Progress in percent.</param>
        /// <param name="message">Localized message.</param>
        public static void UpdateProgress(int percent, string message)
        {
            // Reports made before Initialize or after Clean are dropped instead of failing.
            if (backgroundWorker != null)
            {
                backgroundWorker.ReportProgress(percent, message);
            }
        }
		#endregion

		#region EventHandlers

		/// <summary>
		/// Background worker: locates and executes the requested command.
		/// </summary>
		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
            // Repeated here because culture is per thread and this worker thread did not get the
            // setting made in OnStartup.
            Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            // Any exception from the command escapes here; BackgroundWorker captures it and hands
            // it to RunWorkerCompleted as e.Error.
            LocateAndExecuteCommand((string[])(e.Argument));
		}

		/// <summary>
		/// Handles the ProgressChanged event of the backgroundWorker control.
		/// </summary>
        private void backgroundWorker_ProgressChanged(object sender,
			ProgressChangedEventArgs e)
		{
            // Reports are ignored when the application's main window is not a MainWindow.
            if (Application.Current.MainWindow is MainWindow)
			{
                MainWindow mainWindow =  Application.Current.MainWindow as MainWindow;

                // A null user state is shown as an empty label.
                mainWindow.UpdateProgress(e.ProgressPercentage, 
                    e.UserState != null ? e.UserState.ToString() : "");
			}
		}

		/// <summary>
		/// Handles the RunWorkerCompleted event of the backgroundWorker control.
		/// </summary>
		private void backgroundWorker_RunWorkerCompleted(object sender,
			RunWorkerCompletedEventArgs e)
		{
            MainWindow mainWindow = Application.Current.MainWindow as MainWindow;

			if (e.Cancelled)
			{
                mainWindow.UpdateProgress(100, Localize.GetText(GetResourceManager(), "Progress.Canceled"));
			}
			else
			{	
				if (e.Error != null)
				{
					// Logged before either path runs, ahead of the log copy made for the crash
					// dialog.
					Logger.Error(e.Error);
					Type t = e.Error.GetType();

					// Types are matched exactly, not by inheritance: a FileNotFoundException hits
					// its own entry, but an unlisted IOException subclass such as
					// EndOfStreamException takes the crash-dump path.
					if (t == typeof(CommandException) ||
					    t == typeof(XmlException) ||
					    t == typeof(XmlSchemaException) ||
					    t == typeof(XmlSchemaValidationException) ||
					    t == typeof(FileNotFoundException) ||
					    t == typeof(DirectoryNotFoundException) ||
						t == typeof(UriFormatException) ||
						t == typeof(UnauthorizedAccessException) ||
						t == typeof(IOException) ||
						t == typeof(PathTooLongException) ||
						t == typeof(SecurityException) ||
						t == typeof(InvalidOperationException)
						)
					{						
                        // Only the exception message is shown, under a localized caption; the
                        // application still shuts down afterwards.
                        MessageBox.Show(e.Error.Message, localizeHelper.localize["Header.Exception.Text"], MessageBoxButton.OK, MessageBoxImage.Hand);
					}
					else
					{
                        var datadir = Path.GetTempPath() ?? AppDomain.CurrentDomain.BaseDirectory;
                        var dumpfile = CrashDump.DumpToFile();

                        string extendedLogFile = Path.Combine(datadir, "_extendedLog_");
                        // Merges the selected backup and the current log into one temporary file.
                        CreateExtendedLog(extendedLogFile);

                        // The timestamp separates errors in different seconds; within one second
                        // the name repeats, and the overwriting copy below replaces the older
                        // file.
                        string errlog = Path.Combine(datadir, localizeHelper.localize["Logger.DisplayFileName"] + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".txt");

                        File.Copy(extendedLogFile, errlog, true);

                        var dlg = new VelleRexCommon.ExceptionDialog.GlobalExceptionDialog {LogFile = errlog, DumpFile = dumpfile};
                        // ShowDialog blocks until the user closes it; only then is the merged
                        // temporary file deleted, while the timestamped copy remains.
                        dlg.ShowDialog();
                        File.Delete(extendedLogFile);
                        
					}	
				}
				else
				{
                    if (mainWindow != null)
                    {
                        // Reporting 100 also makes MainWindow ask to close itself.
                        mainWindow.UpdateProgress(100, Localize.GetText(GetResourceManager(), "Progress.Done"));
                    }
					
					StringWriter stringWriter = new StringWriter();
					stringWriter.WriteLine(Localize.GetText(GetResourceManager(), "Progress.Done"));
					Logger.Info(stringWriter);					
				}
			}
			
			//Close window after completion of thread.
            if (Current != null)
            {
                // Reached after every outcome, including after a modal message box or dialog
                // returns, so the process ends once the command finishes.
                Current.Shutdown();
            }
        }

        /// <summary>
        /// Appends the last logfiles to a given file
        /// </summary>
        /// <param name="szExtendedLogFile">
        /// full path to the target logfile
        /// </param>
        internal void CreateExtendedLog(string szExtendedLogFile)
        {
            // Takes the root logger's first appender and requires it to be a RollingFileAppender;
            // any other appender type makes this cast throw InvalidCastException.
            var appender =(log4net.Appender.RollingFileAppender) ((log4net.Repository.Hierarchy.Hierarchy) Logger.Logger.Repository).Root.Appenders[0];
            // determine the number of the last logfile
            int logfilechain = appender.CountDirection>0 ? appender.MaxSizeRollBackups : 1;

            // For example, MaxSizeRollBackups 3 with a positive CountDirection selects the suffix
            // ".3", while a zero or negative direction selects ".1".
            var datadir = System.IO.Path.GetTempPath() ?? System.AppDomain.CurrentDomain.BaseDirectory;

            // When appender.File is already absolute, Path.Combine returns it unchanged, so the
            // temp folder only applies to relative names; the backup path below follows the same
            // rule.
            string szCurrentLogFile = System.IO.Path.Combine(datadir,appender.File);

            //previous logfilename (regarding at RollingFileAppender last backup has number 1; current logfile is less then b1)
            string szLastLogFile = System.IO.Path.Combine(datadir, szCurrentLogFile + "." + logfilechain);

            // File.Create truncates an existing target; the backup is copied before the current
            // file, missing files are skipped, and an empty file results when neither exists.
            using (var output = System.IO.File.Create(szExtendedLogFile))
            {
                foreach (string ofile in new string[] {szLastLogFile, szCurrentLogFile})
                {
                    if (System.IO.File.Exists(ofile))
                    {
                        using (var input = System.IO.File.OpenRead(ofile))
                        {
                            input.CopyTo(output);
                        }
                    }
                }
            }
            
        }

        /// <summary>
        /// Handles the Closing event of the main window.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // Only sets the worker's cancellation flag; the window itself refuses to close, so the
            // application ends through RunWorkerCompleted.
            if (backgroundWorker.WorkerSupportsCancellation)
            {
                backgroundWorker.CancelAsync();
            }
        }
		#endregion
	}
}
