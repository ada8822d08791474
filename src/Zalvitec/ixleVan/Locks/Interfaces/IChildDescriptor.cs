/*
 * Describes a child item by an untyped Id and a lock type string.
 */
namespace Zalvitec.ixleVan.Locks.Interfaces
{
	public interface IChildDescriptor
	{
		object Id { get; }
		string LockType { get; }
	}
}
