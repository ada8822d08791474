/*
 * Storage kinds for a repository. Undefined is -1, so the first real kind,
 * CommonInternetFileSystem, lands on 0 and the following implicit members run up to CIFSOnServer
 * at 8. Short aliases then reuse those values and repeat their target's description keys, and five
 * more kinds continue with explicit values 9–13. The default value of a field of this type is
 * therefore CommonInternetFileSystem, not Undefined.
 */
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
		EMCDataDomainBoost,
		/// <summary>
		/// CIFS based repository on the ixleVan server
		/// </summary>
		CIFSOnServer,
		// names that other versions of the callers use for the same values
		[ReadableDescription("RepositoryTypeCommonInternetFileSystemFriendlyName", "RepositoryTypeCommonInternetFileSystemDescription")]
		CIFS = CommonInternetFileSystem,
		[ReadableDescription("RepositoryTypeNetworkFileSystemFriendlyName", "RepositoryTypeNetworkFileSystemDescription")]
		NFS = NetworkFileSystem,
		[ReadableDescription("RepositoryTypeFileTransferProtocolFriendlyName", "RepositoryTypeFileTransferProtocolDescription")]
		FTP = FileTransferProtocol,
		[ReadableDescription("RepositoryTypeSshFileTransferProtocolFriendlyName", "RepositoryTypeSshFileTransferProtocolDescription")]
		SFTP = SshFileTransferProtocol,
		[ReadableDescription("RepositoryTypeAmazonS3ServiceFriendlyName", "RepositoryTypeAmazonS3ServiceDescription")]
		Amazon_S3 = AmazonS3Service,
		[ReadableDescription("RepositoryTypeAmazonS3ServiceFriendlyName", "RepositoryTypeAmazonS3ServiceDescription")]
		S3 = AmazonS3Service,
		[ReadableDescription("RepositoryTypeNetVaultSmartDiskFriendlyName", "RepositoryTypeNetVaultSmartDiskDescription")]
		NVSD = NetVaultSmartDisk,
		/// <summary>
		/// Four consecutive aliases here all equal value 7; Enum.Parse accepts each spelling, but
		/// code should not rely on which of the five names sharing 7 Enum.ToString returns.
		/// </summary>
		[ReadableDescription("RepositoryTypeEMCDataDomainBoostFriendlyName", "RepositoryTypeEMCDataDomainBoostDescription")]
		DDBoost = EMCDataDomainBoost,
		[ReadableDescription("RepositoryTypeEMCDataDomainBoostFriendlyName", "RepositoryTypeEMCDataDomainBoostDescription")]
		DD_BOOST = EMCDataDomainBoost,
		[ReadableDescription("RepositoryTypeEMCDataDomainBoostFriendlyName", "RepositoryTypeEMCDataDomainBoostDescription")]
		DataDomainBoost = EMCDataDomainBoost,
		[ReadableDescription("RepositoryTypeEMCDataDomainBoostFriendlyName", "RepositoryTypeEMCDataDomainBoostDescription")]
		DataDomain = EMCDataDomainBoost,
		/// <summary>
		/// UNC is 9, the first value after CIFSOnServer (8), and stays distinct from CIFS (0);
		/// adding a member without an initializer between Undefined and CIFSOnServer would push
		/// CIFSOnServer to 9 and make it equal UNC.
		/// </summary>
		UNC = 9,
		/// <summary>
		/// Like Undefined and CIFSOnServer, UNC through VCloudSecondaryDatastore carry no
		/// ReadableDescription.
		/// </summary>
		SelfContainedVdp = 10,
		BuiltIn = 11,
		VMwareSecondaryDatastore = 12,
		VCloudSecondaryDatastore = 13,
		/// <summary>
		/// NVSDProxy is an alias (value 6) listed after the explicit members; since it has an
		/// initializer it does not shift any numbering.
		/// </summary>
		[ReadableDescription("RepositoryTypeNetVaultSmartDiskFriendlyName", "RepositoryTypeNetVaultSmartDiskDescription")]
		NVSDProxy = NetVaultSmartDisk

	}
}
