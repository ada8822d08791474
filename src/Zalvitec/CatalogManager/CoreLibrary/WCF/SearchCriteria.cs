using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Zalvitec.CatalogManager.CoreLibrary.WCF
{
    /// <summary>
    /// Describes a search criteria object.
    /// </summary>
    [DataContract]
    public class SearchCriteria
    {
        /// <summary>
        /// No field has a default, so each stays null until set. A deserialized instance keeps null
        /// for any member absent from the message.
        /// </summary>
        protected string _searchText;
        /// <summary>
        /// The filter lists are stored and returned by reference, so changes a caller makes to a
        /// list after setting it show up in these criteria.
        /// </summary>
        protected List<string> _entityCabinetNames;
        protected List<string> _entityCabinetItemNames;
        protected List<Guid> _catalogCabinetIds;

        /// <summary>
        /// The search text/keyword(s) to search for.
        /// </summary>
        [DataMember]
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                _searchText = value;
            }
        }

        /// <summary>
        /// List of entity cabinet names to filter by.
        /// </summary>
        [DataMember]
        public List<string> EntityCabinetNames
        {
            get
            {
                return _entityCabinetNames;
            }
            set
            {
                _entityCabinetNames = value;
            }
        }

        /// <summary>
        /// List of entity cabinet item names to filter by.
        /// </summary>
        [DataMember]
        public List<string> EntityCabinetItemNames
        {
            get
            {
                return _entityCabinetItemNames;
            }
            set
            {
                _entityCabinetItemNames = value;
            }
        }

        /// <summary>
        /// List of the catalog cabinet IDs to search in.
        /// </summary>
        [DataMember]
        public List<Guid> CatalogCabinetIds
        {
            get
            {
                return _catalogCabinetIds;
            }
            set
            {
                _catalogCabinetIds = value;
            }
        }
    }

    [DataContract]
    public class Properties { 
        
    
    }
}
