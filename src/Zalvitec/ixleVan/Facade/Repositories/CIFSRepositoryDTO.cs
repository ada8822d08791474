/*
 * Describes a CIFS share repository: host, share name, target directory, domain and credentials.
 * From these it builds the strings other code uses: a slash-separated path, a UNC path, an
 * environment-variable line carrying the password and an optional heartbeat, and a "cifs:" spec
 * string whose host is resolved to an IP address where possible. Equals and GetHashCode use the
 * same nine fields, so equal objects hash alike.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
namespace Zalvitec.ixleVan.Facade.Repositories {
	[Serializable]
	public class CIFSRepositoryDTO : RepositoryDTO {
		private string _shareName = string.Empty;
		public CIFSRepositoryDTO() {
			Type = RepositoryTypes.CommonInternetFileSystem;
			// When the setting is absent the rate is 0, which makes EnvironmentVariables leave out
			// VAR_WRITE_HB.
			HeartBeatRateInSeconds = AppConfigHelper.GetValue("CifsHeartBeatRateInSeconds", 0);
		}
		public CIFSRepositoryDTO(Guid id) : base(id) {
			Type = RepositoryTypes.CommonInternetFileSystem;
			HeartBeatRateInSeconds = AppConfigHelper.GetValue("CifsHeartBeatRateInSeconds", 0);
		}

		/// <summary>
		/// The share name needs at least one character; there is no upper length bound.
		/// </summary>
		[StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore, MessageTemplate = "Share Name is required.")]
		public string ShareName {
			get {
				return _shareName;
			}
			set {
				// Leading and trailing slashes are stripped, so "/backups/" is stored as "backups"
				// and the formatted paths get no doubled slashes. A null value throws.
				_shareName = value.Trim('/');
			}
		}
		public string DomainName { get; set; }

		public override string Path {
			get {
				// For example, HostName "srv", ShareName "backups" and TargetDirectory "vm/daily"
				// give "srv/backups/vm/daily".
				return string.Format("{0}/{1}/{2}", HostName, ShareName, TargetDirectory);
			}
		}

		public override string FormattedPath {
			get {
				// The same example becomes "\\srv\backups\vm\daily". TargetDirectory must be
				// non-null here because Replace is called on it.
				return string.Format(@"\\{0}\{1}\{2}", HostName, ShareName, TargetDirectory.Replace('/', '\\'));
			}
		}

		public override string EnvironmentVariables {
			get {
				if (HeartBeatRateInSeconds == 0) {
					// Entries are separated by spaces, and VAR_WRITE_HB is appended only when a
					// heartbeat rate is configured.
					return string.Format("CIFS_PASSWORD={0}", UserPassword);
				} else {
					return string.Format("CIFS_PASSWORD={0} VAR_WRITE_HB={1}", UserPassword, HeartBeatRateInSeconds);
				}
			}
		}

		public override string FlrRepositoryString {
			get {
				string sharename = ShareName;
				string dir = TargetDirectory;

				// The setter has already stripped slashes from the share name, so this step
				// normally adds exactly one leading slash before concatenation.
				if (!string.IsNullOrEmpty(sharename) && sharename[0] != '/') {
					sharename = "/" + sharename;
				}
				if (!string.IsNullOrEmpty(dir) && dir[0] != '/') {
					dir = "/" + dir;
				}

				string ip;
				try { ip = HostResolver.RetrieveFirstIpAddressFound(HostName); } catch (Exception) { ip = HostName; } // if this throws, the IP address could not be retrieved; fall back to the host name.
				string filestring = string.Format("cifs:{0};{1}@{2}{3}{4}",
					DomainName,
					UserName,
					ip,
					sharename,
					dir);
				return filestring;
			}
		}

		public override string ToString() {
			return string.Format("[CIFSRepository: {0}, ShareName:{1}], DomainName:{2}", base.ToString(), ShareName, DomainName);
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact-type check means an instance of a derived type is never equal to this one.
			if (obj.GetType() != typeof(CIFSRepositoryDTO)) return false;
			return Equals((CIFSRepositoryDTO)obj);
		}

		public bool Equals(CIFSRepositoryDTO other) {
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			// Only the nine listed fields take part; the heartbeat rate and the repository type
			// are not compared.
			return Equals(other.Name, Name) && Equals(other.Description, Description) && Equals(other.DomainName, DomainName) && Equals(other.UserName, UserName) && Equals(other.UserPassword, UserPassword) && Equals(other.HostName, HostName) && Equals(other.ShareName, ShareName) && Equals(other.TargetDirectory, TargetDirectory) && Equals(other.EncryptionKey, EncryptionKey);
		}

		public override int GetHashCode() {
			unchecked {
				// Each step multiplies by 397 and XORs in the next field, treating null as 0.
				// Unchecked lets the multiplication wrap on overflow instead of throwing.
				int result = (Name != null ? Name.GetHashCode() : 0);
				result = (result * 397) ^ (Description != null ? Description.GetHashCode() : 0);
				result = (result * 397) ^ (DomainName != null ? DomainName.GetHashCode() : 0);
				result = (result * 397) ^ (UserName != null ? UserName.GetHashCode() : 0);
				result = (result * 397) ^ (UserPassword != null ? UserPassword.GetHashCode() : 0);
				result = (result * 397) ^ (HostName != null ? HostName.GetHashCode() : 0);
				result = (result * 397) ^ (ShareName != null ? ShareName.GetHashCode() : 0);
				result = (result * 397) ^ (TargetDirectory != null ? TargetDirectory.GetHashCode() : 0);
				result = (result * 397) ^ (EncryptionKey != null ? EncryptionKey.GetHashCode() : 0);
				return result;
			}
		}
	}
}
