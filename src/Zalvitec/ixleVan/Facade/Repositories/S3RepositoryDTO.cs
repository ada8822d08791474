/*
 * Describes an Amazon S3 repository. It keeps the access identifier and secret key, reports itself
 * as black-boxed, uses the host name as its path text, and passes only an optional heartbeat
 * setting as environment variables.
 */
using System;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Repositories
{
    [Serializable]
    public class S3RepositoryDTO : RepositoryDTO
    {
        protected string _baseDirectory;
        protected string _AWSAccessIdentifier;
        private string _SecretAccessKey;

        /// <summary>
        /// Both constructors set the repository type and read the heartbeat rate from the
        /// S3HeartBeatRateInSeconds app setting, passing 0 as the fallback.
        /// </summary>
        public S3RepositoryDTO()
        {
            Type = RepositoryTypes.AmazonS3Service;
            HeartBeatRateInSeconds = AppConfigHelper.GetValue("S3HeartBeatRateInSeconds", 0);
        }

        public S3RepositoryDTO(Guid id )
            :base(id)
        {
            Type = RepositoryTypes.AmazonS3Service;
            HeartBeatRateInSeconds = AppConfigHelper.GetValue("S3HeartBeatRateInSeconds", 0);
        }

        #region Properties
        public string AWSAccessIdentifier
        {
            get { return _AWSAccessIdentifier; }
            set
            {
                // Assigns only when the value differs, which has the same result as a plain
                // assignment.
                if (_AWSAccessIdentifier != value)
                {
                    _AWSAccessIdentifier = value;
                }
            }
        }

        public string SecretAccessKey
        {
            get { return _SecretAccessKey; }
            set { if (_SecretAccessKey != value) { _SecretAccessKey = value; } }
        }
        /// <summary>
        /// The getter returns true whatever was set; the setter still writes the base field
        /// _isBlackBoxed.
        /// </summary>
        public override bool IsBlackBoxed
        {
            get { return true; }
            set { _isBlackBoxed = value; }
        }
        public override string Path
        {
            get { return string.Format("[Amazon S3 Repository: {0}]", this.HostName); }
        }

        public override string FormattedPath
        {
            get { return HostName; }
        }

        public override string EnvironmentVariables
        {
            get 
            { 
                // A nonzero rate gives, for example, VAR_WRITE_HB=30; zero gives an empty string.
                if (this.HeartBeatRateInSeconds != 0)
                {
                    return string.Format("VAR_WRITE_HB={0}",this.HeartBeatRateInSeconds);
                }
                else
                {
                    return string.Empty;
                }
                
            }
        }
        #endregion
    }
}
