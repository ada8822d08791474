/*
 * Carries the SMTP settings for outgoing email as the Email kind of config options record.
 * Validation attributes on the properties define the accepted input. Validate checks an instance
 * against them with a validator that is built once per class and cached in a static field. Equals
 * and ToString compare and print the four settings.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class ConfigOptionsEmailDTO : ConfigOptionsBaseDTO
    {
        /// <summary>
        /// Shared by every instance; stays null until the first Validate call builds it.
        /// </summary>
        private static Validator<ConfigOptionsEmailDTO> validator;

        public ConfigOptionsEmailDTO() 
        {
        }

        public ConfigOptionsEmailDTO(string server, int port, string fromEmail, bool limitEmailNotifications)
        {
            SMTPServer = server;
            Port = port;
            FromEmail = fromEmail;
            LimitEmailNotifications = limitEmailNotifications;
        }

        /// <summary>
        /// Accepts dot-separated labels of word characters and hyphens, with trailing whitespace
        /// allowed. A single label or a dotted host name passes; a leading, trailing or doubled dot
        /// fails.
        /// </summary>
        [RegexValidator(@"^[\w-]+(?:\.[\w-]+)*\s*$", MessageTemplate = "PleaseEnterValidSMTPServer")]
        public string SMTPServer { get; set; }

        /// <summary>
        /// Inclusive on both ends, so 0 and 65535 both pass and 65536 fails.
        /// </summary>
        [RangeValidator(0, RangeBoundaryType.Inclusive, 65535, RangeBoundaryType.Inclusive, MessageTemplate = "PleaseEnterValidPortNum")]
        public int Port { get; set; }

        /// <summary>
        /// Requires a user name of letters, digits, underscore, plus or hyphen with single dots
        /// between them, then an @, then a domain whose last label is 2 to 6 letters; case is
        /// ignored.
        /// </summary>
        [RegexValidator(@"^(?<userName>(?:(?:(?<!^)\.)?[a-zA-Z0-9_\+-])+)@(?<domain>(?:(?:(?<!@)\.)?[a-zA-Z0-9-])+\.(?:[a-zA-Z]{2,6}))$", RegexOptions.IgnoreCase, MessageTemplate = "MissingEmailAddress")]
        public string FromEmail { get; set; }

        public bool LimitEmailNotifications { get; set; }

        public override ConfigOptionsTypes ConfigOptionsType
        {
            get { return ConfigOptionsTypes.Email; }
        }

        public ValidationResults Validate()
        {
            // The first call on any instance builds the validator from this class's attributes;
            // later calls reuse it.
            if (validator == null)
            {
                validator = ValidationFactory.CreateValidator<ConfigOptionsEmailDTO>();
            }
            return validator.Validate(this);
        }

        public bool Equals(ConfigOptionsEmailDTO other)
        {
            if (other == null)
            {
                return false;
            }

            return ReferenceEquals(this, other)
                   ||
                   (SMTPServer == other.SMTPServer
                    && Port == other.Port
                    && FromEmail == other.FromEmail
                    && LimitEmailNotifications == other.LimitEmailNotifications);
        }

        public override string ToString()
        {
            return base.ToString() + 
                string.Format(" SMTPServer: {0} Port: {1} FromAddress: {2} LimitEmailNotifications: {3}",
                              SMTPServer, Port, FromEmail, LimitEmailNotifications);
        }
    }
}
