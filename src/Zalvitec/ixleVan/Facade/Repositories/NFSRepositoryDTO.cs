/*
 * Describes an NFS repository identified by an export directory and a target directory. It builds
 * a forward-slash path, an environment line that holds only an optional heartbeat, and an "nfs:"
 * spec string whose host is resolved to an IP address.
 */
using System;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
namespace Zalvitec.ixleVan.Facade.Repositories {
	[Serializable]
	public class NFSRepositoryDTO : RepositoryDTO {
		private const string NFS_SPECIFICATION_PREFIX = "nfs:";
		private const string COMMAND_PARAMETER_FORMAT = "{0}{1}:/{2}:/{3}:";
		protected string _baseDirectory;
		protected string _hostName;
		private string _exportDirectory;
		public NFSRepositoryDTO() {
			Type = RepositoryTypes.NetworkFileSystem;
			HeartBeatRateInSeconds = AppConfigHelper.GetValue("NfsHeartBeatRateInSeconds", 0);
		}
		public NFSRepositoryDTO(Guid id) : base(id) {
			Type = RepositoryTypes.NetworkFileSystem;
			HeartBeatRateInSeconds = AppConfigHelper.GetValue("NfsHeartBeatRateInSeconds", 0);
		}
		public string ExportDirectory {
			get {
				return _exportDirectory;
			}
			set {
				if (_exportDirectory != value) {
					_exportDirectory = value;
				}
			}
		}

		public override string Path {
			get {
				if (TargetDirectory != null) {
					return TargetDirectory.Replace("\\", "/");
				}
				return string.Empty;
			}
		}

		public override string FormattedPath {
			get {
				if (TargetDirectory != null) {
					return TargetDirectory.Replace("\\", "/");
				}
				return string.Empty;
			}
		}

		public override string FlrRepositoryString {
			get {
				// Unlike the CIFS version, a resolver exception is not caught here and propagates
				// to the caller. ExportDirectory must be non-null, because Replace is called on
				// it.
				string ip = HostResolver.RetrieveFirstIpAddressFound(HostName);
				string export = ExportDirectory.Replace('\\', '/');
				return string.Format(COMMAND_PARAMETER_FORMAT, NFS_SPECIFICATION_PREFIX, ip, export, Path);
			}
		}


		public override string ToString() {
			return string.Format("[NFSRepository: {0}, Port:{1}]", base.ToString(), TargetDirectory);
		}

		public override string EnvironmentVariables {
			get {
				// No credentials are passed, so a rate of 0 yields an empty string.
				if (HeartBeatRateInSeconds != 0) {
					return string.Format("VAR_WRITE_HB={0}", HeartBeatRateInSeconds);
				}
				return string.Empty;
			}
		}
	}
}
