/*
 * A BasicPolicy that also carries an AgingLockHolder, serialized as a holder element after busy;
 * reading always builds a fresh holder.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Zalvitec.ixleVan.Locks.Mutex
{
	public class AgingMutexPolicy : BasicPolicy
	{
		AgingLockHolder holder;
		public AgingLockHolder Holder
		{
			get { return holder; }
			set { holder = value; }
		}


		protected override void ReadXml(XmlReader reader)
		{
			base.ReadXml(reader);
			//holder
			if (reader.LocalName != "holder")
				throw new XmlSchemaException("Missing 'holder' element from 'policy'");
			Holder = new AgingLockHolder();
			((IXmlSerializable)Holder).ReadXml(reader);
		}

		/// <summary>
		/// Holder must be set before writing; the holder writes its id attribute onto the holder
		/// element.
		/// </summary>
		protected override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			//holder
			writer.WriteStartElement("holder");
			((IXmlSerializable)Holder).WriteXml(writer);
			writer.WriteEndElement();
		}
	}
}
