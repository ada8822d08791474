// Stand-in for Enterprise Library Validation.Validators: RangeBoundaryType, ValidatorAttribute, RangeValidator,
// StringLengthValidator, RegexValidator and their attributes.
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    public enum RangeBoundaryType
    {
        Ignore,
        Inclusive,
        Exclusive
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Parameter, AllowMultiple = true, Inherited = true)]
    public abstract class ValidatorAttribute : Attribute
    {
        public string MessageTemplate { get; set; }

        public string Tag { get; set; }

        public string Ruleset { get; set; }

        /// <summary>The validator for a member of the given type, carrying this attribute's message template and tag.</summary>
        internal Validator CreateValidator(Type targetType)
        {
            Validator validator = DoCreateValidator(targetType);
            validator.MessageTemplate = MessageTemplate;
            validator.Tag = Tag;
            return validator;
        }

        protected abstract Validator DoCreateValidator(Type targetType);
    }

    /// <summary>Checks that a comparable value lies between the bounds.</summary>
    public class RangeValidator : Validator
    {
        private readonly IComparable _lowerBound;
        private readonly RangeBoundaryType _lowerBoundType;
        private readonly IComparable _upperBound;
        private readonly RangeBoundaryType _upperBoundType;

        public RangeValidator(IComparable lowerBound, RangeBoundaryType lowerBoundType, IComparable upperBound, RangeBoundaryType upperBoundType)
            : this(lowerBound, lowerBoundType, upperBound, upperBoundType, null)
        {
        }

        public RangeValidator(IComparable lowerBound, RangeBoundaryType lowerBoundType, IComparable upperBound, RangeBoundaryType upperBoundType, string messageTemplate)
            : base(messageTemplate, null)
        {
            _lowerBound = lowerBound;
            _lowerBoundType = lowerBoundType;
            _upperBound = upperBound;
            _upperBoundType = upperBoundType;
        }

        protected override string DefaultMessageTemplate
        {
            get { return "The value must fall within the range \"" + _lowerBound + "\" (" + _lowerBoundType + ") - \"" + _upperBound + "\" (" + _upperBoundType + ")."; }
        }

        internal static bool IsInRange(IComparable value, IComparable lower, RangeBoundaryType lowerType, IComparable upper, RangeBoundaryType upperType)
        {
            if (lowerType != RangeBoundaryType.Ignore)
            {
                int c = value.CompareTo(lower);
                if (c < 0 || (c == 0 && lowerType == RangeBoundaryType.Exclusive)) return false;
            }
            if (upperType != RangeBoundaryType.Ignore)
            {
                int c = value.CompareTo(upper);
                if (c > 0 || (c == 0 && upperType == RangeBoundaryType.Exclusive)) return false;
            }
            return true;
        }

        public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            bool valid = false;
            if (objectToValidate is IComparable)
            {
                try
                {
                    Type boundType = (_lowerBound ?? _upperBound).GetType();
                    var value = (IComparable)(objectToValidate.GetType() == boundType
                        ? objectToValidate
                        : Convert.ChangeType(objectToValidate, boundType, CultureInfo.InvariantCulture));
                    valid = IsInRange(value, _lowerBound, _lowerBoundType, _upperBound, _upperBoundType);
                }
                catch (InvalidCastException) { }
                catch (FormatException) { }
                catch (OverflowException) { }
            }
            if (!valid)
                LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
        }
    }

    public class RangeValidatorAttribute : ValidatorAttribute
    {
        private readonly IComparable _lowerBound;
        private readonly RangeBoundaryType _lowerBoundType;
        private readonly IComparable _upperBound;
        private readonly RangeBoundaryType _upperBoundType;

        public RangeValidatorAttribute(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound, RangeBoundaryType upperBoundType)
        {
            _lowerBound = lowerBound;
            _lowerBoundType = lowerBoundType;
            _upperBound = upperBound;
            _upperBoundType = upperBoundType;
        }

        public RangeValidatorAttribute(double lowerBound, RangeBoundaryType lowerBoundType, double upperBound, RangeBoundaryType upperBoundType)
        {
            _lowerBound = lowerBound;
            _lowerBoundType = lowerBoundType;
            _upperBound = upperBound;
            _upperBoundType = upperBoundType;
        }

        /// <summary>Bounds given as strings, converted to boundsType.</summary>
        public RangeValidatorAttribute(Type boundsType, string lowerBound, RangeBoundaryType lowerBoundType, string upperBound, RangeBoundaryType upperBoundType)
        {
            _lowerBound = (IComparable)Convert.ChangeType(lowerBound, boundsType, CultureInfo.InvariantCulture);
            _lowerBoundType = lowerBoundType;
            _upperBound = (IComparable)Convert.ChangeType(upperBound, boundsType, CultureInfo.InvariantCulture);
            _upperBoundType = upperBoundType;
        }

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new RangeValidator(_lowerBound, _lowerBoundType, _upperBound, _upperBoundType);
        }
    }

    /// <summary>Checks the length of a string (a null string fails).</summary>
    public class StringLengthValidator : Validator
    {
        private readonly int _lowerBound;
        private readonly RangeBoundaryType _lowerBoundType;
        private readonly int _upperBound;
        private readonly RangeBoundaryType _upperBoundType;

        public StringLengthValidator(int upperBound) : this(0, RangeBoundaryType.Ignore, upperBound, RangeBoundaryType.Inclusive)
        {
        }

        public StringLengthValidator(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound, RangeBoundaryType upperBoundType)
            : this(lowerBound, lowerBoundType, upperBound, upperBoundType, null)
        {
        }

        public StringLengthValidator(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound, RangeBoundaryType upperBoundType, string messageTemplate)
            : base(messageTemplate, null)
        {
            _lowerBound = lowerBound;
            _lowerBoundType = lowerBoundType;
            _upperBound = upperBound;
            _upperBoundType = upperBoundType;
        }

        protected override string DefaultMessageTemplate
        {
            get { return "The length of the value must fall within the range \"" + _lowerBound + "\" (" + _lowerBoundType + ") - \"" + _upperBound + "\" (" + _upperBoundType + ")."; }
        }

        public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            var text = objectToValidate as string;
            if (text == null || !RangeValidator.IsInRange(text.Length, _lowerBound, _lowerBoundType, _upperBound, _upperBoundType))
                LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
        }
    }

    public class StringLengthValidatorAttribute : ValidatorAttribute
    {
        private readonly int _lowerBound;
        private readonly RangeBoundaryType _lowerBoundType;
        private readonly int _upperBound;
        private readonly RangeBoundaryType _upperBoundType;

        public StringLengthValidatorAttribute(int upperBound) : this(0, RangeBoundaryType.Ignore, upperBound, RangeBoundaryType.Inclusive)
        {
        }

        public StringLengthValidatorAttribute(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound, RangeBoundaryType upperBoundType)
        {
            _lowerBound = lowerBound;
            _lowerBoundType = lowerBoundType;
            _upperBound = upperBound;
            _upperBoundType = upperBoundType;
        }

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new StringLengthValidator(_lowerBound, _lowerBoundType, _upperBound, _upperBoundType);
        }
    }

    /// <summary>Checks that a string matches the pattern somewhere (a null string fails).</summary>
    public class RegexValidator : Validator
    {
        private readonly Regex _regex;

        public RegexValidator(string pattern) : this(pattern, RegexOptions.None)
        {
        }

        public RegexValidator(string pattern, RegexOptions options) : this(pattern, options, null)
        {
        }

        public RegexValidator(string pattern, RegexOptions options, string messageTemplate) : base(messageTemplate, null)
        {
            _regex = new Regex(pattern, options);
        }

        protected override string DefaultMessageTemplate
        {
            get { return "The value does not match the regular expression \"" + _regex + "\"."; }
        }

        public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            var text = objectToValidate as string;
            if (text == null || !_regex.IsMatch(text))
                LogValidationResult(validationResults, GetMessage(objectToValidate, key), currentTarget, key);
        }
    }

    public class RegexValidatorAttribute : ValidatorAttribute
    {
        private readonly string _pattern;
        private readonly RegexOptions _options;

        public RegexValidatorAttribute(string pattern) : this(pattern, RegexOptions.None)
        {
        }

        public RegexValidatorAttribute(string pattern, RegexOptions options)
        {
            _pattern = pattern;
            _options = options;
        }

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new RegexValidator(_pattern, _options);
        }
    }
}
