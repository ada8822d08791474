// The connection dialogs' validation object (missing in the first commit): the presenters fill it and validate it by
// rule set, the connection type's name ("VirtualCenter", "Host", "PhysicalMachine"), "Host_Root" for an ESX host
// logged into as root, or the default set (VSS tools). An ESX host's ordinary login must not be root (root goes in
// the root password); the views map the results' keys (DnsOrIP, PortNumber, UserName, ...) to their controls.
using System;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.InventoryModule
{
    public class ConnectionInfoValidator
    {
        private const string HostPattern = @"^((\b[a-zA-Z0-9]*[a-zA-Z0-9_-]*\b[a-zA-Z0-9_]{1,63}\.)*(\b[a-zA-Z0-9_-]*)([a-zA-Z0-9]+)$)|(\b(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\b)$";

        [RegexValidator(HostPattern, RegexOptions.IgnoreCase)]
        [RegexValidator(HostPattern, RegexOptions.IgnoreCase, Ruleset = "VirtualCenter")]
        [RegexValidator(HostPattern, RegexOptions.IgnoreCase, Ruleset = "Host")]
        [RegexValidator(HostPattern, RegexOptions.IgnoreCase, Ruleset = "Host_Root")]
        [RegexValidator(HostPattern, RegexOptions.IgnoreCase, Ruleset = "PhysicalMachine")]
        public string DnsOrIP { get; set; }

        [RangeValidator(1, RangeBoundaryType.Inclusive, 65535, RangeBoundaryType.Inclusive, Ruleset = "VirtualCenter")]
        [RangeValidator(1, RangeBoundaryType.Inclusive, 65535, RangeBoundaryType.Inclusive, Ruleset = "Host")]
        [RangeValidator(1, RangeBoundaryType.Inclusive, 65535, RangeBoundaryType.Inclusive, Ruleset = "Host_Root")]
        [RangeValidator(1, RangeBoundaryType.Inclusive, 65535, RangeBoundaryType.Inclusive, Ruleset = "PhysicalMachine")]
        public int PortNumber { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore, Ruleset = "VirtualCenter")]
        [RegexValidator(@"^(?!\s*root\s*$).+$", RegexOptions.IgnoreCase, Ruleset = "Host")]
        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore, Ruleset = "Host_Root")]
        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore, Ruleset = "PhysicalMachine")]
        public string UserName { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore)]
        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore, Ruleset = "VirtualCenter")]
        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore, Ruleset = "Host")]
        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore, Ruleset = "Host_Root")]
        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore, Ruleset = "PhysicalMachine")]
        public string UserPassword { get; set; }

        [StringLengthValidator(1, RangeBoundaryType.Inclusive, 1, RangeBoundaryType.Ignore, Ruleset = "Host")]
        public string RootPassword { get; set; }

        public ValidationResults Validate(string ruleset)
        {
            // the callers name the rule set by ConnectionTypes.ToString(), which may give one of the type's other names
            // for the same value (HOST, HostConnection ...): read it as the name the rule sets carry
            string[] parts = (ruleset ?? string.Empty).Split(new[] { '_' }, 2);
            ConnectionTypes type;
            if (parts[0].Length > 0 && Enum.TryParse(parts[0], out type))
            {
                ruleset = Array.Find(new[] { "VirtualCenter", "Host", "PhysicalMachine" }, name => Enum.Parse(typeof(ConnectionTypes), name).Equals(type))
                          + (parts.Length > 1 ? "_" + parts[1] : string.Empty);
            }
            return Validation.Validate(this, ruleset ?? string.Empty);
        }
    }
}
