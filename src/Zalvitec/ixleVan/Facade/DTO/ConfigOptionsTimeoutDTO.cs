/*
 * Holds the task timeout as the Timeout config options record. Validate checks its range attribute
 * with a lazily created static validator. Equals and ToString cover the single TaskTimeout value.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class ConfigOptionsTimeoutDTO : ConfigOptionsBaseDTO
    {
        private static Validator<ConfigOptionsTimeoutDTO> validator;

        public ConfigOptionsTimeoutDTO()
        {
        }

        public ConfigOptionsTimeoutDTO(int timeout)
        {
            TaskTimeout = timeout;
        }

        /// <summary>
        /// 1 to 999 inclusive, so the default 0 fails validation and 999 passes.
        /// </summary>
        [RangeValidator(1, RangeBoundaryType.Inclusive, 999, RangeBoundaryType.Inclusive, MessageTemplate = "PleaseEnterValueBetween1And999Hr")]
        public int TaskTimeout { get; set; }

        public override ConfigOptionsTypes ConfigOptionsType
        {
            get { return ConfigOptionsTypes.Timeout; }
        }

        public ValidationResults Validate()
        {
            if (validator == null)
            {
                validator = ValidationFactory.CreateValidator<ConfigOptionsTimeoutDTO>();
            }
            // Reuses the cached validator after the first call; TaskTimeout is the only property
            // it checks.
            return validator.Validate(this);
        }

        public bool Equals(ConfigOptionsTimeoutDTO other)
        {
            if (other == null)
            {
                return false;
            }

            return ReferenceEquals(this, other) 
                   || TaskTimeout.Equals(other.TaskTimeout);
        }

        public override string ToString()
        {
            return base.ToString() + string.Format(" TaskTimeout: {0}", TaskTimeout);
        }
    }
}
