/*
 * Extends the repository entity for S3 with an access identifier and secret key. Its exists,
 * create and delete bucket commands each return a bool, matching the S3 calls on
 * IRepositoryProvider.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using Zalvitec.Common.Domain;
    using Zalvitec.ixleVan.Facade.DTO;

    public interface IS3RepositoryBE : IRepositoryBE, ITargetPathBuildable
    {
        string AWSAccessIdentifier { get; set; }
        string SecretAccessKey { get; set; }

        bool DoCommandS3BucketExist();
        bool DoCommandS3CreateBucket();
        bool DoCommandS3DeleteBucket();
    }
}
