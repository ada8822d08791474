/*
 * Holds an exclusive lock on a file for the lifetime of an instance. The constructor tries to open
 * the file with no sharing and, after each failure, waits for the file to be deleted before trying
 * again. Dispose closes the stream, which also deletes the file because it was opened with
 * DeleteOnClose. The shorter constructors read the static defaults when they run, so changing
 * those defaults affects only instances created afterwards.
 */
using System;
using System.IO;
using System.Threading;

namespace Zalvitec
{
    public class LockFile : IDisposable
    {
        /// <summary>
        /// Milliseconds passed to FileSystemWatcher.WaitForChanged as the timeout between attempts.
        /// </summary>
        public static int DefaultPollingFrequency = 1000;
        public static int DefaultRetries = 10;

        private FileStream fileStream;

        public LockFile(string path) : this(path, DefaultPollingFrequency){}

        public LockFile(string path, int pollingFrequency) : this(path, pollingFrequency, DefaultRetries){}

        public LockFile(string path, int pollingFrequency, int retries)
        {
            if (String.IsNullOrEmpty(path))
                throw new ArgumentException("Cannot be null or empty", "path");

            AcquireLock(path, pollingFrequency, retries);
        }  

        public virtual void Dispose()
        {
            GC.SuppressFinalize(this);

            try
            {
                fileStream.Dispose();
            }
            catch (FileNotFoundException)
            {
            }
        }

        protected virtual void AcquireLock(string path, int waitPeriod, int retries)
        {
            FileSystemWatcher fsw = new FileSystemWatcher(
                Path.GetDirectoryName(path), Path.GetFileName(path));

            int i = retries;

            while (true)
            {
                try
                {
                    // FileShare.None makes any second opener get IOException while this stream is
                    // open. DeleteOnClose removes the file on close, which raises the Deleted
                    // event that other waiters watch for.
                    fileStream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.Write, FileShare.None, 4096, FileOptions.DeleteOnClose);
                }
                catch (IOException)
                {
                    // A negative retry count never reaches the throw. Otherwise each failure
                    // decrements i before testing it: with retries 10, failures one to ten wait
                    // and retry, and the eleventh failure throws.
                    if (retries < 0 || --i >= 0)
                    {
                        // WaitForChanged returns on a deletion or when the timeout elapses,
                        // whichever comes first; with zero or less it waits only for a deletion.
                        if (waitPeriod > 0)
                            fsw.WaitForChanged(WatcherChangeTypes.Deleted, waitPeriod);
                        else
                            fsw.WaitForChanged(WatcherChangeTypes.Deleted);
                    }
                    else
                    {
                        throw new IOException(
                            String.Format("Lock file {0} could not be acquired in {1} attempts", path, retries));
                    }

                    continue;
                }

                break;
            }
        }
    }
}
