using System;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Common
{
    /// <summary>
    /// Parses a file system or FTP location once into a Uri; the credentials and Key are carried
    /// alongside it and play no part in the parsing.
    /// </summary>
    public class FileAccessInfo
    {
        public const string META_DATA_TYPE = ".metadata";
        public const string MANIFEST_TYPE_REGEX = @".*[.]manifest.metadata";
        public const string MANIFEST_TYPE = ".manifest.metadata";
		public const string SEPARATOR = @"\";
        readonly Uri _uri;

		/// <summary>
		/// creates a fileAccessInfo object from a valid uri string
		/// path information
		/// </summary>
		/// <param name="uriLocaion">the Filesystem or FTP path to create a fileaccessinfo obj</param>
        public FileAccessInfo(string uriLocaion)
        {
            OriginalPath = uriLocaion;
        	// A null or empty location throws here, and a malformed one throws from the Uri
        	// constructor, so no instance is returned without a Uri.
        	if (!string.IsNullOrEmpty(uriLocaion) ) 
			{
				_uri = new Uri(uriLocaion);
            }
			else
			{
				Logger.Get().WriteError("Unable to create path information invalid uri location " + uriLocaion);
				throw new ApplicationException("Unable to create path information invalid uri location");
			}
        }

		/// <summary>
		/// the original path full location
		/// i.e \\server\shared\file.txt
		/// </summary>
		public string OriginalPath
		{
			get; private set;
		}
        
		/// <summary>
		/// returns true if this is a valid file access info object,  there is a valid uri location
		/// </summary>
		public bool IsValid
		{
		    get
		    {
                if (_uri != null)
                    return true;

		        return false;
		    }
		}

    	/// <summary>
		/// The raw URI if exists
		/// </summary>
    	public Uri Uri
    	{
    		get { return _uri; }
    	}

		/// <summary>
		/// the host name portion of the uri
		/// i.e. \\server\shared\file.txt, server would be host name
		/// </summary>
		public string Host
		{
			get
			{
				// The Uri-based properties return an empty string when no Uri is held.
				if (_uri == null) return string.Empty;
				
				return _uri.Host;
			}
		}

		public string ShareName
		{
			get
			{
                var value = string.Empty;
                if (_uri == null) return string.Empty;
			    try
                {
                    // Segments[0] is the root "/", so index 1 is the share with its trailing
                    // slash; for \\server\shared\file.txt this gives "shared/". With no segment
                    // after the root, the error is logged and an empty string is returned.
                    value  = _uri.Segments[1];
                }
			    catch (Exception ex)
			    {
			        Logger.Get().WriteError("FAI sharename exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
			    }
			    return value;
			}
		}

        public string RelativePath
        {
            get
            {
                if (_uri == null) return string.Empty;
                var share = ShareName;
                var filename = Filename;
                // The share segment lacks the leading slash, so the cut ends on the share's
                // closing slash: "/shared/dir/file.txt" minus 7 characters gives "/dir/file.txt".
                var path = _uri.PathAndQuery.Substring(share.Length, _uri.PathAndQuery.Length - share.Length);
                var ind = path.LastIndexOf(filename, StringComparison.CurrentCulture);

                // Filename is the last segment of the same path, so it is found; "/dir/file.txt"
                // becomes "/dir/" and then "dir" after trimming.
                path = path.Substring(0, ind);

                var temp = path.TrimEnd(new[] { '/' });
                path = temp.TrimStart(new[] { '/' });
                return path;
            }
        }

		/// <summary>
		/// parses the name of the file from the path
		/// i.e. \\server\shared\file.txt, file.txt would be the file name
		/// </summary>
		public string Filename
		{
			get
			{
				if (_uri == null) return string.Empty;

				// For a path ending in a slash, this is the last directory segment, slash
				// included.
				var value = _uri.Segments[_uri.Segments.Length - 1];
				return value;
			}
		}

		/// <summary>
		/// domain getter that is set from the data sent to the parser
		/// domain\user user portion
		/// </summary>
		public string Domain { get; set; }

		/// <summary>
		/// username getter that is set from the data sent to the parser
		/// username portion of the file system path where that host requires username password to access the file system
		/// </summary>
		public string Username { get; set; }

		/// <summary>
		/// login password info for the file system
		/// </summary>
		public string Password { get; set; }

		/// <summary>
		/// each path has a unique key
		/// </summary>
		public string Key { get; set; }

    }
}
