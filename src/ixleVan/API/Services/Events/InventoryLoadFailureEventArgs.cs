using System;
using System.Runtime.Serialization;
using ixleVan.API.Services.Common.Enumerations;

namespace ixleVan.API.Services.Events
{
    /// <summary>
    /// Supplies information about a failure to load an inventory node.
    /// </summary>
    /// <exclude/>
    [DataContract]
    public class InventoryLoadFailureEventArgs : EventArgs
    {
        [DataMember]
        public string ConnectionName { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
        
        /// <summary>
        /// Travels with the event. Its runtime type must be serializable, or serializing the whole
        /// event fails.
        /// </summary>
        [DataMember]
        public Exception Exception { get; set; }
    }
}
