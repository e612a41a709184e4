/*
 * Checks the files named on the command line before a command uses them, so that a bad path is reported with
 * the Commands.File.* texts instead of failing half way through the device's transfer.
 */
using System;
using System.IO;
using System.Security;

namespace VelleRex.Commands
{
    internal static class CommandFiles
    {
        /// <summary>
        /// The full path of an input file that exists and can be read.
        /// </summary>
        /// <exception cref="CommandException">the path is not valid, too long, names no file, or the file cannot be read</exception>
        internal static string CheckInput(string path)
        {
            string fullPath = FullPath(path);
            if (!File.Exists(fullPath))
            {
                throw new CommandException(CommandDispatcher.Format("Commands.File.NotFound", path));
            }

            try
            {
                using (File.OpenRead(fullPath))
                {
                }
            }
            catch (IOException e)
            {
                throw new CommandException(CommandDispatcher.Format("Commands.File.NotAccessible", path), e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new CommandException(CommandDispatcher.Format("Commands.File.NotAccessible", path), e);
            }
            catch (SecurityException e)
            {
                throw new CommandException(CommandDispatcher.Format("Commands.File.NotAccessible", path), e);
            }

            return fullPath;
        }

        /// <summary>
        /// The full path of an output file that may be written: not a folder and not read-only. Missing folders
        /// are created when the file is written.
        /// </summary>
        /// <exception cref="CommandException">the path is not valid or too long, or the file cannot be written</exception>
        internal static string CheckOutput(string path)
        {
            string fullPath = FullPath(path);
            if (Directory.Exists(fullPath)
                || (File.Exists(fullPath) && (File.GetAttributes(fullPath) & FileAttributes.ReadOnly) != 0))
            {
                throw new CommandException(CommandDispatcher.Format("Commands.File.NotAccessible", path));
            }

            return fullPath;
        }

        private static string FullPath(string path)
        {
            try
            {
                return Path.GetFullPath(path);
            }
            catch (PathTooLongException e)
            {
                throw new CommandException(CommandDispatcher.Format("Commands.File.PathTooLong", path), e);
            }
            catch (ArgumentException e)
            {
                throw new CommandException(CommandDispatcher.Format("Commands.File.InvalidPath", path), e);
            }
            catch (NotSupportedException e)
            {
                throw new CommandException(CommandDispatcher.Format("Commands.File.InvalidPath", path), e);
            }
        }
    }
}
