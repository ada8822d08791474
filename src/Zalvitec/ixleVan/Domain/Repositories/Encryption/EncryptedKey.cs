using System;

namespace Zalvitec.ixleVan.Domain.Repositories.Encryption
{
    /// <summary>
    /// A repository or save point encryption key as the manifests keep it: derived from the key the user gave,
    /// salted with the owner's id (repository, or task and machine), so that the key itself is never stored.
    /// </summary>
    public class EncryptedKey
    {
        public EncryptedKey(Guid id, string identifier, string key)
        {
            Id = id;
            Identifier = identifier;
            Key = key;
        }

        public Guid Id { get; private set; }

        public string Identifier { get; private set; }

        /// <summary>
        /// The derived key.
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// Whether the key a user gave is the one this key was derived from.
        /// </summary>
        public bool KeyMatch(UnencryptedKey key)
        {
            return key != null && string.Equals(Key, key.CreateEncryptionKey(Id, Identifier).Key, StringComparison.Ordinal);
        }
    }
}
