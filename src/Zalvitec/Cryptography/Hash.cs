using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Zalvitec.Cryptography
{
	public class Hash
	{
		/// <summary>
		/// 	computes a hash from input
		/// </summary>
		/// <param name = "input"></param>
		/// <returns></returns>
		public static string Compute(string input)
		{
			// Bytes come from Encoding.Default, while ComputeToGuid uses UTF-8, so the two can
			// hash different bytes for the same non-ASCII text.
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
			var sha1 = SHA1.Create();
			// Hashes from the stream's current position to its end.
			var data = sha1.ComputeHash(input);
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
			var sha1 = SHA1.Create();
			var data = sha1.ComputeHash(input, offset, count);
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
				// "x2" pads each byte to two lowercase digits (10 becomes "0a"), so a 20-byte
				// SHA-1 digest always gives 40 characters.
				sb.Append(data[i].ToString("x2"));
			}
			return sb.ToString();
		}
        /// <summary>
        /// Generates a GUID from a hash of a string.  This will always return the same GUID.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static Guid ComputeToGuid(string input) 
        {
            // Null and empty input both map to Guid.Empty and cannot be told apart.
            if (string.IsNullOrEmpty(input))
            {
                return Guid.Empty;
            }
            byte[] Data = Encoding.UTF8.GetBytes(input);
            byte[] Hash = new SHA1CryptoServiceProvider().ComputeHash(Data);
            Byte[] TempData = new Byte[16];
            // SHA-1 yields 20 bytes; only the first 16 fit a Guid, so the last 4 are dropped.
            Array.Copy(Hash, TempData, 16);
            return new Guid(TempData);
        }
	}
}
