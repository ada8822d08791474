/*
 * Base lock policy holding a busy flag, serialized as a busy element. The explicit
 * IXmlSerializable methods forward to protected virtuals, which subclasses extend by calling the
 * base first.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;
using Zalvitec.ixleVan.Locks;

namespace Zalvitec.ixleVan.Locks.Mutex
{
	public class BasicPolicy : IXmlSerializable
	{
		private bool isBusy;

		#region Constructors

		/// <summary>
		/// A new policy starts busy; ReadXml then replaces the flag from XML.
		/// </summary>
		public BasicPolicy() : this(true)
		{
		}

		public BasicPolicy(bool busy)
		{
			Busy = busy;
		}

		#endregion

		public bool Busy
		{
			get{return isBusy;}
			set{isBusy = value;}
		}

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
		protected virtual void ReadXml(XmlReader reader)
		{
			//busy
			if (reader.LocalName != "busy")
				throw new XmlSchemaException("Missing 'busy' element from 'policy'");
			Busy = reader.ReadElementContentAsBoolean();
		}

		protected virtual void WriteXml(XmlWriter writer)
		{
			//busy
			writer.WriteStartElement("busy");
			// Written lower-case, true or false, the form ReadElementContentAsBoolean accepts.
			writer.WriteString(Busy.ToString().ToLower());
			writer.WriteEndElement();
		}

		#endregion
	}
}
