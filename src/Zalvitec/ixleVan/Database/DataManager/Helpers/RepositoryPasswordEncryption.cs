/*
 * Encrypts and decrypts repository passwords through EncrypterDecrypter, and both methods pass the
 * same fixed pass phrase, init vector and entropy bytes.
 */
using Zalvitec.Cryptography;

namespace Zalvitec.ixleVan.Database.DataManager.Helpers
{
    internal class RepositoryPasswordEncryption
    {
        #region Constants

        /// <summary>
        /// Computed once as the UTF-8 bytes of EntropyString.
        /// </summary>
        private static readonly byte[] Entropy = System.Text.Encoding.UTF8.GetBytes(EntropyString);
        private const string EntropyString = "<ENTROPY>";

        private const string InitVector = "<INIT_VECTOR_16>";
        private const string PassPhrase = "<PASSPHRASE>";

        #endregion

        public static string Decrypt(byte[] input)
        {
            return EncrypterDecrypter.Decrypt(input, PassPhrase, InitVector, Entropy);
        }

        public static byte[] Encrypt(string input)
        {
            return EncrypterDecrypter.Encrypt(input, PassPhrase, InitVector, Entropy);
        }
    }
}
