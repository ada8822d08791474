/*
 * Declares a progressable object that other progressable tasks can be hooked to and unhooked from,
 * as the test failover engine does with its task.
 */
using Zalvitec.TaskFramework;

namespace Zalvitec.Core.Replication
{
	interface IProgressRelayer : IProgressable
	{

		void Hookup(IProgressable task);
		void UnHook(IProgressable task);
	}
}
