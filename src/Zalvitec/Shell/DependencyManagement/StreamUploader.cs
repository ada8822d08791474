/*
 * Uploads text, a TextReader or a stream to a remote path over SFTP connections obtained from the
 * IShell, retrying on SFTP errors. Text and readers are first copied into an in-memory stream.
 * Each attempt opens its own connection and disconnects it afterwards. Dispose drops the shell
 * reference, so an uploader cannot send after it has been disposed.
 */
using System;
using System.IO;
using Zalvitec.Common;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Jscape.Sftp;


namespace Zalvitec.Shell.DependencyManagement
{
    public sealed class StreamUploader : IDisposable
    {
        private IShell shell;

        public StreamUploader(IShell shell)
        {
            if (shell == null)
                throw new ArgumentNullException("shell");

            this.shell = shell;
        }

        #region IDispose Pattern
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
            Dispose(true);
        }

        ~StreamUploader()
        {
            Dispose(false);
        }
        #endregion

        /// <summary>
        /// Each char is cast to a byte, keeping only its low eight bits; 'é' (U+00E9) becomes 0xE9,
        /// and characters above U+00FF change value. Only the first n converted bytes of each block
        /// are written, and the result is rewound for reading.
        /// </summary>
        private static Stream ConvertTextReaderToStream(TextReader reader)
        {
            char[] buffer = new char[64 * 1024];
            int n;
            MemoryStream stream = new MemoryStream();
            Converter<char, byte> converter = (c) => (byte)c;

            while ((n = reader.ReadBlock(buffer, 0, buffer.Length)) > 0)
            {
                byte[] sourceData = Array.ConvertAll(buffer, converter);
                stream.Write(sourceData, 0, n);
            }

            stream.Position = 0;
            return stream;
        }

        public void Upload(string text, string remotePath, Boolean append)
        {
            Upload(new StringReader(text), remotePath, append);
        }

        public void Upload(TextReader reader, string remotePath, Boolean append)
        {
            Upload(ConvertTextReaderToStream(reader), remotePath, append);
        }

        public void Upload(Stream dataToSend, string remotePath, Boolean append)
        {
            Logger.Get().EnterMethod();
            try
            {
                Logger.Get().WriteDebug("remotePath = {0}", remotePath);
                // The retry limit comes from the StreamUploaderRetry setting, 10 by default. With
                // a limit of 3, attempts 1 and 2 that throw SftpException rewind the stream and
                // retry, and a third failure raises ToolUploadException. Any other exception ends
                // the loop at once. A limit of 0 or less still makes one attempt.
                int maxRetryCount = AppConfigHelper.GetValue("StreamUploaderRetry", 10);
                int i = 0;
                do
                {
                    try
                    {
                        i++;
                        SendStream(dataToSend, remotePath);
                        break;
                    }
                    catch (SftpException ex)
                    {
                        Logger.Get().WriteError(ex);
                        if (i >= maxRetryCount)
                            throw new ToolUploadException(remotePath);
                        dataToSend.Position = 0;
                    }
                    finally
                    {
                        Logger.Get().WriteDebug("[TaskLog] - StreamUploader.Upload - upload attempt " + i + " completed).");
                    }
                } while (i < maxRetryCount);
            }
            finally
            {
                Logger.Get().LeaveMethod();
            }
        }

        private void SendStream(Stream source, string remotePath)
        {
            using (var tracer = new Tracer())
            {
                Logger.Get().WriteDebug("source length = {0}", source.Length);

                using (Sftp conn = shell.GetSftpConnection())
                {
                    try
                    {
                        // A still-connected connection is disconnected in the finally block, and
                        // the using block then disposes it.
                        conn.UploadStream (source, remotePath);
                    } finally {
                        if (conn != null && conn.IsConnected)
                                conn.Disconnect();
                    }
                }
            }
        }

        private void Dispose(bool disposing)
        {
            this.shell = null;
        }
    }
}
