/*
 * Holds per-category task limits as the Resources config options record. Each count carries its
 * own inclusive range attribute. Validate runs them all through a validator built on the first
 * call and cached statically for the class. Equals requires all six counts to match, and ToString
 * lists them after the base text.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class ConfigOptionsResourcesDTO : ConfigOptionsBaseDTO
    {
        /// <summary>
        /// Built once and shared by all instances.
        /// </summary>
        private static Validator<ConfigOptionsResourcesDTO> validator;

        public ConfigOptionsResourcesDTO() { }

        /// <summary>
        /// Parameter order follows the property order below. Since all six are ints, a transposed
        /// argument compiles and shows up only when Validate checks the ranges.
        /// </summary>
        public ConfigOptionsResourcesDTO(int tasksIxleVan, int tasksLUN, int tasksHost, int tasksRepository, int tasksLocal, int tasksVA)
        {
            NumberTasksIxleVan = tasksIxleVan;
            NumberTasksLUN = tasksLUN;
            NumberTasksHost = tasksHost;
            NumberTasksRepository = tasksRepository;
            NumberTasksLocal = tasksLocal;
            NumberTasksVA = tasksVA;
        }

        /// <summary>
        /// The IxleVan and repository limits only need to be at least 1; the other four are capped.
        /// </summary>
        [RangeValidator(1, RangeBoundaryType.Inclusive, int.MaxValue, RangeBoundaryType.Inclusive, MessageTemplate = "PleaseEnterValueGreaterThanOrEqualTo1")]
        public int NumberTasksIxleVan { get; set; }

        /// <summary>
        /// 1 to 5 inclusive: 5 passes, 6 fails.
        /// </summary>
        [RangeValidator(1, RangeBoundaryType.Inclusive, 5, RangeBoundaryType.Inclusive, MessageTemplate = "PleaseEnterValueBetween1And5")]
        public int NumberTasksLUN { get; set; }

        /// <summary>
        /// 1 to 4 inclusive.
        /// </summary>
        [RangeValidator(1, RangeBoundaryType.Inclusive, 4, RangeBoundaryType.Inclusive, MessageTemplate = "PleaseEnterValueBeteen1And4")]
        public int NumberTasksHost { get; set; }

        [RangeValidator(1, RangeBoundaryType.Inclusive, int.MaxValue, RangeBoundaryType.Inclusive, MessageTemplate = "PleaseEnterValueGreaterThanOrEqualTo1")]
        public int NumberTasksRepository { get; set; }

        /// <summary>
        /// 1 to 20 inclusive.
        /// </summary>
        [RangeValidator(1, RangeBoundaryType.Inclusive, 20, RangeBoundaryType.Inclusive, MessageTemplate = "PleaseEnterValueBetween1And20")]
        public int NumberTasksLocal { get; set; }

        /// <summary>
        /// 1 to 8 inclusive. Its message template is sentence text, while the other templates here
        /// are single identifiers.
        /// </summary>
        [RangeValidator(1, RangeBoundaryType.Inclusive, 8, RangeBoundaryType.Inclusive, MessageTemplate = "Please enter a value in the range of 1 - 8.")]
        public int NumberTasksVA { get; set; }

        public override ConfigOptionsTypes ConfigOptionsType
        {
            get { return ConfigOptionsTypes.Resources; }
        }

        /// <summary>
        /// A default-constructed instance has every count at 0, so Validate reports all six as out
        /// of range until they are set.
        /// </summary>
        public ValidationResults Validate()
        {
            if (validator == null)
            {
                validator = ValidationFactory.CreateValidator<ConfigOptionsResourcesDTO>();
            }
            return validator.Validate(this);
        }

        public bool Equals(ConfigOptionsResourcesDTO other)
        {
            if (other == null)
            {
                return false;
            }

            return ReferenceEquals(this, other)
                || (NumberTasksIxleVan == other.NumberTasksIxleVan
                    && NumberTasksLUN == other.NumberTasksLUN
                    && NumberTasksHost == other.NumberTasksHost
                    && NumberTasksRepository == other.NumberTasksRepository
                    && NumberTasksLocal == other.NumberTasksLocal
                    && NumberTasksVA == other.NumberTasksVA);
        }

        public override string ToString()
        {
            return base.ToString() +
                string.Format(" NumberTasksIxleVan: {0} NumberTasksLUN: {1} NumberTasksHost: {2} NumberTasksRepository: {3} NumberTasksLocal: {4} NumberTasksVA: {5}",
                    NumberTasksIxleVan, NumberTasksLUN, NumberTasksHost, NumberTasksRepository, NumberTasksLocal, NumberTasksVA);
        }
    }
}
