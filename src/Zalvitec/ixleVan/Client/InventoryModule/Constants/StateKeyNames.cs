namespace Zalvitec.ixleVan.Client.InventoryModule.Constants
{
    /// <summary>
    /// Statekeys that are defined here are used for storing/retrieving items from the state.
    /// How do you access the state: 
    ///  Workitem.State["Keyname"] = value;
    ///  value = Workitem.State["Keyname"];
    /// </summary>
    public class StateKeyNames
    {
        #region Constants
        public const string SELECTED_CONNECTION_INFOS = "SelectedConnectionInfos";

        /// <summary>
        /// Values are stored and read back under these exact strings, so keep the text as it
        /// stands.
        /// </summary>
        public const string CACHED_VC_CONNECTION_INFO = "CachedVcConnectionDTO";
        public const string CACHED_HOST_CONNECTION_INFO = "CachedHostConnectionDTO";
        public const string CACHED_PHYSICAL_CONNECTION_INFO = "CachedPhysialConnetctionDTO";


        #endregion
    }
}
