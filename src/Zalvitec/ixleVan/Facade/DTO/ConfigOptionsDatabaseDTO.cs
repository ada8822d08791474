/*
 * Database configuration options holding a server and a user. A validator built from Enterprise
 * Library attributes is created lazily and shared. ConfigOptionsType always reports Database.
 */
using System;

using Microsoft.Practices.EnterpriseLibrary.Validation;

using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class ConfigOptionsDatabaseDTO: ConfigOptionsBaseDTO
    {
        private static Validator<ConfigOptionsDatabaseDTO> validator;

        public ValidationResults Validate()
        {
            if (validator == null)
            {
                validator = ValidationFactory.CreateValidator<ConfigOptionsDatabaseDTO>();
            }

            return validator.Validate(this);
        }

        public string Server { get; set; }
        public string User { get; set; }

        public override ConfigOptionsTypes ConfigOptionsType
        {
            get { return ConfigOptionsTypes.Database; }
        }

        /// <summary>
        /// Compares Server and User with object.Equals, so two null values count as equal and
        /// strings compare ordinally. A null argument returns false.
        /// </summary>
        public bool Equals(ConfigOptionsDatabaseDTO other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Equals(other.Server, Server) && Equals(other.User, User);
        }

		public override string ToString()
		{
			// Appends the server and user to the base text.
			return base.ToString() + String.Format(" Server: {0} User: {1}", Server, User);
		}
	}
}
