using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Services;
using Zalvitec.ixleVan.FileLevelRestore;

namespace ixleVan.Tests.Catalog
{
    public class FileLevelRestoreTests
    {
        /// <summary>
        /// F1: a save point's disk (a raw ext2 image in the repository's folder, as the backup tool writes it) mounted as
        /// the file-level restore window mounts it (WindowsFLRService over the FLR controller and the USDI stand-in),
        /// browsed, and one file restored by the restorer the window runs: it has the same bytes; unmounting takes the
        /// volume's files away.
        /// </summary>
        [Fact]
        public void MountSavePointDisk_RestoreOneFile_TheFileHasTheSameBytes()
        {
            string work = Path.Combine(Path.GetTempPath(), "flr-" + Guid.NewGuid().ToString("N"));
            string files = Path.Combine(work, "files");
            byte[] bytes = Enumerable.Range(0, 5000).Select(i => (byte)(i * 7)).ToArray();
            Directory.CreateDirectory(Path.Combine(files, "docs"));
            File.WriteAllBytes(Path.Combine(files, "docs", "report.bin"), bytes);
            Directory.CreateDirectory(Path.Combine(work, "repo", "vm"));
            using (Process mke2fs = Process.Start("mke2fs", string.Format("-q -t ext2 -d \"{0}\" \"{1}\" 1M", files, Path.Combine(work, "repo", "vm", "FLAT0001"))))
                mke2fs.WaitForExit();
            try
            {
                using (var flr = new WindowsFLRService())
                {
                    // the repository specification as the service gives it (an SFTP repository on this machine)
                    flr.Mount("FLAT0001", string.Empty, "osftp:127.0.0.1:2222:30:" + Path.Combine(work, "repo"), "vm", Guid.NewGuid());
                    var volume = flr.GetVolumes("FLAT0001").Single();
                    flr.SetMountPath(volume, "FLAT0001", 0);
                    string mounted = volume.MountPath.TrimEnd('\\');
                    Assert.Equal(new[] { "docs" }, Directory.GetDirectories(mounted).Select(Path.GetFileName).Where(d => d != "lost+found"));

                    string restored = Path.Combine(work, "restored");
                    Directory.CreateDirectory(restored);
                    var restorer = new FileLevelRestorerThreaded(Path.Combine(mounted, "docs", "report.bin"), restored, "report.bin", false);
                    var done = new ManualResetEvent(false);
                    SourceDestinationEventArgs result = null;
                    restorer.CopyComplete += (s, e) => { result = e; done.Set(); };
                    restorer.Start();
                    Assert.True(done.WaitOne(30000), "The restore did not finish");
                    Assert.Equal(SourceDestinationEventArgs.FLRStatus.Success, result.Status);
                    Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(restored, "report.bin")));

                    flr.UnmountAll();
                    Assert.False(Directory.Exists(mounted));
                }
            }
            finally
            {
                Process.Start("chmod", "-R u+w \"" + work + "\"").WaitForExit();
                Directory.Delete(work, true);
            }
        }
    }
}
