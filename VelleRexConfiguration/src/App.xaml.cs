/*
 * Opens the main window with the UI culture set to the formatting culture. If startup fails, it
 * logs the error, writes a crash dump, merges the latest rolled log with the current one into a
 * timestamped temp file and shows both files in the exception dialog. CreateExtendedLog relies on
 * the first root appender of the log4net hierarchy being a RollingFileAppender.
 */
namespace VelleRexConfiguration
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Resources;
	using System.Threading;
	using System.Windows;

	using log4net;
	using log4net.Appender;
	using log4net.Config;
	using log4net.Repository.Hierarchy;

	using Obbera.Base;

	using VelleRexCommon.ExceptionDialog;

	/// <summary>
	/// Interaction logic for App.xaml
	/// </summary>
	public partial class App
	{
		internal static ILog Logger
		{
			get
			{
				if (App.logger == null)
				{
					App.logger = LogManager.GetLogger(typeof(App));
				}

				return App.logger;
			}
		}

		/// <summary>
		/// Logger object
		/// </summary>
		private static ILog logger;

		/// <summary>
		/// Resource manager for the localized resources of this assembly
		/// </summary>
		private static ResourceManager resourceManager = null;

		/// <summary>
		/// Main entry point called by .NET
		/// Loads the main window
		/// </summary>
		/// <param name="e">Paarmeters supplied by Windows</param>
		protected override void OnStartup(StartupEventArgs e)
		{
			// Call base entry
			base.OnStartup(e);

			// Localized resources then follow the user's regional format culture rather than the
			// display language.
			Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;

			try
			{
				MainWindow wndMain = new MainWindow { };
				wndMain.Show();
			}
			catch (Exception exc)
			{
				Logger.Error(exc);

				string dumpName = VelleRexCommon.ExceptionDialog.CrashDump.DumpToFile();

				string szTemp = Path.GetTempPath() ?? AppDomain.CurrentDomain.BaseDirectory;

				string szExtendedLogFile = Path.Combine(szTemp, "_extendedLog_");

				this.CreateExtendedLog(szExtendedLogFile);

				// The name is the localized log prefix plus a yyyy_MM_dd_HH_mm_ss stamp and .txt;
				// the copy overwrites any existing file of that name.
				string szDestFileName = Path.Combine(szTemp, Localize.GetText(GetResourceManager(), "Logger.DisplayFileName") + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".txt");

				File.Copy(szExtendedLogFile, szDestFileName, true);

				GlobalExceptionDialog dlg = new GlobalExceptionDialog { LogFile = szDestFileName, DumpFile = dumpName };
				dlg.ShowDialog();
			}
		}

		internal void CreateExtendedLog(string szExtendedLogFile)
		{
			RollingFileAppender appender = (RollingFileAppender)((Hierarchy)Logger.Logger.Repository).Root.Appenders[0];

			// Picks the newest backup under log4net's numbering: with MaxSizeRollBackups 5 and
			// CountDirection 1 this is .5, and with CountDirection -1 it is .1.
			int nBackups = appender.CountDirection > 0 ? appender.MaxSizeRollBackups : 1;

			string szTemp = Path.GetTempPath() ?? AppDomain.CurrentDomain.BaseDirectory;

			// Path.Combine returns a rooted appender path unchanged, so the temp folder applies
			// only to relative names.
			string szLogFilePath = Path.Combine(szTemp, appender.File);

			string szBackupFile = Path.Combine(szTemp, szLogFilePath + "." + nBackups);

			using (FileStream dest = File.Create(szExtendedLogFile))
			{
				// The backup goes first and the current file second, so the merged log reads
				// oldest to newest; missing files are skipped and File.Create truncates the
				// target.
				foreach (string szLog in new[] { szBackupFile, szLogFilePath })
				{
					if (File.Exists(szLog))
					{
						using (FileStream src = File.OpenRead(szLog))
						{
							src.CopyTo(dest);
						}
					}
				}
			}
		}

        public static ResourceManager GetResourceManager() {
            if (App.resourceManager == null) {
                App.resourceManager = new ResourceManager("VelleRexConfiguration.VelleRexConfigurationResources", Assembly.GetExecutingAssembly());

                if (App.resourceManager == null) {
                    throw new Exception("ResourceManager is null");
                }
            }

            return App.resourceManager;
        }
	}
}
