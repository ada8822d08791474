using System;

namespace Zalvitec.ixleVan.Database.DataFacade
{
    /// <summary>
    /// Data transfer object for EmailAddress database object
    /// </summary>
    [Serializable]
    public class EmailAddressDTO : Zalvitec.DataAccess.DTOBase
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public EmailAddressDTO()
        {
        }

        /// <summary>
        /// Constructor with all parameters
        /// </summary>
        public EmailAddressDTO(System.Guid emailAddressId, string name, string emailAddress)
        {
            // Fields are set without PropertyHasChanged. The address is not checked for format, so
            // any string, including null, is stored.
            _emailAddressId = emailAddressId;
            _name = name;
            _emailAddress = emailAddress;
        }

        /// <summary>
        /// Encapsulated field for EmailAddressId
        /// </summary>
        private System.Guid _emailAddressId = System.Guid.Empty;
        public System.Guid EmailAddressId
        {
            get { return _emailAddressId; }
            set
            {
                if (_emailAddressId != value)
                {
                    _emailAddressId = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for Name
        /// </summary>
        private string _name = string.Empty;
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    PropertyHasChanged();
                }
            }
        }
        /// <summary>
        /// Encapsulated field for EmailAddress
        /// </summary>
        private string _emailAddress = string.Empty;
        public string EmailAddress
        {
            get { return _emailAddress; }
            set
            {
                // The comparison is ordinal and case-sensitive. An address differing only in
                // letter case counts as a change. No format check is applied.
                if (_emailAddress != value)
                {
                    _emailAddress = value;
                    PropertyHasChanged();
                }
            }
        }

    }
}
