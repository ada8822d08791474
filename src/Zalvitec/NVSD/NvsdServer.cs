/*
 * Talks to a storage server over HTTP with Digest authentication. It reads statistics, uses WebDAV
 * verbs to check, create, delete and list remote folders, and copies remote files and folder trees
 * to local disk. Each remote call builds its own request from Host, Port, Username and Password,
 * and GetUri turns a slash path into an escaped URI. Statistics are downloaded into a temporary
 * INI file, read with the Win32 profile API, then deleted. Folder restores walk the tree by
 * calling GetChildren and then RestoreFile or RestoreFolder for each entry, and
 * CombineWithinFolder keeps every local target inside the chosen destination.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Xml;

using Zalvitec.Common;
using Zalvitec.Win32;
using System.IO;
using System.Web;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Localization.Properties;
using System.Text;
using System.Runtime.Serialization;

namespace Zalvitec.NVSD
{
    /// <summary>
    /// Holds no open connection; every public method sends a fresh request, so instances can be
    /// reused for any number of calls.
    /// </summary>
    public class NvsdServer
    {
        #region Constants

        /// <summary>
        /// Section names are passed unchanged to the INI reader; only this one selects the disk
        /// storage stats file, and every other section is looked up in the global file.
        /// </summary>
        public const string STATS_SECTION_DISKSTORAGE = "SmartDisk:Disk Storage";
        public const string STATS_SECTION_RASCONTROLLER = "SmartDisk:RAS Controller";
        public const string STATS_SECTION_DEDUPE = "Dedupe:StatSubSys";
        
        /// <summary>
        /// Filled with host, port and an already escaped path that starts with a slash.
        /// </summary>
        private const string PATH_URI = "http://{0}:{1}{2}";

        #endregion

        #region Fields

        /// <summary> Stats URI's</summary>
        private static Dictionary<StatusUriType, string> _statsUris;

        /// <summary> Containers that are never listed </summary>
        private static HashSet<string> _ignoredContainers;

        #endregion

        #region Properties

        /// <summary> Host name (FQDN or IP)</summary>
        public string Host { get; private set; }
        /// <summary> HTTP Port </summary>
        public int Port { get; private set; }
        /// <summary> Username </summary>
        public string Username { get; private set; }
        /// <summary> Password </summary>
        public string Password { get; private set; }
        /// <summary> Read timeout </summary>
        public int Timeout { get; private set; }

        #endregion

        #region Setup

        /// <summary>
        /// Only stores the values; nothing is checked or contacted until a method is called.
        /// </summary>
        public NvsdServer(string nvsdHost, int port, string username, string password)
        {
            Host = nvsdHost;
            Port = port;
            Username = username;
            Password = password;
            // The configured value is multiplied by 1000 because RestoreFile assigns Timeout to
            // ReadWriteTimeout, which is in milliseconds; for example 10 becomes 10000.
            Timeout = AppConfigHelper.GetValue("NvsdFlrReadTimeout", 10) * 1000;
        }

        static NvsdServer()
        {
            // GetChildren compares each decoded href against this set by exact, case-sensitive
            // string match.
            _ignoredContainers = new HashSet<string>() { "proc", ".", ".." };
            _statsUris = new Dictionary<StatusUriType, string>();
            // Both entries are format strings with host and port placeholders, filled in by
            // RefreshStats.
            _statsUris[StatusUriType.Global] = "http://{0}:{1}/proc/stats.stnz";
            _statsUris[StatusUriType.DiskStorage] = "http://{0}:{1}/proc/diskmanager/diskstorage/stats.stnz";
        }

        #endregion

        #region Public Methods

        public string GetStatsValue(string section, string key)
        {
            // Picks which remote stats file to download; an unknown section silently falls back to
            // the global file.
            StatusUriType statusType = (section == STATS_SECTION_DISKSTORAGE) ? StatusUriType.DiskStorage : StatusUriType.Global;
            
            string fileName = string.Empty;
            try
            {
                // A download failure here is not caught by the inner handler and propagates to the
                // caller; the finally block still runs, and with fileName still empty File.Exists
                // is false.
                fileName = RefreshStats(statusType);
                try
                {
                    StringBuilder s = new StringBuilder(256);
                    // Reads at most 256 characters, so a longer value comes back truncated; a
                    // value that is literally "notfound" is treated the same as a missing key.
                    Library.GetPrivateProfileString(section, key, "notfound", s, 256, fileName);

                    if (s.ToString() == "notfound")
                    {
                        // Thrown only to reach the catch below, so callers get null and a log
                        // entry instead of this exception.
                        throw new NvsdServerException(NvsdServerException.NvsdStatus.StatsError);
                    }

                    return s.ToString();
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError(ex);
                    return null;
                }
            }
            finally
            {
                // Deletes the temporary INI file on every path, so each call downloads the stats
                // afresh.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
        }

        /// <summary>
        /// Any successful PROPFIND counts as existing; only a 404 response yields false, and every
        /// other failure, including timeouts and authentication errors, is rethrown.
        /// </summary>
        public bool FolderExists(string path)
        {
            CredentialCache creds = new CredentialCache();
            Uri uri = GetUri(path);
            creds.Add(uri, "Digest", new NetworkCredential(Username, Password));
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(uri);
            request.Credentials = creds;
            request.Method = "PROPFIND";
            request.ContentLength = 0;

            try
            {
                using (request.GetResponse()) { return true; }
            }
            catch (WebException e)
            {
                var response = (HttpWebResponse) e.Response;
                if (response != null && response.StatusCode == HttpStatusCode.NotFound)
                {
                    return false;
                }

                throw;
            }
        }

        // creates all necessary dirs in the given path
        public void CreateFolder(string path)
        {
            // Sends one MKCOL for the whole path; a non-success status makes GetResponse throw a
            // WebException, which is not caught here.
            CredentialCache creds = new CredentialCache();
            Uri uri = GetUri(path);
            creds.Add(uri, "Digest", new NetworkCredential(Username, Password));
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(uri);
            request.Credentials = creds;
            request.Method = "MKCOL";
            request.ContentLength = 0;

            using (request.GetResponse()) { }
        }

        public void DeleteFileOrFolder(string path)
        {
            // The same verb is used for files and folders; the server decides what it removes, and
            // error statuses surface as WebException.
            CredentialCache creds = new CredentialCache();
            Uri uri = GetUri(path);
            creds.Add(uri, "Digest", new NetworkCredential(Username, Password));
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(uri);
            request.Credentials = creds;
            request.Method = "DELETE";
            request.ContentLength = 0;

            using (request.GetResponse()) { }
        }

        /// <summary>
        /// Returns the direct entries reported by PROPFIND, or null when the request fails with a
        /// WebException. In flrMode the ".metadata" collections are listed as folders so they can
        /// be browsed; otherwise they are returned as files.
        /// </summary>
        public List<NvsdFileSystemEntity> GetChildren(string path, bool flrMode)
        {
            List<NvsdFileSystemEntity> ret = new List<NvsdFileSystemEntity>();

            CredentialCache creds = new CredentialCache();
            Uri uri = GetUri(path);

            creds.Add(uri, "Digest", new NetworkCredential(Username, Password));
            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(uri);
            request.Credentials = creds;
            request.Method = "PROPFIND";
            request.ContentLength = 0;

            try
            {
                using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
                {
                    XmlDocument doc = new XmlDocument();
                    // Keeps the parser from fetching external DTDs or entities named in the
                    // response.
                    doc.XmlResolver = null;
                    doc.Load(response.GetResponseStream());
                    XmlNamespaceManager nsmgr = new XmlNamespaceManager(doc.NameTable);
                    nsmgr.AddNamespace("D", "DAV:");
                    nsmgr.AddNamespace("Q", "http://nvsd.example/nvsd");

                    // Numbers volume folders in the order the server lists them, starting at 1.
                    int volumeCounter = 0;
                    XmlNodeList responseCollection = doc.SelectNodes("//D:response", nsmgr);
                    foreach (XmlNode responseNode in responseCollection)
                    {
                        XmlNode hrefNode = responseNode["D:href"];
                        if (hrefNode != null)
                        {
                            // The decoded href is compared with the raw path argument, so the
                            // folder itself is skipped only when both are written the same way.
                            string name = HttpUtility.UrlDecode(hrefNode.InnerText);
                            // Don't add the folder we're listing or ignored Containers (".", "..", "proc") to the list
                            if ((name == path) || _ignoredContainers.Contains(name)) 
                            { 
                                continue; 
                            }

                            // For example, path "/data" and name "a.txt" give "/data/a.txt", while
                            // the root "/" gives "/a.txt" without a doubled slash.
                            string fullName = (path == "/") ? string.Format("/{0}", name) : string.Format("{0}/{1}", path, name);
                            
                            // Determine if it is a file or folder:
                            XmlNode collectionNode = responseNode.SelectSingleNode(".//D:collection", nsmgr);

                            // not a collection == a file
                            if (collectionNode == null)
                            {
                                string size = GetFileSize(responseNode, nsmgr);
                                DateTime? lastModified = GetFileLastModificationTime(responseNode, nsmgr);

                                ret.Add(new NvsdFile { Name = name, FullName = fullName, Size = size, LastModifiedTime = lastModified });
                            }
                            // folder
                            else
                            {
                                // && binds tighter than ||, so a collection becomes a file either
                                // when not in flrMode and its name ends in ".metadata", or, in any
                                // mode, when it ends in ".zip" or ".tar" ignoring case; these
                                // entries carry no Size or timestamp.
                                if (!flrMode && name.EndsWith(".metadata") || (name.ToLower().EndsWith(".zip") || name.ToLower().EndsWith(".tar")))
                                {
                                    ret.Add(new NvsdFile { Name = name, FullName = fullName });
                                }
                                else if (path.EndsWith(".metadata/volumes"))
                                {
                                    // Children of a ".metadata/volumes" path get display names
                                    // such as "Volume 1", "Volume 2", while FullName keeps the
                                    // real remote path for later calls.
                                    ret.Add(new NvsdFolder { Name = string.Format("Volume {0}", ++volumeCounter), FullName = fullName });
                                }
                                else
                                {
                                    ret.Add(new NvsdFolder { Name = name, FullName = fullName });
                                }
                            }
                        }
                    }

                    return ret;
                }
            }
            catch (WebException e)
            {
                // Only WebException is handled; malformed XML or other errors still propagate to
                // the caller.
                Logger.Get().WriteError(e);

                // if path doesn't exist, disk storage responds with an error page.
                return null;
            }
        }

        /// <summary>
        /// Makes two separate stats downloads, one for the status and one for the space value. A
        /// null from GetStatsValue, meaning a missing key or a read failure, becomes Unknown.
        /// </summary>
        public long GetFreeSpace()
        {
            string status = GetStatsValue(STATS_SECTION_DISKSTORAGE, "Space.Staging.Status");
            if (string.IsNullOrEmpty(status)) { throw new NvsdServerException(NvsdServerException.NvsdStatus.Unknown); }

            if (status == "Unlicensed") { throw new NvsdServerException(NvsdServerException.NvsdStatus.NotLicensed); }
            if (status == "Full") { throw new NvsdServerException(NvsdServerException.NvsdStatus.StagingFull); }

            // Get Available. example: "7393267814400,18439090176"; get first section of that string
            string available = GetStatsValue(STATS_SECTION_DISKSTORAGE, "Space.Staging.Available");
            if (string.IsNullOrEmpty(available)) { throw new NvsdServerException(NvsdServerException.NvsdStatus.Unknown); }

            try
            {
                // Takes the text before the first comma: "7393267814400,18439090176" has its comma
                // at index 13, giving "7393267814400". With no comma IndexOf returns -1, Substring
                // throws, and the catch turns that into StatsError.
                string firstAvailable = available.Substring(0, available.IndexOf(','));
                return Convert.ToInt64(firstAvailable);
            }
            catch(Exception)
            {
                throw new NvsdServerException(NvsdServerException.NvsdStatus.StatsError);
            }
        }

        /// <summary>
        /// For a file item, destinationFolder is used as the full local file path, not a folder.
        /// For a folder item, a subfolder named after the item is created inside it. A null item
        /// does nothing.
        /// </summary>
        public void Restore(NvsdFileSystemEntity item, string destinationFolder)
        {
            if (item == null)
            {
                return;
            }
            if (item is NvsdFile)
            {
                this.RestoreFile(item as NvsdFile, destinationFolder);
            }
            else
            {
                this.RestoreFolder(item as NvsdFolder, destinationFolder);
            }
        }

        /// <summary>
        /// Returns a dotted decimal version string given a five-digit version identifier (i.e. 10604 -> 1.6.4)
        /// </summary>
        public static string GetDottedDecimalVersion(int nvsdVersion)
        {
            try
            {
                string nvsdVersionString = nvsdVersion.ToString();
                // Accepts exactly five digits: one for major and two each for minor and patch. Six
                // digits or a negative number do not match and give null.
                Match m = Regex.Match(nvsdVersionString, @"^(?<major>\d)(?<minor>\d{2})(?<patch>\d{2})$");
                if (m.Success)
                {
                    // Converting to Int16 drops the leading zeros, so "06" prints as 6: 10604
                    // becomes "1.6.4" and 20110 becomes "2.1.10".
                    return string.Format("{0}.{1}.{2}", Convert.ToInt16(m.Groups["major"].Value), Convert.ToInt16(m.Groups["minor"].Value), Convert.ToInt16(m.Groups["patch"].Value));
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the path of a new local file holding the raw response body; GetStatsValue
        /// deletes it when done.
        /// </summary>
        private string RefreshStats(StatusUriType statusUriType)
        {

            CredentialCache creds = new CredentialCache();
            var uriAsString = string.Format(_statsUris[statusUriType], Host, Port);
            Uri uri = new Uri(uriAsString);
            creds.Add(uri, "Digest", new NetworkCredential(Username, Password));

            Logger.Get().WriteDebug("NvsdServer.RefreshStats(): {0}", uriAsString);

            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(uri);
            request.Credentials = creds;
            using (WebResponse response = request.GetResponse())
            {
                // Build a byte stream from the response
                Stream s = response.GetResponseStream();

                // GetTempFileName creates an empty file. It is deleted here and its name reused
                // with ".ini" added, since only the extended name is written and later removed.
                string tempName = Path.GetTempFileName();
                File.Delete(tempName);
                string fileName = tempName + ".ini";
                // OpenWrite does not truncate, but the ".ini" name has only just been derived from
                // a fresh temp name.
                using (Stream fs = File.OpenWrite(fileName))
                {
                    byte[] block = new byte[8192];
                    int bytesRead;
                    while ((bytesRead = s.Read(block, 0, block.Length)) > 0)
                    {
                        fs.Write(block, 0, bytesRead);
                    }
                }

                return fileName;
            }
        }

        private Uri GetUri(string path)
        {
            // Escapes each segment separately so the slashes stay as separators: "/a b/c" splits
            // into "", "a b" and "c" and rejoins as "/a%20b/c".
            string[] pathChain = path.Split('/');
            for (int i = 0; i < pathChain.Length; i++)
            {
                pathChain[i] = Uri.EscapeDataString(pathChain[i]);
            }
            string escapedPath = string.Join("/", pathChain);

            // Adds a leading slash for relative input, so "x" becomes "/x". An empty path has no
            // first character and throws IndexOutOfRangeException here.
            if (escapedPath[0] != '/')
            {
                escapedPath = string.Format("/{0}", escapedPath);
            }
            escapedPath.TrimEnd('/');

            var uriAsString = string.Format(PATH_URI, Host, Port, escapedPath);
            return new Uri(uriAsString);
        }

        /// <summary>
        /// Returns the content length formatted by ByteConverter, or an empty string when the
        /// property is missing or not a number.
        /// </summary>
        private static string GetFileSize(XmlNode responseNode, XmlNamespaceManager xmlNsMgr)
        {
            try
            {
                XmlNode sizeNode = responseNode.SelectSingleNode(".//D:getcontentlength", xmlNsMgr);
                long size = Convert.ToInt64(sizeNode.InnerText);
                return Zalvitec.Common.Utilities.ByteConverter.ConvertBytes(size.ToString());
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns null instead of throwing when the timestamp is absent or cannot be parsed.
        /// </summary>
        private static DateTime? GetFileLastModificationTime(XmlNode responseNode, XmlNamespaceManager xmlNsMgr)
        {
            try
            {
                XmlNode timestampNode = responseNode.SelectSingleNode(".//D:getlastmodified", xmlNsMgr);

                // <getlastmodified>Wed, 05 Jan 2011 19:18:58 GMT</getlastmodified> for example
                DateTime modificationTime = DateTime.Parse(timestampNode.InnerText);
                return modificationTime;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// destination must be a full file path. An existing file there is overwritten, because
        /// FileMode.Create truncates it.
        /// </summary>
        private void RestoreFile(NvsdFile nvsdFile, string destination)
        {
            string path = nvsdFile.FullName;

            CredentialCache creds = new CredentialCache();
            Uri uri = GetUri(path);
            creds.Add(uri, "Digest", new NetworkCredential(Username, Password));

            HttpWebRequest request = (HttpWebRequest)HttpWebRequest.Create(uri);
            request.Credentials = creds;
            request.Method = "GET";
            request.ContentLength = 0;
            // Limits each read from the response stream. It does not limit the initial
            // GetResponse, which keeps the request's default Timeout.
            request.ReadWriteTimeout = Timeout;
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            {
                // Turns any non-200 success status into a plain Exception carrying the server's
                // status text.
                if (response.StatusCode != HttpStatusCode.OK) { throw new Exception(response.StatusDescription); }

                using (Stream webStream = response.GetResponseStream())
                {
                    string filePath = destination;

                    using (FileStream fileStream = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                    {
                        byte[] buffer = new byte[0x8000];
                        try
                        {
                            int read;
                            while (0 < (read = webStream.Read(buffer, 0, buffer.Length)))
                            {
                                fileStream.Write(buffer, 0, read);
                            }
                        }
                        catch(WebException ex)
                        {
                            // A timeout gets an extra log line naming the remote path before the
                            // exception is logged and rethrown.
                            if (ex.Status == WebExceptionStatus.Timeout)
                            {
                                Logger.Get().WriteError("NvsdServer:RestoreFile timed out for {0}", uri.AbsolutePath);
                            }
                            Logger.Get().WriteError(ex);
                            throw;
                        }

                    }
                }
            }
        }

        private void RestoreFolder(NvsdFolder nvsdFolder, string destinationFolder)
        {
            // create local folder
            string localPath = CombineWithinFolder(destinationFolder, nvsdFolder.Name);
            Directory.CreateDirectory(localPath);

            // Lists in flrMode so ".metadata" folders are walked as folders, while ".zip" and
            // ".tar" collections are still fetched as single files.
            List<NvsdFileSystemEntity> children = GetChildren(nvsdFolder.FullName, true);
            if (children == null)
            {
                // Converts the null from GetChildren into an exception, so a folder that cannot be
                // listed aborts the whole restore and never leaves it silently empty.
                throw new IOException(string.Format("Folder '{0}' could not be listed on {1}.", nvsdFolder.FullName, Host));
            }
            foreach (NvsdFileSystemEntity child in children)
            {
                if (child is NvsdFile)
                {
                    this.RestoreFile((NvsdFile)child, CombineWithinFolder(localPath, child.Name));
                }
                else
                {
                    // Recursion depth follows the remote tree depth; each level again passes
                    // localPath through CombineWithinFolder.
                    this.RestoreFolder((NvsdFolder)child, localPath);
                }
            }
        }

        /// <summary>
        /// Throws IOException when name, after resolving "..", rooted paths and the like, would
        /// land outside baseFolder. For example, base "C:\out" with "..\x" resolves to "C:\x",
        /// which lacks the prefix "C:\out\". Because the prefix ends with a separator, a name of
        /// "." that resolves to the base itself is also rejected.
        /// </summary>
        private static string CombineWithinFolder(string baseFolder, string name)
        {
            // An empty base stands for the current working directory.
            string basePath = Path.GetFullPath(baseFolder == string.Empty ? "." : baseFolder);
            string combined = Path.GetFullPath(Path.Combine(basePath, name));
            string prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            // The comparison ignores case, matching how Windows paths compare.
            if (!combined.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException(string.Format("Entry '{0}' resolves outside the destination folder.", name));
            }
            return combined;
        }

        #endregion

        #region Inner Types

        // global = /proc/stats.stnz; DiskStorage = /proc/diskmanager/diskstorage/stats.stnz
        public enum StatusUriType
        {
            Global,
            DiskStorage
        }

        #endregion
    }

    public abstract class NvsdFileSystemEntity
    {
        public string Name { get; set; }
        public string FullName { get; set; }
    }

    public class NvsdFolder : NvsdFileSystemEntity
    {
        
    }

    public class NvsdFile : NvsdFileSystemEntity
    {
        /// <summary>
        /// Already formatted for display, or empty when the server gave no usable length.
        /// </summary>
        public string Size { get; set; }
        /// <summary>
        /// Null when the server gave no parseable timestamp, and also for collections listed as
        /// files.
        /// </summary>
        public DateTime? LastModifiedTime { get; set; }
    }

    [Serializable]
    public class NvsdServerException : Exception
    {
        [Serializable]
        public enum NvsdStatus
        {
            Unknown,
            NotLicensed,
            StatsError,
            StagingFull
        }

        public NvsdStatus Status { get; private set; }

        /// <summary>
        /// Maps each status to a localized resource string; Unknown falls through to the base
        /// message.
        /// </summary>
        public override string Message
        {
            get
            {
                switch (Status)
                {
                    case NvsdStatus.NotLicensed: 
                        return ixleVanCommonStrings.NVSDNotLicensed;
                    case NvsdStatus.StatsError: 
                        return ixleVanCommonStrings.FailedReadingNVSDStats;
                    case NvsdStatus.StagingFull: 
                        return ixleVanCommonStrings.NVSDStagingFull;
                    default: 
                        return base.Message;
                }
            }
        }

        public NvsdServerException(NvsdStatus status)
        {
            Status = status;
        }

        /// <summary>
        /// Reads back the Status stored by GetObjectData under the same "Status" key; the two must
        /// stay in step or deserialization fails.
        /// </summary>
        public NvsdServerException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            if (info != null)
            {
                Status = (NvsdStatus)info.GetValue("Status", typeof(NvsdStatus));
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            if (info != null)
            {
                // Stored by name so the serialization constructor can restore it.
                info.AddValue("Status", Status);
            }
        }
    }
}
