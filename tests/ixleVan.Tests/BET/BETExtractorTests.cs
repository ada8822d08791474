using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using Zalvitec.Shell.DependencyManagement;
using Xunit;

namespace ixleVan.Tests.BET
{
    public class BETExtractorTests
    {
        [Fact]
        public void VirtualRecoveryPathExtractsThePackageIntoTheFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "betx-" + Guid.NewGuid().ToString("N"));
            try
            {
                // BETExtractor -VR <dir>, through the program's own Main
                Type program = Assembly.Load("BETExtractor").GetType("BETExtractor.Program", true);
                program.GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)
                       .Invoke(null, new object[] { new[] { "-VR", dir } });

                var package = new Zalvitec.BET.Packages.Wrappers.IxlevanCygwinPackage(dir);
                Assert.True(package.Metadata.FileCount > 0);
                foreach (string digest in package.Metadata.Keys)
                {
                    var file = new FileInfo(Path.Combine(package.RemoteInstalledPath, package.Metadata[digest].Replace('\\', Path.DirectorySeparatorChar)));
                    Assert.True(file.Exists, file.FullName);
                    Assert.Equal(digest, package.Metadata.KeyGenerator.CreateKey(file));
                }
            }
            finally
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ZipPackageExtractsEveryEntry()
        {
            string dir = Path.Combine(Path.GetTempPath(), "zippkg-" + Guid.NewGuid().ToString("N"));
            var packed = new MemoryStream();
            using (var gzip = new GZipStream(packed, CompressionMode.Compress, true))
            {
                foreach (var entry in new[] { "a\\one.sh", "b\\c\\two.sh", "three.sh" })
                {
                    byte[] name = Encoding.ASCII.GetBytes(entry), body = Encoding.ASCII.GetBytes("echo " + entry);
                    gzip.Write(BitConverter.GetBytes(name.Length), 0, 4);
                    gzip.Write(name, 0, name.Length);
                    gzip.Write(BitConverter.GetBytes(body.Length), 0, 4);
                    gzip.Write(body, 0, body.Length);
                }
            }
            packed.Position = 0;
            try
            {
                ZipPackage.Deserialize(packed, dir);

                Assert.Equal("echo b\\c\\two.sh", File.ReadAllText(Path.Combine(dir, "b", "c", "two.sh")));
                Assert.Equal(3, Directory.GetFiles(dir, "*.sh", SearchOption.AllDirectories).Length);
            }
            finally
            {
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            }
        }
    }
}
