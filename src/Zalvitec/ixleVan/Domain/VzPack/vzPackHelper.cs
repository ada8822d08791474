using System;

namespace Zalvitec.ixleVan.Domain.VzPack
{
	/// <summary>
	/// Offers a collection of methods that will help with creating vzPacka
	/// </summary>
	internal static class vzPackHelper
	{
		//Convert string to byte array (adwards compatibility)
		/// <summary>
		/// Converts the given string into a byte[]
		/// </summary>
		/// <param name="str">The string to convert</param>
		/// <returns></returns>
		internal static byte[] ToByteStream(this string str)
		{
			// Each char keeps only its low 8 bits. For example, 'A' (U+0041) becomes 0x41. Output
			// length equals the char count.
			char[] charStream = str.ToCharArray();
			byte[] byteStream = new byte[charStream.Length];

			int count = 0;
			foreach (char c in charStream)
			{
				byteStream[count++] = (byte)c;
			}

			return byteStream;
		}

		// Convert int to bytr array (adwards compatibility)
		/// <summary>
		/// Converts the given int into a byte[]
		/// </summary>
		/// <param name="val">The int to convert</param>
		/// <returns></returns>
		internal static byte[] ToByteStream(this int val)
		{
			// Byte order follows the machine. On little-endian hosts, 1 gives 01 00 00 00.
			return BitConverter.GetBytes(val);
		}

		/// <summary>
		/// Adds the given byte[] to the end
		/// </summary>
		/// <param name="val"></param>
		/// <param name="bytes"></param>
		/// <returns></returns>
		internal static byte[] Add(this byte[] val, byte[] bytes)
		{
			// Always returns a new array; neither input is modified.
			byte[] ret = new byte[val.Length + bytes.Length];
			val.CopyTo(ret, 0);
			bytes.CopyTo(ret, val.Length);
			return ret;
		}

		/// <summary>
		/// Adds the given byte[] arrays to the end
		/// </summary>
		/// <param name="byteArrays"></param>
		/// <returns></returns>
		internal static byte[] Add(this byte[] val, params byte[][] byteArrays)
		{
			// Clone keeps the result independent of val even when no arrays are passed.
			byte[] ret = (byte[])val.Clone();
			foreach(byte[] b in byteArrays)
			{
				ret = Add(ret, b);
			}
			return ret;
		}
	}
}
