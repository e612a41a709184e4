/*
 * Writes a dump of the running process to the temp folder and returns its path. On Windows it is a minidump
 * (dbghelp MiniDumpWriteDump, with the current exception when called from a catch block); where dbghelp is
 * missing or fails, a text dump of the process, its loaded assemblies and the current stack.
 */
namespace VelleRexCommon.ExceptionDialog
{
	using System;
	using System.Diagnostics;
	using System.Globalization;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Threading;
	using Microsoft.Win32.SafeHandles;

	/// <summary>
	/// Dumps the current process to a file.
	/// </summary>
	public static class CrashDump
	{
		/// <summary>MiniDumpWithDataSegs | MiniDumpWithHandleData | MiniDumpWithUnloadedModules | MiniDumpWithThreadInfo.</summary>
		private const uint DumpType = 0x0001 | 0x0004 | 0x0020 | 0x1000;

		/// <summary>
		/// Writes the dump of the current process.
		/// </summary>
		/// <returns>The full path of the written dump file.</returns>
		public static string DumpToFile()
		{
			Process process = Process.GetCurrentProcess();
			string name = Path.Combine(
				Path.GetTempPath() ?? AppDomain.CurrentDomain.BaseDirectory,
				process.ProcessName + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss", CultureInfo.InvariantCulture));

			if (Environment.OSVersion.Platform == PlatformID.Win32NT)
			{
				string dumpFile = name + ".dmp";
				try
				{
					if (WriteMiniDump(process, dumpFile))
					{
						return dumpFile;
					}
				}
				catch (Exception)
				{
					// dbghelp missing: the text dump below stands in.
				}

				File.Delete(dumpFile);
			}

			string textFile = name + ".txt";
			File.WriteAllText(textFile, TextDump(process), Encoding.UTF8);
			return textFile;
		}

		private static bool WriteMiniDump(Process process, string dumpFile)
		{
			using (FileStream stream = new FileStream(dumpFile, FileMode.Create, FileAccess.ReadWrite, FileShare.Write))
			{
				MiniDumpExceptionInformation info = new MiniDumpExceptionInformation
				{
					ThreadId = GetCurrentThreadId(),
					ExceptionPointers = Marshal.GetExceptionPointers(),
					ClientPointers = false
				};
				IntPtr infoPointer = IntPtr.Zero;
				try
				{
					if (info.ExceptionPointers != IntPtr.Zero)
					{
						infoPointer = Marshal.AllocHGlobal(Marshal.SizeOf(info));
						Marshal.StructureToPtr(info, infoPointer, false);
					}

					return MiniDumpWriteDump(process.Handle, (uint)process.Id, stream.SafeFileHandle, DumpType, infoPointer, IntPtr.Zero, IntPtr.Zero);
				}
				finally
				{
					if (infoPointer != IntPtr.Zero)
					{
						Marshal.FreeHGlobal(infoPointer);
					}
				}
			}
		}

		private static string TextDump(Process process)
		{
			StringBuilder text = new StringBuilder();
			text.AppendLine("Process: " + process.ProcessName + " (" + process.Id + ")");
			text.AppendLine("Time: " + DateTime.Now.ToString("o", CultureInfo.InvariantCulture));
			text.AppendLine("OS: " + Environment.OSVersion + ", CLR " + Environment.Version + (Environment.Is64BitProcess ? ", 64 bit" : ", 32 bit"));
			text.AppendLine("Command line: " + Environment.CommandLine);
			text.AppendLine("Working set: " + process.WorkingSet64 + " bytes, private: " + process.PrivateMemorySize64 + " bytes");
			text.AppendLine("Dumping thread: " + Thread.CurrentThread.ManagedThreadId + " " + Thread.CurrentThread.Name);
			text.AppendLine(Environment.StackTrace);
			text.AppendLine("Assemblies:");
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				text.AppendLine("  " + assembly.FullName);
			}

			return text.ToString();
		}

		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		private struct MiniDumpExceptionInformation
		{
			public uint ThreadId;
			public IntPtr ExceptionPointers;
			[MarshalAs(UnmanagedType.Bool)]
			public bool ClientPointers;
		}

		[DllImport("kernel32.dll")]
		private static extern uint GetCurrentThreadId();

		[DllImport("dbghelp.dll", SetLastError = true)]
		private static extern bool MiniDumpWriteDump(IntPtr process, uint processId, SafeFileHandle file, uint dumpType, IntPtr exceptionParam, IntPtr userStreamParam, IntPtr callbackParam);
	}
}
