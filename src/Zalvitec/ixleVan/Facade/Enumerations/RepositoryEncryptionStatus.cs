using System;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	[Serializable]
	public enum RepositoryEncryptionStatus
	{
		NoEncryption,
		EncryptionNotMatch,
		EncryptionMatch,
		EmptyRepository,
		HasNoLocalMetaData,
		// names that other versions of the callers use for the same values
		PasswordVerified = EncryptionMatch,
		PasswordEmpty = NoEncryption,
		EncryptInvalid = EncryptionNotMatch
	}
}
