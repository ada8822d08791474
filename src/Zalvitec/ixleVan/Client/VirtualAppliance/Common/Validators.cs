// The virtual appliance properties' validation objects (missing in the first commit): VAPropertiesView validates the
// appliance's name (a host name or address) and root password through VAPropertiesPresenter.Validate(ValidatorBase).
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.Common
{
    public abstract class ValidatorBase
    {
        public abstract ValidationResults Validate();
    }

    public class FQDNValidator : ValidatorBase
    {
        public FQDNValidator(string fqdn)
        {
            FQDN = fqdn;
        }

        [RegexValidator(@"^((\b[a-zA-Z0-9]*[a-zA-Z0-9_-]*\b[a-zA-Z0-9_]{1,63}\.)*(\b[a-zA-Z0-9_-]*)([a-zA-Z0-9]+)$)|(\b(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b)$", RegexOptions.IgnoreCase)]
        public string FQDN { get; private set; }

        public override ValidationResults Validate()
        {
            return Validation.Validate(this);
        }
    }

    public class PasswordValidator : ValidatorBase
    {
        public PasswordValidator(string password)
        {
            Password = password;
        }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        public string Password { get; private set; }

        public override ValidationResults Validate()
        {
            return Validation.Validate(this);
        }
    }
}
