/*
 * Extends LockHolder with an age counter and an aging speed, written after the base fields as age
 * and agingSpeed elements and read back in that order.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Zalvitec.ixleVan.Locks.Mutex
{
	public class AgingLockHolder : LockHolder, IEquatable<AgingLockHolder>
	{
		private int speed;
		private int age = 0;

		public int Age
		{
			get { return age; }
			set { age = value; }
		}

		public int AgingSpeed
		{
			get { return speed; }
			set { speed = value;  }
		}

		/// <summary>
		/// Adds one to Age per call; AgingSpeed is not consulted.
		/// </summary>
		public void Mature()
		{
			Age += 1;
		}

		protected override void ReadXml(XmlReader reader)
		{
			// After the base fields the reader must sit on the age element; a missing element
			// throws XmlSchemaException.
			base.ReadXml(reader);
			//age
			if (reader.LocalName != "age")
				throw new XmlSchemaException("Missing 'rev' element");
			Age = reader.ReadElementContentAsInt();

			//aging speed
			if (reader.LocalName != "agingSpeed")
				throw new XmlSchemaException("Missing 'agingSpeed' element from 'holder'");
			AgingSpeed = reader.ReadElementContentAsInt();
		}

		protected override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			//age
			writer.WriteStartElement("age");
			writer.WriteString(Age.ToString());
			writer.WriteEndElement();

			//aging speed
			writer.WriteStartElement("agingSpeed");
			writer.WriteString(AgingSpeed.ToString());
			writer.WriteEndElement();
		}

		#region IEquatable<AgingLockHolder> Members

		/// <summary>
		/// Equal when the base ID and Age both match; AgingSpeed is not compared.
		/// </summary>
		public bool Equals(AgingLockHolder other)
		{
			return other != null &&
				base.Equals(other) &&
				Age == other.Age; 
		}

		#endregion
	}
}
