/*
 * Declares a command that holds a settable IShell, can be cancelled and exposes an OnCancel event.
 */
using System;
using Zalvitec.Shell.Arguments;


namespace Zalvitec.Shell.Interfaces
{
	public interface ICancelableCommand
	{
		event EventHandler<ShellCommandCancelEventArgs> OnCancel;
		
		IShell Shell { get; set; }

		void Cancel();
	}
}
