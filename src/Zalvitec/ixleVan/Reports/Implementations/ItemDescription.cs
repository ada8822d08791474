/*
 * A serializable record of an item's id, name and description. The name and description setters
 * ignore null or empty values, so once set, those fields can be replaced but never cleared.
 */
using System;
using Zalvitec.ixleVan.Facade.ReportInterfaces;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    [Serializable]
    public class ItemDescription : IItemDescription
    {
        #region private vars
        private string _description;
        private Guid _id;
        private string _name;
        #endregion

        #region Constructors

        public ItemDescription()
        {

        }

        public ItemDescription(Guid id, string name, string description)
        {
            Id = id;
            Description = description;
            Name = name;

        }

        /// <summary>
        /// Leaves Id as Guid.Empty.
        /// </summary>
        public ItemDescription(string name, string description)
        {
            Description = description;
            Name = name;
        }
        #endregion

        #region IItemDescription Members

        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                // Ignoring an empty value keeps the earlier name: setting "" after "Sales" still
                // reads "Sales". On a new instance, Name stays null.
                if (string.IsNullOrEmpty(value) == false)
                {
                    _name = value;
                }

            }
        }

        public Guid Id
        {
            get
            {
                return _id;
            }
            set
            {
                 _id = value;
            }
        }

        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                if (string.IsNullOrEmpty(value) == false)
                {
                    _description = value;
                }
            }
        }
        #endregion
    }
}
