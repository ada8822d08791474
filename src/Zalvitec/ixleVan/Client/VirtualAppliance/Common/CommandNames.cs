/*
 * Holds the command names that route the add and edit appliance commands to their handlers.
 */
namespace Zalvitec.ixleVan.Client.VirtualAppliance.Common
{
    internal class CommandNames
    {
        public const string SHOW_ADDVAVIEW = "ShowAddVAView";
        public const string SHOW_EDITVAVIEW = "ShowEditVAView";
    }
}
