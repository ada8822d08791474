/*
 * Repository record addressed by host, storage unit and target directory. Both constructors set
 * the repository type and read the heartbeat rate from app configuration. The overrides build the
 * path strings, the FLR repository string, and the environment variables that carry credentials,
 * library directory and heartbeat rate.
 */
using System;
using Zalvitec.BET.DependencyManagement;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.Common;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using ExecutionContext = Zalvitec.Shell.DependencyManagement.ExecutionContext;

namespace Zalvitec.ixleVan.Facade.Repositories
{
	[Serializable]
	public class DDBoostRepositoryDTO : RepositoryDTO
	{
		private string _storageunit = string.Empty;

        public DDBoostRepositoryDTO()
        {
            Type = RepositoryTypes.EMCDataDomainBoost;
            // Reads the key DdboostHeartBeatRateInSeconds with 0 passed as the default. A rate of
            // 0 later means no heartbeat variable is emitted.
            this.HeartBeatRateInSeconds = AppConfigHelper.GetValue("DdboostHeartBeatRateInSeconds", 0);
        }

        public DDBoostRepositoryDTO(Guid id)
            : base(id)
		{
            Type = RepositoryTypes.EMCDataDomainBoost;
            this.HeartBeatRateInSeconds = AppConfigHelper.GetValue("DdboostHeartBeatRateInSeconds", 0);
        }

	    public string StorageUnit
	    {
	        get { return _storageunit; }
	        // Leading and trailing slashes are stripped, so "/su1/" is stored as "su1";
	        // FlrRepositoryString adds a single leading slash back.
	        set { _storageunit = value.Trim(new char[] { '/' }); }
	    }

		public string LibraryLocation
		{
			get
			{
				// Computed on every read: each call creates a new package and dependency manager
				// and verifies readiness before returning the path. EnvironmentVariables repeats
				// this work each time.
				var cygwinPackage = new IxlevanCygwinPackage();
				var dependencyManager = new LocalDependencyManager(ExecutionContext.Local);
				dependencyManager.VerifyReadyToRunCommand(cygwinPackage);
				return cygwinPackage.DdbPath;
			}
		}
		public override string Path
		{
			// For example, host dd01, storage unit su1 and target directory a/b give
			// "dd01:/su1:a/b".
			get { return string.Format("{0}:/{1}:{2}", HostName, StorageUnit, TargetDirectory); }
		}

		public override string EnvironmentVariables
		{
            get
            {
                // A rate of 0 omits VAR_WRITE_HB, while a rate of 30 appends VAR_WRITE_HB=30 after
                // the library directory.
                if (HeartBeatRateInSeconds == 0)
                    return string.Format("DDB_USERNAME={0} DDB_PASSWORD={1} DDB_LIBDIR={2}", UserName, UserPassword, LibraryLocation);
                else
                    return string.Format("DDB_USERNAME={0} DDB_PASSWORD={1} DDB_LIBDIR={2} VAR_WRITE_HB={3}", UserName, UserPassword, LibraryLocation, HeartBeatRateInSeconds); 
            }
		}

        public override string FormattedPath
        {
            // Same layout as Path, but backslashes in the storage unit become forward slashes.
            get { return string.Format("{0}:/{1}:{2}", HostName, StorageUnit.Replace("\\", "/"), TargetDirectory); }
        }

		/// <summary>
		/// Returns repository string to use with FLR
		/// </summary>
		public override string FlrRepositoryString
		{
			get
			{
                string storageunit = StorageUnit;
                // StorageUnit is stored without edge slashes, so a non-empty unit always gains one
                // leading slash here; an empty one stays empty.
                if (!string.IsNullOrEmpty(storageunit) && storageunit[0] != '/')
                    storageunit = "/" + storageunit;

                string hostIpAddress;
                // If resolving the host name throws, the raw host name is used instead. For
                // example, a failed lookup for dd01 with unit su1 and directory a/b gives
                // "ddb:dd01:/su1:a/b".
                try
                {
                    hostIpAddress = HostResolver.RetrieveFirstIpAddressFound(HostName);
                }
                catch (Exception)
                {
                    hostIpAddress = HostName;
                }

                string repository = string.Format("ddb:{0}:{1}:{2}", hostIpAddress, storageunit, TargetDirectory);

			    return repository;
			}
		}

        /// <summary>
        /// Returns a string representation of the DDBoostRepository (base repository data and StorageUnit)
        /// </summary>
        /// <returns>a string representation of the DDBoostRepository</returns>
        public override string ToString()
        {
            return string.Format("[DDBoostRepository: {0}, StorageUnit:{1}]", base.ToString(), StorageUnit);
        }
	}
}
