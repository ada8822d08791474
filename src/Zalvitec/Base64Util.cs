using System;
using System.Text;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
namespace Zalvitec
{
	public class Base64Util
	{
		public static string Encode(byte[] value)
		{
			return Convert.ToBase64String(value);
		}

		/// <summary>
		/// ToArray takes the whole buffer whatever Position is. This is why Serialize can pass its
		/// stream without rewinding it.
		/// </summary>
		public static string Encode(MemoryStream value)
		{
			return Convert.ToBase64String(value.ToArray());
		}

		/// <summary>
		/// Reads from the current position, and disposes the stream when done.
		/// </summary>
		public static string Encode(Stream value)
		{
			// NOTE: Ideally process is to base64 encode the stream in chunks
			// Use a chunk size that is a multiple of 3 and encode each full chunk separately
			// The encode with all of the chunks encoded separately is identical to the 
			// encoder of an entire piece of data at one time.
			
			// Base64 encoded chunks which will contain the entire encoded contents of the stream
			StringBuilder encodedContent = new StringBuilder();
			
			// Byte buffer to hold the chunked stream contents
			var chunk = new byte[0x1FFE];

			// Number of bytes currently held in the chunk
			int filled = 0;

			// Actual number of bytes read in the chunk
			int read;

			// Iterate reading the chunk until there is no data
			using (value)
			{
				// Read until we're told we've read nothing in the chunk
				while ((read = value.Read(chunk, filled, chunk.Length - filled)) > 0)
				{
					filled += read;
					// A read may return fewer bytes than asked, so bytes build up until the chunk
					// is full. 0x1FFE is 8190, a multiple of 3, so full chunks encode without
					// padding and the joined output matches a one-shot encode.
					if (filled == chunk.Length)
					{
						// Base64 encode the chunk and add it to the encoded data
						encodedContent.Append(Convert.ToBase64String(chunk, 0, filled));
						filled = 0;
					}
				}

				// Only this final partial chunk may end in '=' padding.
				if (filled > 0)
				{
					encodedContent.Append(Convert.ToBase64String(chunk, 0, filled));
				}
			}

			return encodedContent.ToString();
		}

		public static string Serialize(object graph)
		{
			// Create serializer
			BinaryFormatter serializer = new BinaryFormatter();

			// Serialize to a stream
			using (MemoryStream stream = new MemoryStream())
			{
				// Serialize graph specified to the serializer
				serializer.Serialize(stream, graph);

				// Base64 encode the serialize contents
				return Encode(stream);
			}
		}

		public static object Deserialize(string base64String)
		{
			// Create serializer
			BinaryFormatter serializer = new BinaryFormatter();

			// Convert text into memory stream
			byte[] contents = Convert.FromBase64String(base64String);
			MemoryStream memoryStream = new MemoryStream(contents);

			// Deserialize
			using (memoryStream)
			{
				return serializer.Deserialize(memoryStream);
			}
		}
	}
}
