// Stand-in for Enterprise Library Validation: Validator, Validator<T>, ValidationResult(s), ValidationFactory, Validation
// (validators built by reflection from the validator attributes on a type's properties and fields).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    [Serializable]
    public class ValidationResult
    {
        public ValidationResult(string message, object target, string key, string tag, Validator validator)
        {
            Message = message;
            Target = target;
            Key = key;
            Tag = tag;
            Validator = validator;
        }

        public string Message { get; private set; }

        public object Target { get; private set; }

        /// <summary>The name of the member that failed (empty for the object itself).</summary>
        public string Key { get; private set; }

        public string Tag { get; private set; }

        [NonSerialized]
        private Validator _validator;

        public Validator Validator
        {
            get { return _validator; }
            private set { _validator = value; }
        }
    }

    [Serializable]
    public class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> _results = new List<ValidationResult>();

        public bool IsValid
        {
            get { return _results.Count == 0; }
        }

        public int Count
        {
            get { return _results.Count; }
        }

        public void AddResult(ValidationResult validationResult)
        {
            _results.Add(validationResult);
        }

        public void AddAllResults(IEnumerable<ValidationResult> sourceValidationResults)
        {
            _results.AddRange(sourceValidationResults);
        }

        public IEnumerator<ValidationResult> GetEnumerator()
        {
            return _results.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public abstract class Validator
    {
        protected Validator(string messageTemplate, string tag)
        {
            MessageTemplate = messageTemplate;
            Tag = tag;
        }

        public string MessageTemplate { get; set; }

        public string Tag { get; set; }

        protected abstract string DefaultMessageTemplate { get; }

        public ValidationResults Validate(object target)
        {
            var results = new ValidationResults();
            DoValidate(target, target, string.Empty, results);
            return results;
        }

        public void Validate(object target, ValidationResults validationResults)
        {
            DoValidate(target, target, string.Empty, validationResults);
        }

        /// <summary>Checks objectToValidate (the value of member key of currentTarget) and adds a result for each failure.</summary>
        public abstract void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults);

        protected void LogValidationResult(ValidationResults validationResults, string message, object target, string key)
        {
            validationResults.AddResult(new ValidationResult(message, target, key, Tag, this));
        }

        protected virtual string GetMessage(object objectToValidate, string key)
        {
            string template = MessageTemplate ?? DefaultMessageTemplate;
            try { return string.Format(template, objectToValidate, key, Tag); }
            catch (FormatException) { return template; }
        }
    }

    public abstract class Validator<T> : Validator
    {
        protected Validator(string messageTemplate, string tag) : base(messageTemplate, tag)
        {
        }

        public ValidationResults Validate(T target)
        {
            var results = new ValidationResults();
            DoValidate(target, target, string.Empty, results);
            return results;
        }

        public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            if (objectToValidate != null && !(objectToValidate is T))
            {
                LogValidationResult(validationResults, string.Format("Value of type {0} is not a {1}.", objectToValidate.GetType(), typeof(T)), currentTarget, key);
                return;
            }
            DoValidate((T)objectToValidate, currentTarget, key, validationResults);
        }

        protected abstract void DoValidate(T objectToValidate, object currentTarget, string key, ValidationResults validationResults);
    }

    /// <summary>Runs the validators of the attributes found on T's public properties and fields.</summary>
    internal class AttributeValidator<T> : Validator<T>
    {
        private readonly List<KeyValuePair<MemberInfo, Validator>> _memberValidators = new List<KeyValuePair<MemberInfo, Validator>>();

        public AttributeValidator(string ruleset) : base(null, null)
        {
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;
            IEnumerable<MemberInfo> members = typeof(T).GetProperties(flags).Where(p => p.CanRead && p.GetIndexParameters().Length == 0).Cast<MemberInfo>()
                .Concat(typeof(T).GetFields(flags));
            foreach (MemberInfo member in members)
            {
                foreach (ValidatorAttribute attribute in member.GetCustomAttributes(typeof(ValidatorAttribute), true))
                {
                    if (string.Equals(attribute.Ruleset ?? string.Empty, ruleset ?? string.Empty, StringComparison.Ordinal))
                        _memberValidators.Add(new KeyValuePair<MemberInfo, Validator>(member, attribute.CreateValidator(GetMemberType(member))));
                }
            }
        }

        private static Type GetMemberType(MemberInfo member)
        {
            var property = member as PropertyInfo;
            return property != null ? property.PropertyType : ((FieldInfo)member).FieldType;
        }

        private static object GetValue(MemberInfo member, object target)
        {
            var property = member as PropertyInfo;
            return property != null ? property.GetValue(target, null) : ((FieldInfo)member).GetValue(target);
        }

        protected override string DefaultMessageTemplate
        {
            get { return "The object is not valid."; }
        }

        protected override void DoValidate(T objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            if (objectToValidate == null) return;
            foreach (KeyValuePair<MemberInfo, Validator> pair in _memberValidators)
                pair.Value.DoValidate(GetValue(pair.Key, objectToValidate), objectToValidate, pair.Key.Name, validationResults);
        }
    }

    public static class ValidationFactory
    {
        public static Validator<T> CreateValidator<T>()
        {
            return new AttributeValidator<T>(string.Empty);
        }

        public static Validator<T> CreateValidator<T>(string ruleset)
        {
            return new AttributeValidator<T>(ruleset);
        }
    }

    public static class Validation
    {
        public static ValidationResults Validate<T>(T target)
        {
            return ValidationFactory.CreateValidator<T>().Validate(target);
        }

        public static ValidationResults Validate<T>(T target, params string[] rulesets)
        {
            var results = new ValidationResults();
            foreach (string ruleset in rulesets.Length == 0 ? new[] { string.Empty } : rulesets)
                results.AddAllResults(ValidationFactory.CreateValidator<T>(ruleset).Validate(target));
            return results;
        }
    }
}
