/*
 * Moves files to and from a VMware datastore over HTTP and looks up datastores through the VIM
 * service. SearchDatastore and GetAllDatastores go through the VIM SOAP facade and query builders.
 * The byte-array PutFile and GetFile use a WebClient from GetClient, aimed at a /folder URL from
 * GetUri, with datacenter and datastore passed as query parameters. The stream PutFile instead
 * POSTs to a full URL supplied by the caller and reports lease progress through the caller's
 * connector while it sends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Web.Services.Protocols;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Vmware.Vim20;
using Cookie = System.Net.Cookie;
using ManagedObjectReference = Zalvitec.Vmware.Vim20.ManagedObjectReference;
using RetrieveResult = Zalvitec.Vmware.Vim40.RetrieveResult;
using ServicePointManager = System.Net.ServicePointManager;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    internal class VimDatastoreManager
    {
        //Query datastore for specific path
        public static TaskProgressMonitor SearchDatastore(string hostDatastoreBrowserRefId, string datastorePath,
                                                          HostDatastoreBrowserSearchSpec searchSpec, WebServiceConnectionDTO info)
        {
            using (var connector = new VimConnector(info))
            {
                // The browser reference is built from its id alone; type must be
                // "HostDatastoreBrowser" for the server to resolve it.
                var browser = new ManagedObjectReference();
                browser.type = "HostDatastoreBrowser";
                browser.Value = hostDatastoreBrowserRefId;

                var task = VimServiceFacade.SearchDatastoreSubFolders_Task(connector, browser, datastorePath, searchSpec);

                // The connector is disposed when this method returns, so the monitor receives only
                // its ConnectionInfo, not the connector itself.
                return new TaskProgressMonitor(task, "Searching datastore", connector.ConnectionInfo);
            }
        }

        public static void PutFile(byte[] data, WebServiceConnectionDTO connection, string dataCenter, string datastore, string path)
        {
            // The connector is opened only to obtain its session cookie for the upload below.
            using (var connector = new VimConnector(connection))
            {
                using (var client = GetClient(connection, dataCenter, datastore))
                {
                    var uri = GetUri(connection.Host, path);
                    var cookies = connector.Service.CookieContainer.GetCookies(new Uri("https://" + connection.Host));
                    var authCookie = cookies[0];
                    client.Headers.Add(HttpRequestHeader.Cookie, authCookie.ToString());

                    client.UploadData(uri, "PUT", data);
                }
            }
        }

        public static void PutFile(Stream fileStream, VimConnector connector, WebServiceConnectionDTO connection, string path, Zalvitec.Vmware.Vim40.ManagedObjectReference lease, Action<int> progress)
        {
            ulong actualSend = 0;
            ulong totalLength = 0;
            ulong sentPercent = 0;
            
            // The configured value (default 10) is multiplied by 60 * 1000, giving milliseconds as
            // HttpWebRequest.Timeout expects: 10 becomes 600000 ms.
            int timeoutInMinitues = AppConfigHelper.GetValue("VADiskDeploymentTimeout", 10) * 60 * 1000;

            var uri = new Uri(path);
            var wreq = (HttpWebRequest)WebRequest.Create(uri);
            wreq.Method = "POST";
            wreq.Credentials = new NetworkCredential(connection.WebServiceCredentials.User, connection.WebServiceCredentials.Password);
            // With write buffering off and ContentLength set to the stream length, bytes go to the
            // network as they are written instead of being held in memory.
            wreq.AllowWriteStreamBuffering = false;
            wreq.Timeout = timeoutInMinitues;//necessary for large 
            wreq.ContentLength = fileStream.Length;
            var sendStream = wreq.GetRequestStream();

            var buffer = new byte[32767];
            int bytesSent = 0;
            totalLength = (ulong)fileStream.Length;
            DateTime lastLease = DateTime.Now;
            try
            {
                // Reports 0 percent on the lease before any data is sent.
                VimServiceFacade.UpdateLeaseProgess(connector, lease, (int)sentPercent);

                // An empty stream ends this loop at once, so the percent division below never sees
                // a totalLength of zero.
                while ((bytesSent = fileStream.Read(buffer, 0, buffer.Length)) != 0)
                {
                    sendStream.Write(buffer, 0, bytesSent);
                    actualSend += (ulong)bytesSent;
                    // Integer percent, e.g. 32767 sent of 100000 gives 3276700 / 100000 = 32.
                    ulong currentsend = (actualSend * 100) / totalLength;//send as percent
                    if (currentsend != sentPercent)
                    {
                        sentPercent = currentsend;
                        // Progress is raised only when the whole percent changes and stays below
                        // 100. The lease is updated only inside this branch, so with no progress
                        // callback it gets no update after the initial 0.
                        if (sentPercent != 100 && progress != null)
                        {
                            // BeginInvoke runs the callback asynchronously, so a slow handler does
                            // not hold up the upload.
                            progress.BeginInvoke((int)sentPercent, null, null);
                            // Lease updates are throttled to at most one every five seconds,
                            // however often the percent changes.
                            if ((DateTime.Now - lastLease) > new TimeSpan(0, 0, 5))
                            {
                                VimServiceFacade.UpdateLeaseProgess(connector, lease, (int)sentPercent);
                                lastLease = DateTime.Now;
                            }
                        }
                    }
                }
                // Pauses 1.5 seconds after the last write, before the request stream is closed.
                Thread.Sleep(1500);
            }
            finally
            {
                try
                {
                    sendStream.Close();
                }
                catch
                {
                    //because sometimes the stream complains that it is closed or disposed
                }
                //no response is read: end the request, else it holds one of the host's connections (2) and a third upload waits for good
                wreq.Abort();
            }
        }

        public static byte[] GetFile(WebServiceConnectionDTO connection, string dataCenter, string datastore, string path)
        {
            using (var client = GetClient(connection, dataCenter, datastore))
            {
                var uri = GetUri(connection.Host, path);

                var data = client.DownloadData(uri);

                return data;
            }
        }

        protected static Uri GetUri(string host, string path)
        {
            var uri = new Uri(string.Format(
                                  "https://{0}/folder/{1}",
                                  host,
                                  Uri.EscapeDataString(path)));

            return uri;
        }

        /// <summary>
        /// The caller owns the returned client and must dispose it. dcPath and dsName select the
        /// datacenter and datastore that the /folder path is resolved against.
        /// </summary>
        protected static WebClient GetClient(WebServiceConnectionDTO info, string dataCenter, string dataStore)
        {
            var client = new WebClient
                             {
                                 Credentials = new NetworkCredential(info.WebServiceCredentials.User, info.WebServiceCredentials.Password),
                                 Headers =
                                     {
                                         {
                                             HttpRequestHeader.ContentType, "application/octet-stream"
                                         }
                                     },
                                 QueryString =
                                     {
                                         { "dcPath", Uri.EscapeDataString(dataCenter) },
                                         { "dsName", Uri.EscapeDataString(dataStore) }
                                     }
                             };

            return client;
        }

        /// <summary>
        /// Returns a list of datastores a given set of VMware credentials can access
        /// </summary>
        /// <param name="connectionInfo"></param>
        /// <returns></returns>
        public static List<DatastoreDTO> GetAllDatastores(WebServiceConnectionDTO connectionInfo)
        {
            var datastoreDTOs = new List<DatastoreDTO>();

            QueryBuilder datastoreQuery = new DatastoreQueryBuilder(connectionInfo);
            QueryShop.Construct(datastoreQuery);
            VirtualizationDTO[] result = datastoreQuery.ExecuteQuery();

            foreach (VirtualizationDTO virtualizationDTO in result)
            {
                var datastore = virtualizationDTO as DatastoreDTO;
                if (datastore != null)
                {
                    // Deduplicates by UUID and keeps the first DTO seen for each one. Results that
                    // are not DatastoreDTO are skipped.
                    if (!datastoreDTOs.Exists(d => d.UUID == datastore.UUID)) datastoreDTOs.Add(datastore);
                }
            }

            return datastoreDTOs;
        }
    }
}
