/*
 * Value type for a datastore file path of the form "[name] dir/file", split into datastore name,
 * directory and file name, plus a UUID that only a caller can set. The string constructor accepts
 * that bracket form or a /vmfs/volumes/<name>/... Unix path, which it rewrites to bracket form
 * before parsing. ToString renders the path back in bracket form or as one of several Unix paths.
 * Equality compares datastore, directory and file name, strings convert implicitly in both
 * directions, and the four fields serialize by name.
 */
using System;
using Zalvitec.Common;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Common.Exceptions;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;

namespace Zalvitec.Vmware.Vim
{
	[Serializable]
	public struct DatastorePath : IEquatable<DatastorePath>, IEquatable<String>, ISerializable
	{
		/// <summary>
		/// Example: [MyDatastore] /folder/file.vmdk
		/// </summary>
		private const string DatastorePattern = @"\s*\[(?<dsname>[^\]]*)\]\s*/?(?<rpath>(?<rdir>.*/)?(?<fname>.*\w)?)";

		/// <summary>
		/// Prefix for the Unix forms built in ToString; FromUnixPath matches the same literal in
		/// its own pattern.
		/// </summary>
		public static readonly string VMFS3_ROOT_PATH = @"/vmfs/volumes/";

		private string datastore;
		private string uuid;
		private string directory;
		private string filename;

		public static bool IsDatastorePath(String path)
		{
			return Regex.IsMatch(path, DatastorePattern, RegexOptions.Compiled);
		}

		private static String FromUnixPath(String path)
		{
			// Turns "/vmfs/volumes/ds1/vm/a.vmx" into "[ds1] /vm/a.vmx". Text without that prefix
			// comes back unchanged and so still fails IsDatastorePath.
			return Regex.Replace(path, @"\s*/vmfs/volumes/([^/]+)(/.*\S)", @"[$1] $2");
		}

		private static void Parse(String path, out String datastore, out String directory, out String fileName, out String uuid)
		{
			// For "[MyDatastore] /folder/file.vmdk" the groups give dsname "MyDatastore", rdir
			// "folder/" (the leading slash is consumed before it) and fname "file.vmdk". A path
			// ending in "/" leaves fname empty, since fname must end in a word character.
			Match m = Regex.Match(path, DatastorePath.DatastorePattern, RegexOptions.Compiled);
			if (m.Success)
			{
				datastore = m.Groups["dsname"].Value;
				directory = m.Groups["rdir"].Value;
				fileName = m.Groups["fname"].Value;
			}
			else
			{
				datastore = String.Empty;
				directory = String.Empty;
				fileName = String.Empty;
			}
			// The UUID never comes from the text; callers set it through the UUID property.
			uuid = String.Empty;
		}

		/// <summary>
		/// These key names must stay in step with GetObjectData.
		/// </summary>
		private DatastorePath(SerializationInfo info, StreamingContext context)
		{
			datastore = info.GetString("_Datastore");
			directory = info.GetString("_Directory");
			filename = info.GetString("_Filename");
			uuid = info.GetString("_Uuid");
		}

		public DatastorePath(String path)
		{
			// Bracket form is tried first. Only if that fails is the text rewritten from a Unix
			// path and tested again; if it still fails, a FormatException is thrown.
			if (!IsDatastorePath(path))
			{
				path = FromUnixPath(path);
				if (!IsDatastorePath(path))
				{
					throw new FormatException("Argument path is not in a datastore format");
				}
			}
			Parse(path, out datastore, out directory, out filename, out uuid);
		}

		public override String ToString()
		{
			return ToString(DisplayFormats.Datastore);
		}

		public String ToString(DatastorePath.DisplayFormats format)
		{
			if (format == DisplayFormats.Datastore)
			{
				return FormatPath(Datastore, RelativePath);
			}
			else if (format == DisplayFormats.UnixAsDatastoreName)
			{
				// Builds the /vmfs/volumes/ prefix, then the datastore name, then RelativePath,
				// through UnixPath.Combine. The UUID form uses UUID instead of the name, and the
				// directory form uses Directory alone, dropping the file name.
				return Zalvitec.Common.FileSystem.Unix.UnixPath.Combine(Zalvitec.Common.FileSystem.Unix.UnixPath.Combine(VMFS3_ROOT_PATH, Datastore), RelativePath);
			}
			else if (format == DisplayFormats.UnixAsDatastoreUuid)
			{
				// UUID is empty unless set after construction, so this format throws for a freshly
				// parsed path.
				if (String.IsNullOrEmpty(UUID))
				{
					throw new ArgumentBlankStringException("UUID");
				}
				return Zalvitec.Common.FileSystem.Unix.UnixPath.Combine(Zalvitec.Common.FileSystem.Unix.UnixPath.Combine(VMFS3_ROOT_PATH, UUID), RelativePath);
			}
			else if (format == DisplayFormats.UnixAsDirectory)
			{
				return Zalvitec.Common.FileSystem.Unix.UnixPath.Combine(Zalvitec.Common.FileSystem.Unix.UnixPath.Combine(VMFS3_ROOT_PATH, Datastore), Directory);
			}
			else
			{
				throw new NotImplementedException(String.Format("{0} is not implemented", format));
			}
		}

		private static String FormatPath(String datastore, String path)
		{
			return String.Format("[{0}] {1}", datastore, path);
		}

		public String AsDatastoreNameUnixPath()
		{
			return ToString(DisplayFormats.UnixAsDatastoreName);
		}

		public String AsDatastoreUuidUnixPath()
		{
			return ToString(DisplayFormats.UnixAsDatastoreUuid);
		}

		public String AsVMDirectoryUnixPath()
		{
			return ToString(DisplayFormats.UnixAsDirectory);
		}

		/// <summary>
		/// Gets or sets the name of the datastore.
		/// </summary>
		/// <value>The name of the datastore.</value>
		public String Datastore
		{
			get
			{
				return datastore;
			}
			set
			{
				datastore = (value ?? String.Empty);
			}
		}

		/// <summary>
		/// Gets or sets the UUID of the datastore.
		/// </summary>
		/// <value>The UUID of the datastore.</value>
		public String UUID
		{
			get
			{
				return uuid;
			}
			set
			{
				uuid = (value ?? String.Empty);
			}
		}

		public String Directory
		{
			get
			{
				return directory;
			}
			set
			{
				directory = (value ?? String.Empty);
			}
		}

		public String Filename
		{
			get
			{
				return filename;
			}
			set
			{
				filename = (value ?? String.Empty);
			}
		}

		public String Extension
		{
			get
			{
				// Text after the last dot: "a.b.vmdk" gives "vmdk", and "disk" gives an empty
				// string.
				int index = Filename.LastIndexOf('.');
				if (index > -1)
				{
					return Filename.Substring(index + 1);
				}
				return String.Empty;
			}
			set
			{
				// Replaces only the last extension: "disk.vmdk" set to "bak" becomes "disk.bak",
				// and "disk" also becomes "disk.bak".
				int index = Filename.LastIndexOf('.');
				Filename = String.Format("{0}.{1}", 
					(index > -1 ? Filename.Substring(0, index) : Filename), 
					value);
			}
		}

		public String FilenameWithoutExtension
		{
			get
			{
				String name = filename;
				// Cuts at the last dot, so "a.b.vmdk" gives "a.b".
				int i = name.LastIndexOf(".");
				if (i <= -1)
				{
					return name;
				}
				return name.Substring(0, i);
			}
		}

		/// <summary>
		/// Returns the root directory path.
		/// </summary>
		/// <example>R"[ds] /"</example>
		public DatastorePath Root
		{
			get
			{
				// Reparses "[ds] /", so directory and file name come out empty. The UUID is not
				// carried over, unlike in ParentDirectory.
				return new DatastorePath(FormatPath(Datastore, "/"));
			}
		}

		/// <summary>
		/// Returns the parent directory of this path.
		/// </summary>
		public DatastorePath ParentDirectory
		{
			get
			{
				// Drops the file name and keeps the UUID. The directory still ends in "/", so
				// reparsing gives the same Directory and an empty Filename: the result names the
				// containing directory, not one level higher.
				return new DatastorePath(FormatPath(Datastore, Directory)) { UUID = UUID};
			}
		}

		/// <summary>
		/// Returns <see cref="Directory"/> and <see cref="Filename"/> combined as a relative path.
		/// </summary>
		/// <example>folder/file.vmdk</example>
		public String RelativePath
		{
			get
			{
				return UnixPath.Combine(Directory, Filename);
			}
		}

		#region Equality
		public override bool Equals(Object obj)
		{
			if (obj is String)
			{
				return Equals(obj as String);
			}
			else if (obj is DatastorePath)
			{
				return Equals((DatastorePath)obj);
			}
			return false;
		}

		public bool Equals(DatastorePath other)
		{
			// UUID is ignored, so paths that differ only in UUID are equal.
			return Datastore == other.Datastore &&
				Directory == other.Directory &&
				Filename == other.Filename;
		}

		public bool Equals(string obj)
		{
			// A string in neither form returns false here instead of reaching the conversion,
			// which would throw.
			return (obj != null && (IsDatastorePath(obj) || IsDatastorePath(FromUnixPath(obj))) && Equals((DatastorePath)obj));
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static bool operator ==(DatastorePath p1, DatastorePath p2)
		{
			return p1.Equals(p2);
		}

		public static bool operator !=(DatastorePath p1, DatastorePath p2)
		{
			return !(p1 == p2);
		}
		#endregion

		public static DatastorePath operator +(DatastorePath basePath, String relativePath)
		{
			// only allow change of relative path information
			DatastorePath d = new DatastorePath { };
			d.datastore = basePath.datastore;
			d.uuid = basePath.uuid;
			d.directory = Zalvitec.Common.FileSystem.Unix.UnixPath.Combine(basePath.directory, Zalvitec.Common.FileSystem.Unix.UnixPath.GetDirectoryName(relativePath));
			d.filename = Zalvitec.Common.FileSystem.Unix.UnixPath.GetFileName(relativePath);
			return d;
		}

		#region Conversion operators
		public static implicit operator DatastorePath(String path)
		{
			return new DatastorePath(path);
		}

		public static implicit operator String(DatastorePath path)
		{
			// Gives the Unix form under /vmfs/volumes/<datastore>, not the bracket form ToString
			// returns. That string still converts back through FromUnixPath.
			return path.AsDatastoreNameUnixPath();
		}
		#endregion

		#region ISerializable Members
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("_Datastore", datastore);
			info.AddValue("_Directory", directory);
			info.AddValue("_Filename", filename);
			info.AddValue("_Uuid", uuid);
		}
		#endregion

		public enum DisplayFormats
		{
			Datastore,
			UnixAsDatastoreName,
			UnixAsDatastoreUuid,
			UnixAsDirectory,
			/// <summary>
			/// All is an alias of Datastore, so ToString(All) gives the bracket form.
			/// </summary>
			All = Datastore
		}
	}
}
