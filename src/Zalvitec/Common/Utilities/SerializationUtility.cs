using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Zalvitec.Common.Utilities
{
	public static class SerializationUtility
	{
		/// <summary>
		/// Pack an object into a byte array using binary serialization
		/// </summary>
		/// <param name="value">The object to be packed</param>
		/// <returns>The object as a byte array</returns>
		public static byte[] ToBytes(object value)
		{
			// Null in gives null out, and ToObject maps null back to null.
			if (value == null)
				return null;

			byte[] objAsBytes;

			using (MemoryStream ms = new MemoryStream())
			{
				BinaryFormatter fmt = new BinaryFormatter();
				// Every type in the object graph must be marked [Serializable], or Serialize
				// throws SerializationException.
				fmt.Serialize(ms, value);
				objAsBytes = ms.ToArray();
			}

			return objAsBytes;
		}

		/// <summary>
		/// Convert a byte array back into an object
		/// </summary>
		/// <param name="serializedObject">The byte array to be upacked</param>
		/// <returns>The unpacked object</returns>
		public static object ToObject(byte[] serializedObject)
		{
			if (serializedObject == null)
				return null;

			using (MemoryStream ms = new MemoryStream(serializedObject))
			{
				BinaryFormatter fmt = new BinaryFormatter();
				return fmt.Deserialize(ms);
			}
		}

		/// <summary>
		/// Converts a serialized String back to the original object
		/// </summary>
		/// <param name="serializedObject">The serialized object in String format</param>
		/// <param name="objType">The origianl object type to be converted to</param>
		/// <returns></returns>
		public static object ToObject(string serializedObject, Type objType)
		{
			if (serializedObject == null)
				return null;

			// objType must be the type the XML was written from. ToXML uses the runtime type.
			XmlSerializer som = new XmlSerializer(objType);
			XmlTextReader reader = new XmlTextReader(new StringReader(serializedObject));
			// Stops the reader from resolving external entities and DTD references.
			reader.XmlResolver = null;
			object res = som.Deserialize(reader);
			return res;
		}

		public static string ToXML(object _object)
		{
			if (_object == null)
				return null;

			XmlSerializer som = new XmlSerializer(_object.GetType());
			StringWriter output = new StringWriter();
			// Because the writer wraps a StringWriter, the XML declaration names utf-16.
			som.Serialize(new XmlTextWriter(output), _object);
			return output.ToString();
		}

		/// <summary>
		/// Converts the given object to an XML document
		/// </summary>
		/// <param name="o">The object to be converted</param>
		/// <returns>An XML representation of the object</returns>
		public static XmlDocument ToXmlDocument(object o)
		{
			//Start by serialize the object into an in memory stream.
			var serializer = new XmlSerializer(o.GetType());
			var stream = new MemoryStream();
			// new UTF8Encoding() writes no byte order mark. A BOM decoded into the string would
			// make LoadXml reject it. The argument o must not be null, since GetType runs first.
			var writer = new XmlTextWriter(stream, new UTF8Encoding());

			Exception final = null;

			try
			{
				serializer.Serialize(writer, o);

				var retVal = new XmlDocument();
				string xmlString = Encoding.UTF8.GetString(stream.ToArray());
				retVal.LoadXml(xmlString);

				return retVal;
			}
			catch (Exception ex)
			{
				// Held and rethrown after both streams close. The rethrown stack trace starts at
				// the throw in finally.
				final = ex;
			}
			finally
			{
				writer.Close();
				stream.Close();

				if (final != null)
					throw final;
			}

			//Should never return null
			return null;
		}
	}
}
