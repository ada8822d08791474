using System;

namespace Zalvitec.ixleVan.Database.DataFacade
{
    /// <summary>
    /// Data transfer object for ConfigurationOption database object
    /// </summary>
    [Serializable]
    public class ConfigurationOptionDTO : Zalvitec.DataAccess.DTOBase
    {
        /// <summary>
        /// Empty constructor
        /// </summary>
        public ConfigurationOptionDTO()
        {
        }

        /// <summary>
        /// Constructor with all parameters
        /// </summary>
        public ConfigurationOptionDTO(int configurationOptionId, string name, string value)
        {
            // Inside this constructor, value is the third parameter. Inside the setters, value is
            // the assigned value. Fields are written without calling PropertyHasChanged.
            _configurationOptionId = configurationOptionId;
            _name = name;
            _value = value;
        }

        /// <summary>
        /// Encapsulated field for ConfigurationOptionId
        /// </summary>
        private int _configurationOptionId;
        /// <summary>
        /// An int id that defaults to 0 after the empty constructor. No range check is applied.
        /// </summary>
        public int ConfigurationOptionId
        {
            get { return _configurationOptionId; }
            set
            {
                if (_configurationOptionId != value)
                {
                    _configurationOptionId = value;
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
        /// Encapsulated field for Value
        /// </summary>
        private string _value = string.Empty;
        public string Value
        {
            get { return _value; }
            set
            {
                // Option values compare ordinally and case-sensitively. Null and string.Empty
                // count as different.
                if (_value != value)
                {
                    _value = value;
                    PropertyHasChanged();
                }
            }
        }

    }
}
