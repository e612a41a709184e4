using System;
using System.Collections.Generic;
using System.IO;
using Obbera.Crypt;

namespace DalmeRex
{
	/// <summary>
	/// Backups in the backup directory (Config.BackupDirectory): the full backups FullBackup&lt;yyyyMMddHHmmss&gt;.fdb that
	/// Database.FullBackup writes, and copies of the XML files beside the database.
	/// </summary>
	public class Backup
	{
		/// <summary>How many full backups RemoveOldBackups keeps.</summary>
		private const int FullBackupsKept = 3;

		/// <summary>After this time without a full backup, a backup is necessary.</summary>
		private static readonly TimeSpan FullBackupInterval = TimeSpan.FromDays(30);

		Database m_database;

		public Backup(Database database)
		{
			m_database = database;
		}

		/// <summary>
		/// Copies the XML files beside the database that changed after dateSince into the directory.
		/// </summary>
		public void BackupXMLFiles(string strDirectory, DateTime dateSince)
		{
			foreach (string file in Directory.GetFiles(m_database.Directory, "*.xml"))
			{
				if (File.GetLastWriteTime(file) > dateSince)
				{
					File.Copy(file, Path.Combine(strDirectory, Path.GetFileName(file)), true);
				}
			}
		}

		/// <summary>
		/// Deletes all but the newest full backups.
		/// </summary>
		public void RemoveOldBackups()
		{
			List<string> backups = FullBackups();
			for (int i = 0; i < backups.Count - FullBackupsKept; i++)
			{
				File.Delete(backups[i]);
			}
		}

		/// <summary>
		/// Copies the XML files changed since the last backup. Throws when the backup directory cannot be reached.
		/// </summary>
		public void IncrementalBackup()
		{
			Config config = new Config(m_database);
			string strDirectory = config.BackupDirectory;
			DateTime time = DateTime.Now;

			Directory.CreateDirectory(strDirectory);
			BackupXMLFiles(strDirectory, config.LastIncrementalBackup);
			config.LastIncrementalBackup = time;
		}

		/// <summary>
		/// Replaces the database by its newest full backup and connects to it again. Returns false when there is none
		/// or it cannot be read.
		/// </summary>
		public bool Restore()
		{
			List<string> backups = FullBackups();
			if (backups.Count == 0)
				return false;

			string strFile = m_database.Connection.DataSource;
			string strRestored = strFile + ".RESTORE";
			if (new SecureFile().CopyDecompress(backups[backups.Count - 1], strRestored) == false)
			{
				File.Delete(strRestored);
				return false;
			}

			m_database.disconnect();
			File.Copy(strRestored, strFile, true);
			File.Delete(strRestored);
			return m_database.connectJET(strFile) == DatabaseError.NoError;
		}

		/// <summary>
		/// True when the last full backup is older than the backup interval.
		/// </summary>
		public bool CheckIfNecessary()
		{
			Config config = new Config(m_database);
			return DateTime.Now - config.LastFullBackup > FullBackupInterval;
		}

		/// <summary>
		/// The full backups, oldest first (their names hold the time).
		/// </summary>
		private List<string> FullBackups()
		{
			string strPrefix = Path.Combine(new Config(m_database).BackupDirectory, "FullBackup");
			string strFolder = Path.GetDirectoryName(strPrefix);
			List<string> backups = new List<string>();
			if (Directory.Exists(strFolder))
			{
				foreach (string file in Directory.GetFiles(strFolder))
				{
					if (file.StartsWith(strPrefix, StringComparison.OrdinalIgnoreCase) && file.EndsWith(".fdb", StringComparison.OrdinalIgnoreCase))
						backups.Add(file);
				}
			}
			backups.Sort(StringComparer.OrdinalIgnoreCase);
			return backups;
		}
	}
}
