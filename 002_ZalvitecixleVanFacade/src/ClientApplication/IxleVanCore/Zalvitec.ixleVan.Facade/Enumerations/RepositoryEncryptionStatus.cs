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
		HasNoLocalMetaData
	}
}
