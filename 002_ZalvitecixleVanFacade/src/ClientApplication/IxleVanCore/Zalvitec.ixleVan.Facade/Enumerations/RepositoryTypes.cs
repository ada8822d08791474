using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
	public enum RepositoryTypes
	{
		Undefined = -1,
		/// <summary>
		/// UNC based repository
		/// </summary>
		[ReadableDescription("RepositoryTypeCommonInternetFileSystemFriendlyName", "RepositoryTypeCommonInternetFileSystemDescription")]
		CommonInternetFileSystem,
		/// <summary>
		/// NFS based repository
		/// </summary>
		[ReadableDescription("RepositoryTypeNetworkFileSystemFriendlyName", "RepositoryTypeNetworkFileSystemDescription")]
		NetworkFileSystem,
		/// <summary>
		/// FTP based repository
		/// </summary>
		[ReadableDescription("RepositoryTypeFileTransferProtocolFriendlyName", "RepositoryTypeFileTransferProtocolDescription")]
		FileTransferProtocol,
		/// <summary>
		/// SSH FTP based repository
		/// </summary>
		[ReadableDescription("RepositoryTypeSshFileTransferProtocolFriendlyName", "RepositoryTypeSshFileTransferProtocolDescription")]
		SshFileTransferProtocol,
		/// <summary>
		/// UNC based repository.  No configuration is saved in database
		/// </summary>
		[ReadableDescription("RepositoryTypeCommonInternetFileSystemNonPersistentFriendlyName", "RepositoryTypeCommonInternetFileSystemNonPersistentDescription")]
		CommonInternetFileSystemNonPersistent,
		/// <summary>
		/// S3 Repository
		/// </summary>
		[ReadableDescription("RepositoryTypeAmazonS3ServiceFriendlyName", "RepositoryTypeAmazonS3ServiceDescription")]
		AmazonS3Service,
		/// <summary>
		/// NetVault based repository
		/// </summary>
		[ReadableDescription("RepositoryTypeNetVaultSmartDiskFriendlyName", "RepositoryTypeNetVaultSmartDiskDescription")]
		NetVaultSmartDisk,
		/// <summary>
		/// EMC Data Domain Boost repository
		/// </summary>
		[ReadableDescription("RepositoryTypeEMCDataDomainBoostFriendlyName", "RepositoryTypeEMCDataDomainBoostDescription")]
		EMCDataDomainBoost

	}
}
