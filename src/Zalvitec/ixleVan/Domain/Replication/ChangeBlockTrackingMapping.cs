/*
 * Holds per-VM replication mappings: one of change IDs to integer keys, one of content IDs with
 * paths to integer keys, and the host credentials for the replication API connection. Each mapping
 * type supports binary serialization through ISerializable and a custom XML form through
 * IXmlSerializable, and ToString returns that XML. Each reader must agree with its writer on
 * element, attribute and key names, so a change on one side needs the matching change on the
 * other.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Zalvitec.Core.Replication.Interfaces;


namespace Zalvitec.ixleVan.Domain.Replication
{
    [Serializable]
    public class ChangeBlockTrackingMapping : ICbtMapping, ISerializable, IXmlSerializable
    {
        public ChangeBlockTrackingMapping()
        { }

        /// <summary>
        /// Builds a new list that holds the same entry objects, so entries are shared with the
        /// source mapping rather than duplicated.
        /// </summary>
        public ChangeBlockTrackingMapping(ICbtMapping mapping)
		{
			VmName = mapping.VmName;
			VmUuid = mapping.VmUuid;
			foreach (ICbtMap cm in mapping.CbtMaps)
				_cbtMaps.Add(cm);
		}

		public string VmName { get; set; }

		public string VmUuid { get; set; }

        protected List<ICbtMap> _cbtMaps = new List<ICbtMap>();

		/// <summary>
		/// The setter replaces the list instance itself, so callers holding the old list no longer
		/// see changes.
		/// </summary>
		public virtual List<ICbtMap> CbtMaps
		{
			get { return _cbtMaps; }
			set { _cbtMaps = value; }
		}

		#region Serialization

		/// <summary>
		/// Disposing the XmlWriter before reading the StringWriter flushes all written XML into it.
		/// </summary>
		public override string ToString()
		{
			using (System.IO.StringWriter sw = new System.IO.StringWriter())
			{
				using (XmlWriter xw = XmlWriter.Create(sw))
				{
					WriteXml(xw);
				}
				return sw.ToString();
			}
		}

		#endregion

        #region ISerializable Members

        /// <summary>
        /// Serialization constructor paired with GetObjectData; its three keys must match those
        /// written there.
        /// </summary>
        protected ChangeBlockTrackingMapping(SerializationInfo info, StreamingContext context)
        {
            VmName = info.GetString("VmName");
            VmUuid = info.GetString("VmUuid");
            _cbtMaps = (List<ICbtMap>)info.GetValue("CbtMaps", typeof(List<ICbtMap>));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("VmName", VmName);
            info.AddValue("VmUuid", VmUuid);
            info.AddValue("CbtMaps", CbtMaps);
        }

        #endregion

        #region IXmlSerializable Members

        /// <summary>
        /// Null is what IXmlSerializable expects when no schema is supplied.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Expects the reader one node before the ReplicationVmCBTMap element: Read moves onto it
        /// so its attributes can be read, and ReadStartElement then consumes it. Each CBTMapEntry
        /// must hold ChangeId then Key in that order, and a Key that is not an integer makes
        /// Int32.Parse throw. Entries are appended without clearing the list, and MoveToContent
        /// skips whitespace so the loop test sees the next entry or the closing tag.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.Read();
            VmName = reader.GetAttribute("VmName");
            VmUuid = reader.GetAttribute("VmUuid");
            reader.ReadStartElement("ReplicationVmCBTMap");
            while (reader.NodeType!=XmlNodeType.EndElement)
            {
                reader.ReadStartElement("CBTMapEntry");
                string changeId = reader.ReadElementString("ChangeId");
                string keyString = reader.ReadElementString("Key");
                int key = Int32.Parse(keyString);
                reader.ReadEndElement();
                reader.MoveToContent();

                _cbtMaps.Add(new ChangeBlockTrackingMapping.CbtMapEntry(changeId, key));
            }
            reader.ReadEndElement();

        }

        /// <summary>
        /// Writes the root with VmName and VmUuid attributes and one CBTMapEntry per map with
        /// ChangeId and Key as text, so key 3 becomes "3", which is the layout ReadXml parses.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("ReplicationVmCBTMap");
            writer.WriteAttributeString("VmName", VmName);
            writer.WriteAttributeString("VmUuid", VmUuid);
            foreach (ICbtMap entry in CbtMaps)
            {
                writer.WriteStartElement("CBTMapEntry");
                writer.WriteElementString("ChangeId", entry.ChangeId);
                writer.WriteElementString("Key", entry.Key.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        #endregion

        /// <summary>
        /// One change ID paired with an integer key, with its own ISerializable support so the
        /// parent's list round-trips in binary form.
        /// </summary>
        [Serializable]
        public class CbtMapEntry : ICbtMap, ISerializable
        {
            public CbtMapEntry()
            { }

            public CbtMapEntry(string changeId, int key)
            {
                ChangeId = changeId;
                Key = key;
            }

            public string ChangeId { get; set; }
            public int Key { get; set; }

            #region ISerializable Members

            protected CbtMapEntry(SerializationInfo info, StreamingContext context)
            {
                ChangeId = info.GetString("ChangeId");
                Key = info.GetInt32("Key");
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("ChangeId", ChangeId); 
                info.AddValue("Key", Key); 
            }

            #endregion
        }
    }

    [Serializable]
    public class ContentIdMapping : ICidsMapping, ISerializable, IXmlSerializable
    {
        public ContentIdMapping()
        {
        }

        /// <summary>
        /// Like the change-tracking copy constructor, this creates a new list but keeps the same
        /// entry objects as the source.
        /// </summary>
        public ContentIdMapping(ICidsMapping mapping)
		{
			VmName = mapping.VmName;
			VmUuid = mapping.VmUuid;
            foreach (ICidMap cm in mapping.CidMaps)
                _cidMaps.Add(cm);
        }

        public string VmName { get; set; }

        public string VmUuid { get; set; }

        protected List<ICidMap> _cidMaps = new List<ICidMap>();

        public virtual List<ICidMap> CidMaps
        {
            get { return _cidMaps; }
            set { _cidMaps = value; }
        }

        #region Serialization

        public override string ToString()
        {
            using (System.IO.StringWriter sw = new System.IO.StringWriter())
            {
                using (XmlWriter xw = XmlWriter.Create(sw))
                {
                    WriteXml(xw);
                }
                return sw.ToString();
            }
        }

        #endregion

        #region ISerializable Members

        protected ContentIdMapping(SerializationInfo info, StreamingContext context)
        {
            VmName = info.GetString("VmName");
            VmUuid = info.GetString("VmUuid");
            _cidMaps = (List<ICidMap>)info.GetValue("CidMaps", typeof(List<ICidMap>));
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("VmName", VmName);
            info.AddValue("VmUuid", VmUuid);
            info.AddValue("CidMaps", CidMaps);
        }

        #endregion

        #region IXmlSerializable Members

        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Follows the same reading rules as the change-tracking mapping, with root
        /// ReplicationVmCIDMap and each CIDMapEntry holding CID, Path and Key in that order.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            reader.Read();
            VmName = reader.GetAttribute("VmName");
            VmUuid = reader.GetAttribute("VmUuid");
            reader.ReadStartElement("ReplicationVmCIDMap");
            while (reader.NodeType != XmlNodeType.EndElement)
            {
                reader.ReadStartElement("CIDMapEntry");
                string cid = reader.ReadElementString("CID");
                string path = reader.ReadElementString("Path");
                string keyString = reader.ReadElementString("Key");
                int key = Int32.Parse(keyString);
                reader.ReadEndElement();
                reader.MoveToContent();

                _cidMaps.Add(new ContentIdMapping.CIDMapEntry(cid, path, key));
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// The XML element is spelled CID while the binary key is "Cid", and each format reads back
        /// only its own spelling.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("ReplicationVmCIDMap");
            writer.WriteAttributeString("VmName", VmName);
            writer.WriteAttributeString("VmUuid", VmUuid);
            foreach (ICidMap entry in CidMaps)
            {
                writer.WriteStartElement("CIDMapEntry");
                writer.WriteElementString("CID", entry.Cid);
                writer.WriteElementString("Path", entry.Path);
                writer.WriteElementString("Key", entry.Key.ToString());
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

		#endregion

		[Serializable]
        public class CIDMapEntry : ICidMap, ISerializable
        {
            public CIDMapEntry()
            {}

            public CIDMapEntry(string cid, string path, int key)
            {
                Cid = cid;
                Path = path;
                Key = key;
            }
            public string Cid { get; set; }
            public string Path { get; set; }
            public int Key { get; set; }

            #region ISerializable Members

            protected CIDMapEntry(SerializationInfo info, StreamingContext context)
            {
                Cid = info.GetString("Cid");
                Path = info.GetString("Path");
                Key = info.GetInt32("Key");
            }

            public void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("Cid", Cid);
                info.AddValue("Path", Path);
                info.AddValue("Key", Key);
            }

            #endregion
        }
    }


    /// <summary>
    /// Object containing ESX/vSphere credentials for API connection specifically for Replication
    /// </summary>
    [Serializable]    
    public class ReplicationApiCredential : IApiCredentials, ISerializable
    {
		public ReplicationApiCredential()
		{ }
        /// <summary>
        /// A null DTO leaves every property at its default of null strings and port 0. Otherwise
        /// Host comes from the DTO, and the user, password and port come from its
        /// WebServiceCredentials.
        /// </summary>
        public ReplicationApiCredential(Zalvitec.Common.DTO.Authorization.Vmware.VcConnectionDTO credential)
        {
            if (credential == null)
                return;
            Host = credential.Host;
            User = credential.WebServiceCredentials.User;
            Password = credential.WebServiceCredentials.Password;
            Port = credential.WebServiceCredentials.Port;
        }

		/// <summary>
		/// Reads back the four keys that GetObjectData writes, under the same names.
		/// </summary>
		public ReplicationApiCredential(SerializationInfo info, StreamingContext ctxt)
        {
			Host = info.GetString("Host");
			User = info.GetString("User");
			Password = info.GetString("Password");
			Port = info.GetInt32("Port");
		}

		#region ISerializable Members

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Host", Host);
			info.AddValue("User", User);
			info.AddValue("Password", Password);
			info.AddValue("Port", Port);
		}

		#endregion

        #region IApiCredentials Members

        public string Host { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public int Port { get; set; }

        #endregion
    }
}
