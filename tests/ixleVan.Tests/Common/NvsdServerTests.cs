using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;
using Zalvitec.NVSD;

namespace ixleVan.Tests.Common
{
    public class NvsdServerTests
    {
        /// <summary>
        /// A folder whose listing fails (nothing answers on the server's port) fails its restore with an error that
        /// names the folder.
        /// </summary>
        [Fact]
        public void RestoreFolder_ListingFails_NamesTheFolder()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string destination = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

            var server = new NvsdServer("127.0.0.1", port, "admin", "admin");
            var error = Assert.Throws<IOException>(() => server.Restore(new NvsdFolder { Name = "vm01", FullName = "/repo/vm01" }, destination));

            Assert.Contains("/repo/vm01", error.Message);
            Directory.Delete(destination, true);
        }
    }
}
