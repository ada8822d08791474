using System;
using System.IO;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    [Flags]
    public enum CopyFileOptions
    {
        None = 0x0,
        FailIfDestinationExists = 0x1,
        Restartable = 0x2,
        AllowDecryptedDestination = 0x8
    }

    public delegate CopyFileCallbackAction CopyFileCallback(FileInfo source, FileInfo destination, object state, long totalFileSize, long totalBytesTransferred);

    /// <summary>
    /// Copies a file in blocks, calling back after each block with the progress; the callback can cancel (the partial
    /// destination is deleted), stop (kept) or ask to be called no more.
    /// </summary>
    public static class FileCopy
    {
        private const int BlockSize = 1024 * 1024;

        public static void CopyFile(FileInfo source, FileInfo destination, CopyFileOptions options, CopyFileCallback callback)
        {
            CopyFile(source, destination, options, callback, null);
        }

        public static void CopyFile(FileInfo source, FileInfo destination, CopyFileOptions options, CopyFileCallback callback, object state)
        {
            if ((options & CopyFileOptions.FailIfDestinationExists) != 0 && destination.Exists)
                throw new IOException(string.Format("The file '{0}' exists.", destination.FullName));

            long total = source.Length;
            long copied = 0;
            bool cancelled = false;
            var buffer = new byte[BlockSize];
            using (FileStream input = source.OpenRead())
            using (FileStream output = new FileStream(destination.FullName, FileMode.Create, FileAccess.Write))
            {
                CopyFileCallbackAction action = callback == null ? CopyFileCallbackAction.Quiet : callback(source, destination, state, total, copied);
                int read;
                while (action != CopyFileCallbackAction.Cancel && action != CopyFileCallbackAction.Stop
                       && (read = input.Read(buffer, 0, buffer.Length)) > 0)
                {
                    output.Write(buffer, 0, read);
                    copied += read;
                    if (action != CopyFileCallbackAction.Quiet)
                        action = callback(source, destination, state, total, copied);
                }
                cancelled = action == CopyFileCallbackAction.Cancel;
            }

            if (cancelled)
            {
                destination.Delete();
                throw new OperationCanceledException(string.Format("The copy of '{0}' was cancelled.", source.FullName));
            }
            destination.LastWriteTimeUtc = source.LastWriteTimeUtc;
        }
    }
}
