using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Vim40 = Zalvitec.Vmware.Vim40;

namespace ixleVan.Tests.Inventory
{
    /// <summary>
    /// A disk uploaded to a host's NFC URL under an import lease, as the appliance deployment uploads it.
    /// </summary>
    public class DatastoreUploadTests
    {
        // Uploads under a lease the vCenter no longer has (its progress update fails): each fails at once, and a
        // failed one does not keep one of the host's two connections, so the third still gets one.
        [Fact]
        public void PutFile_FailedUploads_LeaveTheHostsConnectionsFree()
        {
            var host = new TcpListener(IPAddress.Loopback, 0);
            host.Start();
            try
            {
                var connection = new VcConnectionDTO("127.0.0.1", new WebServiceCredentialsDTO("root", "vmware", 1, 443));
                var putFile = typeof(VimConnector).Assembly.GetType("Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.VimDatastoreManager")
                    .GetMethod("PutFile", new[] { typeof(Stream), typeof(VimConnector), typeof(WebServiceConnectionDTO), typeof(string), typeof(Vim40.ManagedObjectReference), typeof(Action<int>) });
                string url = "http://127.0.0.1:" + ((IPEndPoint)host.LocalEndpoint).Port + "/nfc/52a1/disk-0.vmdk";
                var lease = new Vim40.ManagedObjectReference { type = "HttpNfcLease", Value = "session[52a1]" };
                using (var connector = new VimConnector(connection, "4.0"))
                {
                    for (int i = 1; i <= 3; i++)
                    {
                        Exception failed = null;
                        var upload = new Thread(() =>
                        {
                            try { putFile.Invoke(null, new object[] { new MemoryStream(new byte[65536]), connector, connection, url, lease, null }); }
                            catch (Exception e) { failed = e.InnerException; }
                        }) { IsBackground = true };
                        upload.Start();
                        Assert.True(upload.Join(TimeSpan.FromSeconds(30)), "upload " + i + " waits for a connection to the host");
                        Assert.Equal("System.Web.Services.Protocols.SoapException", failed?.GetType().FullName);
                    }
                }
            }
            finally
            {
                host.Stop();
            }
        }
    }
}
