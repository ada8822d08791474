/*
 * States of the add/edit job dialog: adding, editing, or unloaded.
 */
namespace Zalvitec.ixleVan.Client.Common
{
    public enum AddEditJobDialogViewStates
    {
        Add,
        Edit,
        Unloaded
    }
}
