using System;
using System.Security.Cryptography;
using System.Text;

namespace Zalvitec.ixleVan.Domain.Repositories.Encryption
{
    /// <summary>
    /// An encryption key as the user gave it, with the id of what it protects (repository, or task and machine).
    /// </summary>
    public class UnencryptedKey
    {
        private const int Iterations = 1000;
        private const int KeyLength = 32;

        public UnencryptedKey(Guid id, string identifier, string key)
        {
            Id = id;
            Identifier = identifier;
            Key = key;
        }

        public Guid Id { get; private set; }

        public string Identifier { get; private set; }

        public string Key { get; private set; }

        /// <summary>
        /// The key to keep in the manifest.
        /// </summary>
        public EncryptedKey CreateEncryptionKey()
        {
            return CreateEncryptionKey(Id, Identifier);
        }

        internal EncryptedKey CreateEncryptionKey(Guid id, string identifier)
        {
            byte[] salt = Encoding.UTF8.GetBytes(id.ToString("N") + (identifier ?? string.Empty));
            using (var derive = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(Key ?? string.Empty), salt, Iterations))
            {
                return new EncryptedKey(id, identifier, Convert.ToBase64String(derive.GetBytes(KeyLength)));
            }
        }
    }
}
