using System;
using System.Xml.Serialization;
using System.IO;

namespace Zalvitec.RestoreOS
{
	[Serializable()]
	[XmlRoot("DiskMap")]
	public class PhysicalDiskMap
	{
		[XmlArrayItem("PhysicalDisk")]
		public PhysicalDisk[] PhysicalDisks;

		/// <summary>
		/// Construct a disk map instance with the specified xml representation of a Disk Map
		/// </summary>
		/// <param name="xml"></param>
		public static PhysicalDiskMap Build(string xml)
		{
			// Null, empty, or text lacking "DiskMap" yields an empty map with PhysicalDisks null.
			// The check is only a substring test, so malformed XML that contains the word still
			// reaches the serializer and can throw.
			if (IsValidDiskMap(xml) == false)
			{
				return new PhysicalDiskMap();
			}

			// Construct reader
			using (StringReader sr = new StringReader(xml))
			{
				// Construct XML reader
				System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(sr);
				// With no resolver, the reader does not fetch external resources named in the
				// document.
				reader.XmlResolver = null;

				// Construct serializer
				XmlSerializer serializer = new XmlSerializer(typeof(PhysicalDiskMap));

				// Deserialize
				PhysicalDiskMap map = (PhysicalDiskMap)serializer.Deserialize(reader);

				return map;
			}
		}

		/// <summary>
		/// Serialize this map to a string in the .xml format
		/// </summary>
		/// <returns></returns>
		public string ToXml()
		{
			// Constructor serializer of the class type
			XmlSerializer serializer = new XmlSerializer(this.GetType());

			// Serialize into a string writer
			using (StringWriter writer = new StringWriter())
			{
				// Serialize ourselfs into the writer object
				serializer.Serialize(new System.Xml.XmlTextWriter(writer), this);

				// Return the serialized state as a string type
				return writer.ToString();
			}
		}

		private static bool IsValidDiskMap(string xml)
		{
			if (string.IsNullOrEmpty(xml))
			{
				return false;
			}

			if(xml.Contains("DiskMap") == false)
			{
				return false;
			}

			return true;
		}
	}
}
