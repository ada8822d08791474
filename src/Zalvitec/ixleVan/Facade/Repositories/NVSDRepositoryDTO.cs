/*
 * Describes a NetVault SmartDisk repository reached over HTTP. It adds a port and a timeout to the
 * base repository DTO and uses them to build the Path, the EnvironmentVariables string and the
 * FlrRepositoryString.
 */
using System;

using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Repositories
{
    [Serializable]
    public class NVSDRepositoryDTO : RepositoryDTO
    {
        #region Member Variables
        /// <summary>
        /// Defaults used until the properties are set: port 37453 and timeout 300.
        /// </summary>
        private int? _port = 37453;
        private short _timeout = 300;
        #endregion
        #region Constructors
        /// <summary>
        /// Both constructors set the repository type and read the heartbeat rate from the
        /// NvsdHeartBeatRateInSeconds app setting, passing 0 as the fallback; a rate of 0 leaves
        /// VAR_WRITE_HB out of EnvironmentVariables.
        /// </summary>
        public NVSDRepositoryDTO()
        {
            Type = RepositoryTypes.NetVaultSmartDisk;
            HeartBeatRateInSeconds = AppConfigHelper.GetValue("NvsdHeartBeatRateInSeconds", 0);
        }
        public NVSDRepositoryDTO(Guid id)
            : base(id)
        {
            Type = RepositoryTypes.NetVaultSmartDisk;
            HeartBeatRateInSeconds = AppConfigHelper.GetValue("NvsdHeartBeatRateInSeconds", 0);
        }
        #endregion

        #region Properties
        /// <summary>
        /// The range rules apply only when Enterprise Library validation is run on the object; the
        /// setters themselves accept any value.
        /// </summary>
        [RangeValidator(1, RangeBoundaryType.Inclusive, 65535, RangeBoundaryType.Inclusive,
            MessageTemplate = "Port must be 1 - 65535.")]
        public int? Port
        {
            get { return _port; }
            set { _port = value; }
        }

        [RangeValidator(typeof(short), "0", RangeBoundaryType.Inclusive, "999", RangeBoundaryType.Inclusive,
            MessageTemplate = "Timeout must be 0 - 999.")]
        public short Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        public override string Path
        {
            get { return string.Format("http://{0}:{1}/{2}", this.HostName, Port, this.TargetDirectory); }
        }

        public override string EnvironmentVariables
        {
            get
            {
                if (HeartBeatRateInSeconds == 0)
                {
                    // Without a heartbeat, only the credentials and timeout are passed, as
                    // space-separated KEY=value pairs.
                    return string.Format("HTTP_USERNAME={0} HTTP_PASSWORD={1} HTTP_TIMEOUT={2}", UserName, UserPassword, Timeout);
                }
                else
                {
                    return string.Format("HTTP_USERNAME={0} HTTP_PASSWORD={1} HTTP_TIMEOUT={2} VAR_WRITE_HB={3}", UserName, UserPassword, Timeout, HeartBeatRateInSeconds);
                }
            }
        }

        public override string FormattedPath
        {
            // Turns backslashes into forward slashes, so data\sub becomes data/sub.
            get { return this.TargetDirectory.Replace("\\", "/"); }
        }
        
        public override string FlrRepositoryString
        {
            get
            {
                string directory = this.TargetDirectory;

                if (!string.IsNullOrEmpty(directory))
                {
                    // A leading slash is added when missing, so data becomes /data, giving
                    // http:nas01:37453:/data:. A null or empty directory is used as is.
                    if (directory[0] != '/')
                        directory = "/" + directory;
                }

                return string.Format("http:{0}:{1}:{2}:", HostName, this.Port, directory);
            }
        }

        public override string ToString()
        {
            return string.Format("[NVSDRepository: {0}, Port:{1}]", base.ToString(), Port);
        }
        #endregion
    }
}
