/*
 * Serializable search request holding the text to match, optional cabinet and cabinet item name
 * lists, and an Id. No constructor fills the lists, so on a new instance both are null until
 * assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ixleVan.API.Services.CatalogService {
    [DataContract]
    public class SearchCriteria {
        /// <summary>
        /// Protected backing fields let derived types read or replace the values without going
        /// through the properties.
        /// </summary>
        protected string _searchText;

        protected List<string> _entityCabinetNames;

        protected List<string> _entityCabinetItemNames;

        [DataMember]
        public string SearchText {
            get { return _searchText; }
            set { _searchText = value; }
        }

        [DataMember]
        public List<string> EntityCabinetNames {
            get { return _entityCabinetNames; }
            set { _entityCabinetNames = value; }
        }

        [DataMember]
        public List<string> EntityCabinetItemNames {
            get { return _entityCabinetItemNames; }
            set { _entityCabinetItemNames = value; }
        }

        [DataMember]
        public string Id { get; set; }
    }
}
