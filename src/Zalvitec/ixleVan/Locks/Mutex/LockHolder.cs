/*
 * Identifies who holds a lock: a Guid, application name, host and process id, plus a creation
 * timestamp. Equality uses only the Guid. The XML form puts the id in an attribute and app, host
 * and pid in child elements, read in that fixed order; the timestamp is neither written nor read.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Zalvitec.ixleVan.Locks.Mutex
{
	public class LockHolder : IEquatable<LockHolder>, IXmlSerializable
	{
		private Guid id;
		private string app;
		private string host;
		private int pid;
		/// <summary>
		/// Set when the object is created and never changed, since it has no setter.
		/// </summary>
		private DateTime timeStamp = DateTime.Now;

		public LockHolder()
		{
			ID = Guid.Empty;
			Application = string.Empty;
			Host = string.Empty;
			ProcessID = -1;
		}

		public Guid ID
		{
			get { return id; }
			set { id = value; }
		}

		public string Application
		{
			get { return app; }
			set { app = value; }
		}

		public string Host
		{
			get { return host; }
			set { host = value; }
		}

		public int ProcessID
		{
			get { return pid; }
			set { pid = value; }
		}

		public DateTime TimeStamp
		{
			get { return timeStamp; }
		}
		#region IEquatable<LockHolder> Members

		/// <summary>
		/// Compares only ID, so two holders with different hosts or processes but the same Guid
		/// count as equal.
		/// </summary>
		public bool Equals(LockHolder other)
		{
			return other != null && other.ID == ID;
		}

		#endregion


		#region IXmlSerializable Members

		XmlSchema IXmlSerializable.GetSchema()
		{
			return null;
		}
		void IXmlSerializable.ReadXml(XmlReader reader)
		{
			ReadXml(reader);
		}
		void IXmlSerializable.WriteXml(XmlWriter writer)
		{
			WriteXml(writer);
		}
		/// <summary>
		/// Expects the reader on the holder element; each child must appear in order or
		/// XmlSchemaException is thrown, and the reader ends past pid.
		/// </summary>
		protected virtual void ReadXml(XmlReader reader)
		{
			//id
			if (reader.MoveToAttribute("id"))
				ID = new Guid(reader.ReadContentAsString());
			else
				throw new XmlSchemaException("Missing 'id' element");
			// Returns from the id attribute to the element, then Read steps onto its first child,
			// app.
			reader.MoveToElement(); reader.Read();

			//app
			if (reader.LocalName != "app")
				throw new XmlSchemaException("Missing 'app' element");
			Application = reader.ReadElementContentAsString();
			
			//host
			if (reader.LocalName != "host")
				throw new XmlSchemaException("Missing 'host' element");
			Host = reader.ReadElementContentAsString();

			//pid
			if (reader.LocalName != "pid")
				throw new XmlSchemaException("Missing 'pid' element");
			ProcessID = reader.ReadElementContentAsInt();
		}

		protected virtual void WriteXml(XmlWriter writer)
		{
			//id
			writer.WriteAttributeString("id", ID.ToString());

			//app
			writer.WriteStartElement("app");
			writer.WriteString(Application);
			writer.WriteEndElement();

			//host
			writer.WriteStartElement("host");
			writer.WriteString(Host);
			writer.WriteEndElement();

			//pid
			writer.WriteStartElement("pid");
			writer.WriteString(ProcessID.ToString());
			writer.WriteEndElement();
		}

		#endregion
	}
}
