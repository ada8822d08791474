/*
 * Wraps one lock policy in a lockInfo root with a policy child carrying a type attribute, so a
 * policy can round-trip through XML text. ToXml serializes with tab indentation and retries on
 * failure, while CreateInstanceFromXml parses a string or reader and returns null when
 * deserialization fails. The type attribute picks AgingMutexPolicy for agingMutex and BasicPolicy
 * otherwise.
 */
using System;
using System.IO;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Schema;

using Zalvitec.Logging;

using Zalvitec.ixleVan.Locks.Enumerations;

namespace Zalvitec.ixleVan.Locks.Mutex
{
	[XmlRoot("lockInfo")]
	public sealed class LockInfo : IXmlSerializable
	{
		private const string RetryFailedErrorMessage = "Error creating xml serializer for LockInfo retry {0} of {1}";
		private const string CouldNotCreateXmlSerializerErrorMessage = "Could not create xml for lock info";
		private const char XmlIndentCharacter = '\t';
		private const int MaximumNumberOfRetries = 3;

		public BasicPolicy Policy { get; set; }

		public string ToXml()
		{
			XmlSerializer serializer;
			StringWriter strWriter = new StringWriter();
			XmlTextWriter xmlWriter = new XmlTextWriter(strWriter);

			xmlWriter.Formatting = Formatting.Indented;
			xmlWriter.Indentation = 1;
			xmlWriter.IndentChar = XmlIndentCharacter;

			// Up to three attempts, each failure logged with its attempt number counted from 0;
			// after the third an ApplicationException is thrown.
			for (int retry = 0; retry < MaximumNumberOfRetries; retry++)
			{
				try
				{
					serializer = new XmlSerializer(typeof (LockInfo));

					serializer.Serialize(xmlWriter, this);

					return strWriter.ToString();
				}
				catch (Exception ex)
				{
					Logger.Get().WriteError(String.Format(RetryFailedErrorMessage, retry, MaximumNumberOfRetries));
					Logger.Get().WriteError(ex);
				}
			}

			Logger.Get().WriteError(CouldNotCreateXmlSerializerErrorMessage);
			throw new ApplicationException(CouldNotCreateXmlSerializerErrorMessage);
		}

		public static LockInfo CreateInstanceFromXml(string xmlText)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
			settings.IgnoreWhitespace = true;
			// IgnoreWhitespace lets the manual reader below test LocalName without stepping over
			// indentation text nodes.
			XmlReader reader = XmlReader.Create(new StringReader(xmlText), settings);
			return CreateInstanceFromXml(reader);
		}

		public static LockInfo CreateInstanceFromXml(System.Xml.XmlReader reader)
		{
			using (new Tracer())
			{
				XmlSerializer serializer = new XmlSerializer(typeof (LockInfo));

				try
				{
					// Errors from the custom ReadXml reach here wrapped in
					// InvalidOperationException, so a schema mismatch yields null.
					return serializer.Deserialize(reader) as LockInfo;
				}
				catch (InvalidOperationException ex)
				{
					Logger.Get().WriteError("LI create xml exception: {0}", ex.Message);
					Logger.Get().WriteError(ex);
					return null;
				}
			}
		}

		#region IXmlSerializable Members

		System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
		{
			return null;
		}
		/// <summary>
		/// Called on the lockInfo element: Read moves to policy, whose type attribute chooses the
		/// policy class.
		/// </summary>
		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
		{
			reader.Read();

			//policy
			if (reader.LocalName != "policy")
				throw new XmlSchemaException("Missing 'policy' element");

			if (reader.MoveToAttribute("type"))
			{
				string type = reader.ReadContentAsString();

				switch (type)
				{
					case "agingMutex":
						Policy = new AgingMutexPolicy();
						break;
					case "basic":
						Policy = new BasicPolicy();
						break;
					// Unknown type values fall back to BasicPolicy instead of failing.
					default:
						Policy = new BasicPolicy();
						break;
				}

				// Back to the element, then into its first child, where the policy's own reader
				// expects busy.
				reader.MoveToElement();
				reader.Read();

				((IXmlSerializable)Policy).ReadXml(reader);
				
				// Skips to the policy end tag; the following Read moves past it, leaving the
				// reader after the policy.
				while (reader.LocalName != "policy")
					reader.Read();
				
				reader.Read();
			}
			else
				throw new XmlSchemaException("Missing 'type' attribute on 'policy'");
		}
		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			writer.WriteStartElement("policy");
			
			// Any policy that is not an AgingMutexPolicy is written as basic, including other
			// BasicPolicy subclasses.
			if (Policy is AgingMutexPolicy)
				writer.WriteAttributeString("type", "agingMutex");
			else
				writer.WriteAttributeString("type", "basic");
			
			((IXmlSerializable)Policy).WriteXml(writer);
			
			writer.WriteEndElement();
		}

		#endregion
	}

}
