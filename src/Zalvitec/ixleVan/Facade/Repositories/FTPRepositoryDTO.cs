/*
 * Describes an FTP repository with a port that defaults to 21 and a timeout that defaults to 600.
 * It builds a forward-slash path, an environment-variable line with username, password and an
 * optional heartbeat, and an "ftp:" spec string. The heartbeat rate is read from configuration at
 * construction and is 0 when the setting is absent.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
namespace Zalvitec.ixleVan.Facade.Repositories {
	[Serializable]
	public class FTPRepositoryDTO : RepositoryDTO {
		private int?_port = 21;
		/// <summary>
		/// The default of 600 lies inside the 0-999 range the validator allows.
		/// </summary>
		private short _timeout = 600;
		public FTPRepositoryDTO() {
			Type = RepositoryTypes.FileTransferProtocol;
			HeartBeatRateInSeconds = AppConfigHelper.GetValue("FtpHeartBeatRateInSeconds", 0);
		}
		public FTPRepositoryDTO(Guid id) : base(id) {
			Type = RepositoryTypes.FileTransferProtocol;
			HeartBeatRateInSeconds = AppConfigHelper.GetValue("FtpHeartBeatRateInSeconds", 0);
		}

		[RangeValidator(1, RangeBoundaryType.Inclusive, 65535, RangeBoundaryType.Inclusive, MessageTemplate = "Port must be 1 - 65535.")]
		public int? Port {
			get {
				return _port;
			}
			set {
				_port = value;
			}
		}

		[RangeValidator(typeof(short), "0", RangeBoundaryType.Inclusive, "999", RangeBoundaryType.Inclusive, MessageTemplate = "Timeout must be 0 - 999.")]
		public short Timeout {
			get {
				return _timeout;
			}
			set {
				_timeout = value;
			}
		}
		public override string Path {
			get {
				if (TargetDirectory != null) {
					// Path and FormattedPath return the same value: backslashes become forward
					// slashes, and a null directory gives an empty string.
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

		public override string EnvironmentVariables {
			get {
				if (HeartBeatRateInSeconds == 0) {
					return string.Format("FTP_USERNAME={0} FTP_PASSWORD={1}", UserName, UserPassword);
				} else {
					return string.Format("FTP_USERNAME={0} FTP_PASSWORD={1} VAR_WRITE_HB={2}", UserName, UserPassword, HeartBeatRateInSeconds);
				}
			}
		}

		public override string FlrRepositoryString {
			get {
				string dir = TargetDirectory;
				// A leading slash is added only to a non-empty directory that lacks one.
				if (!string.IsNullOrEmpty(dir) && dir[0] != '/') {
					dir = "/" + dir;
				}
				// The host name is used as given, with no IP resolution. For example, "ftp1", port
				// 21 and "backups" give "ftp:ftp1:21:/backups:". A null Port leaves that field
				// empty, as in "ftp:ftp1::/backups:".
				return string.Format("ftp:{0}:{1}:{2}:", HostName, Port, dir);
			}
		}

		public override string ToString() {
			return string.Format("[FTPRepository: {0}, Port:{1}]", base.ToString(), Port);
		}
	}
}
