namespace Zalvitec.ixleVan.Client.Common
{
    /// <summary>
    /// Keys for values kept in work item State. As const, they are compiled into every user.
    /// </summary>
    public class GlobalStateKeyNames
    {
        #region Constants (2)

        /// <summary>
        /// Key name for retrieving the name of the currently selected host from State
        /// </summary>

        public const string CURRENTHOSTNAME = "GLOBAL://StateKey/CurrentHostName";
        public const string CURRENTVIRTUALCENTER = "GLOBAL://StateKey/CurrentVirtualCenter";
        #endregion Constants
    }
}
