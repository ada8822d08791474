/*
 * Holds the general settings record, tagged General. A lazily built static validator checks only
 * MinimumSpaceHost, the one property with a validation attribute. The first-run flags, version
 * text and optional last crash time are plain state. Equals compares MinimumSpaceHost alone, and
 * ToString prints it with the two first-run flags.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class ConfigOptionsGeneralDTO : ConfigOptionsBaseDTO
    {
        private static Validator<ConfigOptionsGeneralDTO> validator;

        public ConfigOptionsGeneralDTO()
        {
        }

        public ConfigOptionsGeneralDTO(int minSpace)
        {
            MinimumSpaceHost = minSpace;
        }

        /// <summary>
        /// Lower bound 2 inclusive with no practical upper bound: 1 fails and 2 passes.
        /// </summary>
        [RangeValidator(2, RangeBoundaryType.Inclusive, int.MaxValue, RangeBoundaryType.Inclusive, MessageTemplate = "PleaseEnterValueGreaterThanOrEqualTo2")]
        public int MinimumSpaceHost { get; set; }

        public bool FirstTimeRun { get; set; }

        public bool FirstTimeRunNewFeatures { get; set; }

        public string VzvaVersion { get; set; }

        public DateTime? LastCrashNotification { get; set; }

        public override ConfigOptionsTypes ConfigOptionsType
        {
            get { return ConfigOptionsTypes.General; }
        }

        public ValidationResults Validate()
        {
            if (validator == null)
            {
                validator = ValidationFactory.CreateValidator<ConfigOptionsGeneralDTO>();
            }
            return validator.Validate(this);
        }

        public bool Equals(ConfigOptionsGeneralDTO other)
        {
            if (other == null)
            {
                return false;
            }

            // Two instances that differ only in flags, version text or crash time count as equal.
            return ReferenceEquals(this, other) || MinimumSpaceHost.Equals(other.MinimumSpaceHost);
        }

        public override string ToString()
        {
            return base.ToString() + string.Format("MinimumSpaceHost: {0} FirstTimeRun: {1} FirstTimeRunNewFeatures: {2}",
                                                   MinimumSpaceHost, FirstTimeRun, FirstTimeRunNewFeatures);
        }
    }
}
