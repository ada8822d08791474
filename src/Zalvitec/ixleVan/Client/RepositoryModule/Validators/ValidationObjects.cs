/*
 * Input objects for repository-creation forms, one per storage kind, whose properties carry
 * Enterprise Library validation attributes. Each Validate builds a validator from its own type
 * through ValidationFactory and checks the current instance. It returns the collected
 * ValidationResults rather than throwing. The shared base holds the name, description and
 * encryption settings, and the subclasses add host, credential, directory, port and timeout
 * fields. Properties without an attribute, such as Description, EncryptionKey and FreeSpace, get
 * no rule here.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using System.Text.RegularExpressions;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Validators
{
    public class BaseValidator
    {
        /// <summary>
        /// The lower bound is 1 inclusive and the upper bound is ignored, so the value needs at
        /// least one character and has no maximum. Every required text field below uses the same
        /// setting.
        /// </summary>
        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public virtual string RepositoryName { get; set; }

        public virtual string Description { get; set; }
        public bool UseEncryption { get; set; }
        public string EncryptionKey { get; set; }
    }

    public class AddCIFSRepositoryValidator : BaseValidator
    {
        [RegexValidator(@"\b(^\S+\\?\S+$)|(^\S+$)|(\s+)\b")]
        public string UserName { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string Password { get; set; }

        /// <summary>
        /// Expects a UNC-style path: two backslashes, a server part, one backslash and a share
        /// part, as in \\server\share. The pattern has no anchors, so it may match anywhere within
        /// the value.
        /// </summary>
        [RegexValidator(@"(\\\\)([^\\]+)(\\)([^\\]+)")]
        public string Location { get; set; }

        /// <summary>
        /// CreateValidator derives the rules from this type's attributes, and failures come back in
        /// the results list.
        /// </summary>
        public ValidationResults Validate()
        {
            Validator<AddCIFSRepositoryValidator> validator = ValidationFactory.CreateValidator<AddCIFSRepositoryValidator>();
            return validator.Validate(this);
        }

        public string FreeSpace { get; set; }
    }

    public class AddNFSRepositoryValidator : BaseValidator
    {
        /// <summary>
        /// Accepts either a dotted host name, anchored at both ends and ending in a label of two or
        /// more letters or digits, or a dotted IPv4 address with each octet from 0 to 255. The
        /// negative lookahead rejects 127.0.0.1.
        /// </summary>
        [RegexValidator(@"^((\b[a-zA-Z0-9]*[a-zA-Z0-9_-]*\b[a-zA-Z0-9_]{1,63}\.)+(\b[a-zA-Z0-9]*)([a-zA-Z0-9]{2,})$)|(?!127\.0\.0\.1)\b(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b", RegexOptions.IgnoreCase)]
        public string HostName { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string TargetDirectory { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string ExportDirectory { get; set; }

        public ValidationResults Validate()
        {
            Validator<AddNFSRepositoryValidator> validator = ValidationFactory.CreateValidator<AddNFSRepositoryValidator>();
            return validator.Validate(this);
        }
    }

    public class AddSFTPRepositoryValidator : BaseValidator
    {
        [RegexValidator(@"^((\b[a-zA-Z0-9]*[a-zA-Z0-9_-]*\b[a-zA-Z0-9_]{1,63}\.)+(\b[a-zA-Z0-9]*)([a-zA-Z0-9]{2,})$)|(?!127\.0\.0\.1)\b(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b", RegexOptions.IgnoreCase)]
        public string HostName { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string TargetDirectory { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string UserName { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string Password { get; set; }

        /// <summary>
        /// The port must lie in the 0 to 65535 range of TCP port numbers.
        /// </summary>
        [RangeValidator(0, RangeBoundaryType.Inclusive, 65535, RangeBoundaryType.Inclusive)]
        public int? Port { get; set; }

        /// <summary>
        /// The bounds are given as strings and converted to Int16, so Timeout must be 0 to 999
        /// inclusive; the default of 0 passes.
        /// </summary>
        [RangeValidator(typeof(System.Int16), "0", RangeBoundaryType.Inclusive, "999", RangeBoundaryType.Inclusive)]
        public Int16 Timeout { get; set; }

        public ValidationResults Validate()
        {
            Validator<AddSFTPRepositoryValidator> validator = ValidationFactory.CreateValidator<AddSFTPRepositoryValidator>();
            return validator.Validate(this);
        }
    }

    public class AddFTPRepositoryValidator : BaseValidator
    {
        [RegexValidator(@"^((\b[a-zA-Z0-9]*[a-zA-Z0-9_-]*\b[a-zA-Z0-9_]{1,63}\.)+(\b[a-zA-Z0-9]*)([a-zA-Z0-9]{2,})$)|(?!127\.0\.0\.1)\b(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b", RegexOptions.IgnoreCase)]
        public string HostName { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string TargetDirectory { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string UserName { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string Password { get; set; }

        [RangeValidator(0, RangeBoundaryType.Inclusive, 65535, RangeBoundaryType.Inclusive)]
        public int? Port { get; set; }

        [RangeValidator(typeof(System.Int16), "0", RangeBoundaryType.Inclusive, "999", RangeBoundaryType.Inclusive)]
        public Int16 Timeout { get; set; }

        public ValidationResults Validate()
        {
            Validator<AddFTPRepositoryValidator> validator = ValidationFactory.CreateValidator<AddFTPRepositoryValidator>();
            return validator.Validate(this);
        }
    }

    public class AddNVSDRepositoryValidator : BaseValidator
    {
        [RegexValidator(@"^((\b[a-zA-Z0-9]*[a-zA-Z0-9_-]*\b[a-zA-Z0-9_]{1,63}\.)+(\b[a-zA-Z0-9]*)([a-zA-Z0-9]{2,})$)|\b(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b", RegexOptions.IgnoreCase)]
        public string HostName { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string UserName { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string Password { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string TargetDirectory { get; set; }

        /// <summary>
        /// Unlike the SFTP and FTP ports this is a plain int, so an unset port is 0, which lies
        /// inside the range and passes.
        /// </summary>
        [RangeValidator(0, RangeBoundaryType.Inclusive, 65535, RangeBoundaryType.Inclusive)]
        public int Port { get; set; }

        [RangeValidator(typeof(System.Int16), "0", RangeBoundaryType.Inclusive, "999", RangeBoundaryType.Inclusive)]
        public Int16 Timeout { get; set; }
        public ValidationResults Validate()
        {
            Validator<AddNVSDRepositoryValidator> validator = ValidationFactory.CreateValidator<AddNVSDRepositoryValidator>();
            return validator.Validate(this);
        }
    }

    /// <summary>
    /// Names a server and storage unit instead of a target directory, and has no port or timeout to
    /// check.
    /// </summary>
    public class AddDDBoostRepositoryValidator : BaseValidator
    {
        /// <summary>
        /// Same host-or-IPv4 pattern as the NVSD host field, with loopback allowed.
        /// </summary>
        [RegexValidator(@"^((\b[a-zA-Z0-9]*[a-zA-Z0-9_-]*\b[a-zA-Z0-9_]{1,63}\.)+(\b[a-zA-Z0-9]*)([a-zA-Z0-9]{2,})$)|\b(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b", RegexOptions.IgnoreCase)]
        public string Server { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string UserName { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string Password { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string StorageUnit { get; set; }

        public ValidationResults Validate()
        {
            Validator<AddDDBoostRepositoryValidator> validator = ValidationFactory.CreateValidator<AddDDBoostRepositoryValidator>();
            return validator.Validate(this);
        }
    }
}
