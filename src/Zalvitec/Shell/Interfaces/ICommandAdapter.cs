/*
 * Declares how commands are run and released. Execute overloads take an optional millisecond
 * timeout, ExecuteNoThrow is a non-throwing variant, ExecuteBlocking runs a ShellCommand, and
 * GetShellEscaper supplies an escaper.
 */
using System;
using Zalvitec.Common.FileSystem;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Commands.Unix;


namespace Zalvitec.Shell.Interfaces
{
	public interface ICommandAdapter : IDisposable
	{
		IShellEscaper GetShellEscaper();
		object Execute(Command command, int millisecondsTimeout);
		object Execute(Command command);
		object ExecuteNoThrow(Command command);
		object ExecuteBlocking(ShellCommand command, int millisecondsTimeout);
	}
}
