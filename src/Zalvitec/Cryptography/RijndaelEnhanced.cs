using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Zalvitec.Cryptography
{
	/// <summary>
	/// 	Symmetric (Rijndael, 256-bit key) encryption of bytes with a key derived from a pass phrase and an init vector.
	/// </summary>
	public class RijndaelEnhanced
	{
		private readonly byte[] _key;
		private readonly byte[] _initVector;

		public RijndaelEnhanced(string passPhrase, string initVector)
		{
			byte[] salt = Encoding.UTF8.GetBytes(initVector);
			using (var derived = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(passPhrase), salt.Length < 8 ? new byte[8] : salt, 1000))
			{
				_key = derived.GetBytes(32);
				_initVector = derived.GetBytes(16);
			}
		}

		public byte[] EncryptToBytes(byte[] plainBytes)
		{
			using (var rijndael = new RijndaelManaged())
			{
				return Transform(rijndael.CreateEncryptor(_key, _initVector), plainBytes);
			}
		}

		public byte[] DecryptToBytes(byte[] cipherBytes)
		{
			using (var rijndael = new RijndaelManaged())
			{
				return Transform(rijndael.CreateDecryptor(_key, _initVector), cipherBytes);
			}
		}

		private static byte[] Transform(ICryptoTransform transform, byte[] bytes)
		{
			using (var output = new MemoryStream())
			{
				using (var crypto = new CryptoStream(output, transform, CryptoStreamMode.Write))
				{
					crypto.Write(bytes, 0, bytes.Length);
				}
				return output.ToArray();
			}
		}
	}
}
