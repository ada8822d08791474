/*
 * Turns objects into BinaryFormatter byte arrays and back for EncrypterDecrypter; ToBytes and
 * ToObject are inverses, and each passes null through as null.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace Zalvitec.Cryptography
{
	/// <summary>
	/// Common serialization utilities.
	/// </summary>
	internal static class SerializationUtilities
	{
		public static byte[] ToBytes(object value)
		{
			byte[] retval = null;

			if (value != null)
			{
				using (MemoryStream stream = new MemoryStream())
				{
					new BinaryFormatter().Serialize(stream, value);
					// ToArray copies only the bytes written, not the stream's larger internal
					// buffer.
					retval = stream.ToArray();
				}
			}
			return retval;
		}

		public static object ToObject(byte[] serializedObject)
		{
			object retval = null;

			if (serializedObject != null)
			{
				using (MemoryStream stream = new MemoryStream(serializedObject))
				{
					return new BinaryFormatter().Deserialize(stream);
				}
			}

			return retval;
		}

		/// <summary>
		/// Unlike ToObject, a null array throws here because MemoryStream rejects null, and the new
		/// T binder decides which types the formatter resolves.
		/// </summary>
		public static object ToObject<T>(byte[] serializedObject)
			where T : SerializationBinder, new()
		{
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new T();
			using (MemoryStream stream = new MemoryStream(serializedObject))
			{
				return bf.Deserialize(stream);
			}
		}
	}
}
