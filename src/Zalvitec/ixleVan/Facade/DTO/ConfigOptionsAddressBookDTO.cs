/*
 * Address book entry made of a name and an email address. Enterprise Library regex attributes on
 * the two properties supply the rules, and Validate applies them.
 */
using System;
using System.Text.RegularExpressions;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable()]
    public class ConfigOptionsAddressBookDTO : DTOBase
    {
        /// <summary>
        /// Built on the first Validate call and then shared by every instance of this type.
        /// </summary>
        private static Validator<ConfigOptionsAddressBookDTO> validator;

        public ConfigOptionsAddressBookDTO()
            : base(System.Guid.NewGuid())
        {
        }

        public ConfigOptionsAddressBookDTO(System.Guid id)
            : base(id)
        {
        }

        public ConfigOptionsAddressBookDTO(string name, string email)
        {
            this.Name = name;
            this.Email = email;
        }

        public ConfigOptionsAddressBookDTO(System.Guid id, string name, string email)
        {
            this.ID = id;
            this.Name = name;
            this.Email = email;
        }


        /// <summary>
        /// The pattern has no anchors, so a name passes if any part of it matches a word character.
        /// </summary>
        [RegexValidatorAttribute(@"(\w(\s)?)+", MessageTemplate = "Please enter a valid name.")]
        public string Name { get; set; }

        [RegexValidatorAttribute(@"^(?<userName>(?:(?:(?<!^)\.)?[a-zA-Z0-9_\+-])+)@(?<domain>(?:(?:(?<!@)\.)?[a-zA-Z0-9-])+\.(?:[a-zA-Z]{2,6}))$", RegexOptions.IgnoreCase, MessageTemplate = "Please enter a valid email address.")]
        public string Email { get; set; }

        public ValidationResults Validate()
        {
            if (validator == null)
            {
                validator = ValidationFactory.CreateValidator<ConfigOptionsAddressBookDTO>();
            }

            return validator.Validate(this);
        }
    }
}
