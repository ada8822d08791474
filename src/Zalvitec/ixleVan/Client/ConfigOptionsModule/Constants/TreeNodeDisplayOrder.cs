/*
 * Sort positions for the options tree's top-level groups. Each value is its index times 1, which
 * gives 0 through 4.
 */
namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants
{
	public enum TreeNodeDisplayOrder
    {
        General             = 0 * 1,
        JobManagement       = 1 * 1,
        BackupRestore       = 2 * 1,
        FLR                 = 3 * 1,
        VirtualAppliance    = 4 * 1
    }
}
