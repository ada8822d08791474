using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Zalvitec.Cryptography
{
	public class Sha256
	{
		/// <summary>
		/// 	computes a hash from input
		/// </summary>
		/// <param name = "input"></param>
		/// <returns></returns>
		public static string Compute(string input)
		{
			// Bytes come from Encoding.Default, so the digest of non-ASCII text depends on the
			// machine's default encoding.
			return Compute(Encoding.Default.GetBytes(input));
		}

		/// <summary>
		/// 	computes a hash from input
		/// </summary>
		/// <param name = "input"></param>
		/// <returns></returns>
		public static string Compute(byte[] input)
		{
			return Compute(input, 0, input.Length);
		}

		/// <summary>
		/// 	computes a hash from input
		/// </summary>
		/// <param name = "input"></param>
		/// <returns></returns>
		public static string Compute(Stream input)
		{
			var hash = new SHA256CryptoServiceProvider();
			// Reads from the stream's current position to its end.
			var data = hash.ComputeHash(input);
			return __ToHexString(data);
		}

		/// <summary>
		/// 	computes a hash from input
		/// </summary>
		/// <param name = "input"></param>
		/// <param name = "offset"></param>
		/// <param name = "count"></param>
		/// <returns></returns>
		public static string Compute(byte[] input, int offset, int count)
		{
			var hash = new SHA256CryptoServiceProvider();
			var data = hash.ComputeHash(input, offset, count);
			return __ToHexString(data);
		}

	    /// <summary>
		/// converts a byte array into a hexadecimal string representation
		/// </summary>
		/// <param name = "data"></param>
		/// <returns></returns>
		private static string __ToHexString(byte[] data)
		{
			var sb = new StringBuilder();
			for ( var i = 0; i < data.Length; i++ )
			{
				// "x2" pads each byte to two lowercase digits, so the 32-byte SHA-256 digest
				// always gives 64 characters.
				sb.Append(data[i].ToString("x2"));
			}
			return sb.ToString();
		}

	}
}
