// Stands in for an ESX host's HTTP file access, as the stand-in vCenter's callers use it: the NFC upload of an imported
// OVF's disks (the lease's device URLs, here http://<host>:8904/nfc/<lease>/disk-<n>.vmdk, which the caller POSTs the
// disk to) and the datastore file access https://<host>/folder/<path>?dsName=<datastore> (a PUT, through WebClient).
// Both write the file under the datastore's folder on this machine (/vmfs/volumes/<uuid>/...).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using V = Zalvitec.Vmware.Vim50;

namespace Zalvitec.Vmware.StandIn
{
    internal sealed partial class VCenter
    {
        // the guest address of an imported VM (the deployed appliance): the appliance stand-in (build/appliance.sh)
        const string ApplianceAddress = "127.0.0.3";
        // one listener an address: the vCenter's, or a host's reached directly (its own ESX host connection)
        static readonly Dictionary<string, HttpListener> _nfc = new Dictionary<string, HttpListener>();

        /// <summary>The local file of a datastore path ("[ds] dir/file").</summary>
        string LocalFile(string dsPath)
        {
            var ds = All("Datastore").First(x => x.Name == DsName(dsPath));
            return ((string)ds["summary.url"]).Substring("ds://".Length) + dsPath.Substring(dsPath.IndexOf(']') + 1).Trim();
        }

        static void Store(Stream from, string file)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // each part written through at once: the caller may leave the request open after its last bytes (the length
            // it gives is the whole OVA's)
            using (var to = new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
            {
                var buffer = new byte[81920];
                for (int n; (n = from.Read(buffer, 0, buffer.Length)) > 0; to.Flush()) to.Write(buffer, 0, n);
            }
        }

        void StartFileAccess()
        {
            string address = _agent == null ? _address : (string)_agent["_ip"];
            if (_nfc.ContainsKey(address)) return;
            WebRequest.RegisterPrefix("https://" + address + "/folder/", new FolderRequestCreator());
            var nfc = _nfc[address] = new HttpListener();
            nfc.Prefixes.Add("http://" + address + ":8904/nfc/");
            nfc.Start();
            new Thread(() =>
            {
                while (true)
                {
                    var ctx = nfc.GetContext();
                    string[] parts = ctx.Request.Url.AbsolutePath.Split('/'); // "", "nfc", lease, "disk-<n>.vmdk"
                    string file;
                    lock (Gate)
                    {
                        var vm = Find(((V.ManagedObjectReference)Find(parts[2])["_vm"]).Value);
                        var disk = Disks(Config(vm)).ElementAt(int.Parse(parts[3].Substring(5, parts[3].Length - 10)));
                        file = LocalFile(Flat(((V.VirtualDeviceFileBackingInfo)disk.backing).fileName));
                    }
                    // read at once (a thread of its own): the caller breaks the connection soon after its last bytes
                    new Thread(() =>
                    {
                        try { Store(ctx.Request.InputStream, file); ctx.Response.Close(); } catch (Exception) { }
                    }) { IsBackground = true }.Start();
                }
            }) { IsBackground = true }.Start();
        }

        sealed class FolderRequestCreator : IWebRequestCreate
        {
            public WebRequest Create(Uri uri) => new FolderRequest(uri);
        }

        sealed class FolderRequest : WebRequest
        {
            readonly Uri _uri;
            readonly MemoryStream _body = new MemoryStream();
            public FolderRequest(Uri uri) { _uri = uri; }
            public override Uri RequestUri => _uri;
            public override string Method { get; set; } = "GET";
            public override WebHeaderCollection Headers { get; set; } = new WebHeaderCollection();
            public override long ContentLength { get; set; }
            public override string ContentType { get; set; }
            public override ICredentials Credentials { get; set; }
            public override int Timeout { get; set; }
            public override IWebProxy Proxy { get; set; }
            public override Stream GetRequestStream() => _body;

            public override WebResponse GetResponse()
            {
                string ds = _uri.Query.TrimStart('?').Split('&').Select(kv => kv.Split('=')).First(kv => kv[0] == "dsName")[1];
                string path = "[" + Uri.UnescapeDataString(Uri.UnescapeDataString(ds)) + "] " + Uri.UnescapeDataString(_uri.AbsolutePath.Substring("/folder/".Length));
                string file;
                lock (Gate) file = _instance.LocalFile(path);
                Store(new MemoryStream(_body.ToArray()), file);
                return new FolderResponse();
            }
        }

        sealed class FolderResponse : WebResponse
        {
            public override long ContentLength { get => 0; set { } }
            public override WebHeaderCollection Headers => new WebHeaderCollection();
            public override Stream GetResponseStream() => new MemoryStream();
        }
    }
}
