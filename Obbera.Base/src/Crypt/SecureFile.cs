/*
 * Copies a file into a gzip stream and back, sending both directions through one Copy loop that
 * stores the percent done and raises Progress at the start, after each chunk and at the end.
 * IOException and UnauthorizedAccessException make the public methods return false; other
 * exceptions pass to the caller.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Obbera.Crypt
{
    /// <summary>
    /// Copies a file into a compressed backup file and back, reporting the progress in percent.
    /// </summary>
    public class SecureFile
    {
        private const int BufferSize = 64 * 1024;
        private int m_progress;

        /// <summary>
        /// Raised on the copying thread; handlers get EventArgs.Empty and read the percent through
        /// GetProgress.
        /// </summary>
        public event EventHandler Progress;

        public int GetProgress()
        {
            return m_progress;
        }

        /// <summary>
        /// Writes <paramref name="source"/> compressed to <paramref name="destination"/>.
        /// </summary>
        public bool CopyCompress(string source, string destination)
        {
            try
            {
                using (FileStream input = File.OpenRead(source))
                using (FileStream output = File.Create(destination))
                using (GZipStream zip = new GZipStream(output, CompressionMode.Compress))
                    Copy(input, zip, input.Length);
                // Disposing the GZipStream in the using block writes the end of the gzip data
                // before true is returned.
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>
        /// Restores a file written by <see cref="CopyCompress"/>.
        /// </summary>
        public bool CopyDecompress(string source, string destination)
        {
            try
            {
                using (FileStream input = File.OpenRead(source))
                using (GZipStream zip = new GZipStream(input, CompressionMode.Decompress))
                using (FileStream output = File.Create(destination))
                    Copy(zip, output, input.Length, input);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        private void Copy(Stream from, Stream to, long length, Stream position = null)
        {
            byte[] buffer = new byte[BufferSize];
            SetProgress(0);
            int read;
            long done = 0;
            while ((read = from.Read(buffer, 0, buffer.Length)) > 0)
            {
                to.Write(buffer, 0, read);
                done = position == null ? done + read : position.Position;
                // An empty source gives 100 instead of a division by zero; otherwise e.g. 65536 of
                // 262144 bytes gives 25.
                SetProgress(length == 0 ? 100 : (int)(done * 100 / length));
            }
            SetProgress(100);
        }

        private void SetProgress(int percent)
        {
            m_progress = percent;
            if (Progress != null)
                Progress(this, EventArgs.Empty);
        }
    }
}
