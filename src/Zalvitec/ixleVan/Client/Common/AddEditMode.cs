/*
 * A two-way choice between adding a new item and editing one.
 */
namespace Zalvitec.ixleVan.Client.Common
{
	public enum AddEditMode
	{
		Add,
		Edit
	}
}
