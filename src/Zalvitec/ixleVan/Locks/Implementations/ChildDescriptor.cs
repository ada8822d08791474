/*
 * Read-only holder that pairs an id with a lock type string; both are fixed by the constructor and
 * exposed through the IChildDescriptor getters.
 */
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Locks.Implementations
{
	internal class ChildDescriptor : IChildDescriptor
	{
		public ChildDescriptor(object id, string lockType)
		{
			_id = id;
			_lockType = lockType;
		}

		#region IChildDescriptor Members

		public object Id
		{
			get { return _id; }
		}

		public string LockType
		{
			get { return _lockType; }
		}

		#endregion

		protected object _id;
		protected string _lockType;
	}
}
