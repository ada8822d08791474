using System.Security.Cryptography;

namespace Zalvitec.Cryptography
{
	public static class EncrypterDecrypter
	{
	    public enum DataType
		{
			String,
			ByteArray,
			Object,
			Integer = Object
		}
		#region Encrypt Methods
		static public byte[] Encrypt(object itemToEncrypt, string passPhrase, string initVector, byte[] entropy)
		{
			return EncrypterDecrypter.Encrypt(itemToEncrypt, passPhrase, initVector, entropy, EncrypterDecrypter.DataType.Object);
		}

		/// <summary>
		/// 	Encrypts a byte array.
		/// </summary>
		/// <param name = "itemToEncrypt"></param>
		/// <param name = "passPhrase"></param>
		/// <param name = "initVector"></param>
		/// <param name = "entropy"></param>
		/// <returns></returns>
		static public byte[] Encrypt(byte[] itemToEncrypt, string passPhrase, string initVector, byte[] entropy)
		{
			return EncrypterDecrypter.Encrypt(itemToEncrypt, passPhrase, initVector, entropy, EncrypterDecrypter.DataType.ByteArray);
		}

		/// <summary>
		/// 	Encrypts a string.
		/// </summary>
		/// <param name = "itemToEncrypt"></param>
		/// <param name = "passPhrase"></param>
		/// <param name = "initVector"></param>
		/// <param name = "entropy"></param>
		/// <returns></returns>
		static public byte[] Encrypt(string itemToEncrypt, string passPhrase, string initVector, byte[] entropy)
		{
			return EncrypterDecrypter.Encrypt(itemToEncrypt, passPhrase, initVector, entropy, EncrypterDecrypter.DataType.String);
		}

		/// <summary>
		/// 	Encrypts an item.
		/// </summary>
		/// <param name = "itemToEncrypt"></param>
		/// <param name = "passPhrase"></param>
		/// <param name = "initVector"></param>
		/// <param name = "entropy"></param>
		/// <param name = "dataType"></param>
		/// <returns></returns>
		static public byte[] Encrypt(object itemToEncrypt, string passPhrase, string initVector, byte[] entropy, EncrypterDecrypter.DataType dataType)
		{
			return EncrypterDecrypter.Encrypt(itemToEncrypt, passPhrase, initVector, entropy, dataType, true);
		}

		/// <summary>
		/// 	Encrypts a string.
		/// </summary>
		/// <param name = "itemToEncrypt"></param>
		/// <param name = "passPhrase"></param>
		/// <param name = "initVector"></param>
		/// <param name = "entropy"></param>
		/// <param name = "useLocalMachineDataProtectionScope"></param>
		/// <returns></returns>
		static public byte[] Encrypt(string itemToEncrypt, string passPhrase, string initVector, byte[] entropy, bool useLocalMachineDataProtectionScope)
		{
			return EncrypterDecrypter.Encrypt(itemToEncrypt, passPhrase, initVector, entropy, EncrypterDecrypter.DataType.String, useLocalMachineDataProtectionScope);
		}

		/// <summary>
		/// 	Encrypts an item.
		/// </summary>
		/// <param name = "itemToEncrypt"></param>
		/// <param name = "passPhrase"></param>
		/// <param name = "initVector"></param>
		/// <param name = "entropy"></param>
		/// <param name = "dataType"></param>
		/// <param name = "useLocalMachineDataProtectionScope"></param>
		/// <returns></returns>
		static private byte[] Encrypt(object itemToEncrypt, string passPhrase, string initVector, byte[] entropy, EncrypterDecrypter.DataType dataType, bool useLocalMachineDataProtectionScope)
		{
			RijndaelEnhanced sourceTunnel = new RijndaelEnhanced(passPhrase, initVector);

			byte[] sourceBytes = null;

			switch (dataType)
			{
				case EncrypterDecrypter.DataType.String: sourceBytes = SerializationUtilities.ToBytes(itemToEncrypt as string); break;
				case EncrypterDecrypter.DataType.ByteArray: sourceBytes = itemToEncrypt as byte[]; break;
				case EncrypterDecrypter.DataType.Object: sourceBytes = SerializationUtilities.ToBytes(itemToEncrypt); break;
				default: sourceBytes = SerializationUtilities.ToBytes(itemToEncrypt as string); break;
			}

			sourceBytes = sourceTunnel.EncryptToBytes(sourceBytes);

			byte[] encryptedBytes = null;

			if (useLocalMachineDataProtectionScope)
			{
				encryptedBytes = System.Security.Cryptography.ProtectedData.Protect(sourceBytes, entropy, System.Security.Cryptography.DataProtectionScope.LocalMachine);
				return encryptedBytes;
			}

			return sourceBytes;
		}
		#endregion

		#region Decrypt Methods

		/// <summary>
		/// 	Decrypts a encrypted string.
		/// </summary>
		/// <param name = "stringToDecrypt"></param>
		/// <param name = "passPhrase"></param>
		/// <param name = "initVector"></param>
		/// <param name = "entropy"></param>
		/// <returns></returns>
		static public string Decrypt(byte[] stringToDecrypt, string passPhrase, string initVector, byte[] entropy)
		{
			return EncrypterDecrypter.Decrypt(stringToDecrypt, passPhrase, initVector, entropy, EncrypterDecrypter.DataType.String, true) as string;
		}

		/// <summary>
		/// 	Decrypts a encrypted string.
		/// </summary>
		/// <param name = "stringToDecrypt"></param>
		/// <param name = "passPhrase"></param>
		/// <param name = "initVector"></param>
		/// <param name = "entropy"></param>
		/// <param name = "useLocalMachineDataProtectionScope"></param>
		/// <returns></returns>
		static public string Decrypt(byte[] stringToDecrypt, string passPhrase, string initVector, byte[] entropy, bool useLocalMachineDataProtectionScope)
		{
			return EncrypterDecrypter.Decrypt(stringToDecrypt, passPhrase, initVector, entropy, EncrypterDecrypter.DataType.String, useLocalMachineDataProtectionScope) as string;
		}

		/// <summary>
		/// 	Decrypts a encrypted item.
		/// </summary>
		/// <param name = "stringToDecrypt"></param>
		/// <param name = "passPhrase"></param>
		/// <param name = "initVector"></param>
		/// <param name = "entropy"></param>
		/// <param name = "dataType"></param>
		/// <returns></returns>
		static public object Decrypt(byte[] stringToDecrypt, string passPhrase, string initVector, byte[] entropy, EncrypterDecrypter.DataType dataType)
		{
			return EncrypterDecrypter.Decrypt(stringToDecrypt, passPhrase, initVector, entropy, dataType, true);
		}

		/// <summary>
		/// 	Decrypts a encrypted item.
		/// </summary>
		/// <param name = "stringToDecrypt"></param>
		/// <param name = "passPhrase"></param>
		/// <param name = "initVector"></param>
		/// <param name = "entropy"></param>
		/// <param name = "useLocalMachineDataProtectionScope"></param>
		/// <param name = "dataType"></param>
		/// <returns></returns>
		static public object Decrypt(byte[] stringToDecrypt, string passPhrase, string initVector, byte[] entropy, bool useLocalMachineDataProtectionScope, EncrypterDecrypter.DataType dataType)
		{
			return EncrypterDecrypter.Decrypt(stringToDecrypt, passPhrase, initVector, entropy, dataType, useLocalMachineDataProtectionScope);
		}

		static private object Decrypt(byte[] stringToDecrypt, string passPhrase, string initVector, byte[] entropy, EncrypterDecrypter.DataType dataType, bool useLocalMachineDataProtectionScope)
		{
			object returnValue = null;

			RijndaelEnhanced sourceTunnel = new RijndaelEnhanced(passPhrase, initVector);
			//Decrypt.
			byte[] encryptedBytes = useLocalMachineDataProtectionScope ? System.Security.Cryptography.ProtectedData.Unprotect(stringToDecrypt, entropy, DataProtectionScope.LocalMachine) : stringToDecrypt;
			byte[] decryptedBytes = sourceTunnel.DecryptToBytes(encryptedBytes);

			switch (dataType)
			{
				case EncrypterDecrypter.DataType.String: returnValue = SerializationUtilities.ToObject(decryptedBytes); break;
				case EncrypterDecrypter.DataType.ByteArray: returnValue = decryptedBytes; break;
				case EncrypterDecrypter.DataType.Object: returnValue = SerializationUtilities.ToObject(decryptedBytes); break;
			}

			return returnValue;
		}
		/// <summary>
		/// 	Decrypts a encrypted item.
		/// </summary>
		/// <typeparam name = "T">Custom SerializationBinder for use with the BinaryFormatter</typeparam>
		/// <param name = "stringToDecrypt"></param>
		/// <param name = "passPhrase"></param>
		/// <param name = "initVector"></param>
		/// <param name = "entropy"></param>
		/// <param name = "useLocalMachineDataProtectionScope"></param>
		/// <returns></returns>
		static public object Decrypt<T>(byte[] stringToDecrypt, string passPhrase, string initVector, byte[] entropy, bool useLocalMachineDataProtectionScope)
			where T : System.Runtime.Serialization.SerializationBinder, new()
		{
			object returnValue = null;
			RijndaelEnhanced sourceTunnel = new RijndaelEnhanced(passPhrase, initVector);
			//Decrypt.
			byte[] encryptedBytes = useLocalMachineDataProtectionScope ? System.Security.Cryptography.ProtectedData.Unprotect(stringToDecrypt, entropy, DataProtectionScope.LocalMachine) : stringToDecrypt;
			byte[] decryptedBytes = sourceTunnel.DecryptToBytes(encryptedBytes);

			returnValue = SerializationUtilities.ToObject<T>(decryptedBytes);
			
			return returnValue;
		}
		#endregion
	}
}
