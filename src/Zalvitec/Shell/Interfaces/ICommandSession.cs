using System;

namespace Zalvitec.Shell.Interfaces
{
	/// <summary>
	/// Holds a shell for one caller's run of commands; disposing it hands the shell back.
	/// </summary>
	public interface ICommandSession : IDisposable
	{
	}
}
