/*
 * XML-serializable model of a repository-wide manifest under the root element
 * ixleVanGlobalManifestFile. It holds format and application versions, dates, the repository id, a
 * key, and one ManFileMapEntry element per task that points to that task's local manifest file.
 * The entries live in a private list and are exposed through an array property, so the serializer
 * writes and reads them as repeated elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Zalvitec.Common.DTO;
namespace Zalvitec.ixleVan.Facade.Repositories {
	[Serializable]
	[XmlRoot("ixleVanGlobalManifestFile")]
	public class GlobalManifestFileDTO : DTOBase {
		/// <summary>
		/// This class does not assign this value to Version itself.
		/// </summary>
		public const string CURRENT_VERSION = "2.0";
        
		[XmlElement("Version")]
		public string Version { get; set; }
		[XmlElement("ixleVanVersion")]
		public string ixleVanVersion { get; set; }
		[XmlElement("DateCreated")]
		public DateTime DateCreated { get; set; }
		[XmlElement("LastModified")]
		public DateTime LastModified { get; set; }
		[XmlElement("RepositoryUUID")]
		public Guid RepositoryUUID { get; set; }
		[XmlElement("Key")]
		public string EncryptionKey { get; set; }
		[XmlElement("ManFileMapEntry")]
		public ManFileMapEntry[] ManFileMaps {
			get {
				ManFileMapEntry[] returned = new ManFileMapEntry[_manFileMaps.Count];
				_manFileMaps.CopyTo(returned);
				return returned;
			}
			set {
				if (value == null)
					return;
				_manFileMaps.Clear();
				// Now copy the items.
				foreach (ManFileMapEntry ar in value) {
					_manFileMaps.Add(ar);
				}
			}
		}

		/// <summary>
		/// The list is created at declaration and is readonly, so it is never null when the setter
		/// runs during deserialization.
		/// </summary>
		private readonly System.Collections.Generic.List<ManFileMapEntry> _manFileMaps = new List<ManFileMapEntry>();
	}

	[Serializable]
	public class ManFileMapEntry {
		[XmlAttribute("TaskUUID")]
		public Guid TaskUUID { get; set; }
		[XmlAttribute("VmName")]
		public string VmName { get; set; }
		[XmlAttribute("DateCreated")]
		public DateTime DateCreated { get; set; }
		[XmlAttribute("LocalManifestPath")]
		public string LocalManifestPath { get; set; }
		[XmlAttribute("LocalManifestFilename")]
		public string LocalManifestFilename { get; set; }
		public ManFileMapEntry() { }
		public ManFileMapEntry(Guid taskUUID, string vmName, DateTime dateCreated, string localManifestPath, string localManifestFilename) {
			TaskUUID = taskUUID;
			VmName = vmName;
			DateCreated = dateCreated;
			LocalManifestPath = localManifestPath;
			LocalManifestFilename = localManifestFilename;
		}
	}
}
