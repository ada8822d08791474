/*
 * Serializable settings for an SFTP repository, built on RepositoryDTO. Both constructors set the
 * repository type and load the heartbeat rate from app config, with 0 as the fallback;
 * EnvironmentVariables reads that rate. Path, FormattedPath and FlrRepositoryString are rebuilt
 * from HostName, Port, Timeout and TargetDirectory on each read, so they follow later changes.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Repositories
{
    [Serializable]
    public class SFTPRepositoryDTO : RepositoryDTO
    {
        #region Fields

        /// <summary>
        /// Port defaults to 22 and is nullable. string.Format prints a null port as an empty string
        /// in Path and FlrRepositoryString.
        /// </summary>
        private Int32? _port = 22;
        /// <summary>
        /// Defaults to 600, which lies inside the 0 to 999 range the validator enforces.
        /// </summary>
        private Int16 _timeout = 600;
        #endregion

        #region Constructors

        public SFTPRepositoryDTO()
        {
            Type = RepositoryTypes.SshFileTransferProtocol;
            HeartBeatRateInSeconds = AppConfigHelper.GetValue("SftpHeartBeatRateInSeconds", 0);
        }

        public SFTPRepositoryDTO(Guid id) : base(id)
        {
            Type = RepositoryTypes.SshFileTransferProtocol;
            HeartBeatRateInSeconds = AppConfigHelper.GetValue("SftpHeartBeatRateInSeconds", 0);
        }

        #endregion

        #region Properties
        /// <value>FTP port</value>
        [RangeValidator(1, RangeBoundaryType.Inclusive, 65535, RangeBoundaryType.Inclusive, MessageTemplate = "Port must be 1 - 65535.")]
        public Int32? Port
        {
            get { return _port; }
            set { _port = value; }
        }

        /// <value>FTP timeout</value>
        [RangeValidator(typeof(Int16), "0", RangeBoundaryType.Inclusive, "999", RangeBoundaryType.Inclusive, MessageTemplate = "Timeout must be 0 - 999.")]
        public Int16 Timeout
        {
            get { return _timeout; }
            set { _timeout = value; }
        }

        /// <value>Complete SFTP path to the repository</value>
        public override string Path
        {
            // Example: HostName "backup", Port 22 and TargetDirectory "vm/a" give
            // "backup:22/vm/a".
            get { return string.Format("{0}:{1}/{2}", HostName, Port, TargetDirectory); }
        }

        /// <value>SFTP environment variables</value>
        public override string EnvironmentVariables
        {
            get
            {
                // A rate of 0 leaves out the heartbeat variable. A rate of 30 appends
                // "VAR_WRITE_HB=30" after the credentials.
                if(HeartBeatRateInSeconds == 0) return string.Format("OSFTP_USERNAME={0} OSFTP_PASSWORD={1}", UserName, UserPassword);
                return string.Format("OSFTP_USERNAME={0} OSFTP_PASSWORD={1} VAR_WRITE_HB={2}", UserName, UserPassword, HeartBeatRateInSeconds);
            }
        }

        /// <value>Formatted FTP path</value>
        public override string FormattedPath
        {
            // Turns every backslash into a forward slash, so "vm\a" becomes "vm/a". A null
            // TargetDirectory throws NullReferenceException here.
            get { return TargetDirectory.Replace("\\", "/"); }
        }

        /// <value>Repository string used for flr operations.</value>
        public override string FlrRepositoryString
        {
            get
            {
                string targetDirectory = TargetDirectory;
                // Adds a leading slash when one is missing, so "vm/a" becomes "/vm/a". A null or
                // empty directory is left as it is.
                if(!string.IsNullOrEmpty(targetDirectory) && targetDirectory[0] != '/') targetDirectory = '/' + targetDirectory;
                // With HostName "h", Port 22, Timeout 600 and directory "/vm/a", this yields
                // "osftp:h:22:600:/vm/a".
                string flrPath = string.Format("osftp:{0}:{1}:{2}:{3}",
                                            HostName,
                                            Port,
                                            Timeout,
                                            targetDirectory
                                            );
                return flrPath;
            }
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return string.Format("[SFTPRepository: {0}, Port:{1}]", base.ToString(), Port);
        }
        #endregion
    }
}
