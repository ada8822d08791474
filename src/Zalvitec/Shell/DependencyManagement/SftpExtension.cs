/*
 * Rewinds the stream, reads its full length into one byte array and uploads that array to the
 * target path, so the stream must be seekable.
 */
using System.IO;
using Jscape.Sftp;

namespace Zalvitec.Shell.DependencyManagement
{
    static class SftpExtension
    {
        public static void UploadStream(this Sftp sftp, Stream source, string targetPath)
        {
            source.Position = 0;
            byte[] buffer = new byte[source.Length];
            source.Read(buffer, 0, buffer.Length);
            sftp.Upload(buffer, targetPath);
        }
    }
}
