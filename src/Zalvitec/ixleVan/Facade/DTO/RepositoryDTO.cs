/*
 * Abstract base for repository records: name, host, credentials, target directory, audit dates and
 * encryption settings. Validation attributes require a non-empty name, host, user name and
 * password. Path, FormattedPath, FlrRepositoryString and EnvironmentVariables throw until a
 * subclass overrides them. ToString reads Path, so a subclass must override Path before ToString
 * can work. OriginalRepositoryID and IsReadOnly share the read-only state.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.DTO
{
	[Serializable]
	public abstract class RepositoryDTO : DTOBase
	{
		/// <summary>
		/// Backing fields are protected, so subclasses can write them directly and skip the setters
		/// below, including the slash normalisation and the read-only link.
		/// </summary>
		protected string _targetDirectory;
		protected bool _isBlackBoxed;
		protected bool _isReadOnly;
        protected Guid? _originalRepositoryID;
		protected bool _isEncrypted;

		protected RepositoryDTO()
		{
		}

		protected RepositoryDTO(Guid id)
			:
			base(id)
		{
		}

		/// <summary>
		/// A lower bound of 1 inclusive with the upper bound ignored means any string of at least
		/// one character passes, while null or empty fails.
		/// </summary>
		[StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore,
			MessageTemplate = "Repository name is required.")]
		public string Name { get; set; }

        /// <summary>
        /// Starts empty rather than null, so Description is empty on a new instance.
        /// </summary>
        protected string _description = string.Empty;

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

    	public int HeartBeatRateInSeconds { get; set; }
    	public virtual string Path
		{
			get { throw new NotImplementedException(); }
		}

		public virtual string FormattedPath
		{
			get { throw new NotImplementedException(); }
		}

		public RepositoryTypes Type { get; set; }

		public string TargetDirectory
		{
			get { return _targetDirectory; }
			set
			{
				if (value == null)
				{
					value = string.Empty;
				}
				// Null becomes empty, each non-overlapping "//" becomes "/", then leading and
				// trailing slashes are trimmed. For example, "/backups//vm1/" becomes
				// "/backups/vm1/" and then "backups/vm1". The stored value never starts or ends
				// with a slash.
				_targetDirectory = value.Replace("//", "/").Trim(new char[] {'/'});
			}
		}

		[StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore,
			MessageTemplate = "Host name is required.")]
		public string HostName { get; set; }

		[StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore,
			MessageTemplate = "User Name is required.")]
		public string UserName { get; set; }

		[StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore,
			MessageTemplate = "User Password is required.")]
		public string UserPassword { get; set; }

		public DateTime CreatedDate { get; set; }

		public DateTime? UpdatedDate { get; set; }

		public bool IsDeleted { get; set; }

		public bool IsReadOnly
		{
			get
			{
				// A repository with an OriginalRepositoryID always reports read-only, even if
				// IsReadOnly was later set to false.
				if (_originalRepositoryID != null || _isReadOnly)
				{
					return true;
				}
				return _isReadOnly;
			}
			set { _isReadOnly = value; }
		}

		/// <summary>
		/// Is the repository backend encapsulated.  The UI will treat this as a read-only repository.
		/// </summary>
		public virtual bool IsBlackBoxed
		{
			get { return _isBlackBoxed; }
			set { _isBlackBoxed = value; }
		}

		public virtual string FlrRepositoryString
		{
			get { throw new NotImplementedException(); }
		}

		/// <summary>
		/// Returns environment variables for a repository that are required to access it
		/// </summary>
		public virtual string EnvironmentVariables
		{
			get { throw new NotImplementedException(); }
		}

		public Guid? OriginalRepositoryID
		{
			get { return _originalRepositoryID; }
			set
			{
				// Assigning an id also sets the read-only flag, and assigning null clears it even
				// if IsReadOnly had been set true earlier. Set this before IsReadOnly when both
				// matter.
				_isReadOnly = value != null;
				_originalRepositoryID = value;
			}
		}

		public string EncryptionKey { get; set; }

		public virtual bool Encryption{
			get { return _isEncrypted; }
			set { _isEncrypted = value; }
		}

        public string EncryptionPasswordString { get; set; }
        public string ConfirmEncryptionPasswordString { get; set; }

        public override string ToString()
        {
            // Passwords and encryption settings are left out of the string.
            return String.Format("Name:{0}, HostName:{1}, UserName:{2}, Path:{3}, TargetDirectory:{4}, IsBlackBoxed:{5}",
                                 Name, HostName, UserName, Path, TargetDirectory, IsBlackBoxed);
        }
	}
}
