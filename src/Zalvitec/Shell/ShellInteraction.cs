/*
 * Runs one exchange with a shell inside a session from GetSession, which is disposed when the
 * exchange ends, even when it throws. Each command overload sends the command, then waits for
 * output, optionally for a pattern or within a timeout, and returns what the wait returned.
 */
using System;
using Zalvitec.Shell.Interfaces;
using System.Text.RegularExpressions;

namespace Zalvitec.Shell
{
	public class ShellInteraction
	{
		public static string Run(IShell shell, string command, Regex waitFor)
		{
			return Run(shell, (sh) =>
			{
				shell.Send(command);
				return shell.Wait(waitFor);
			});
		}

		public static string Run(IShell shell, string command)
		{
			return Run(shell, (sh) =>
			{
				shell.Send(command);
				return shell.Wait();
			});
		}

		public static string Run(IShell shell, string command, Regex waitFor, TimeSpan timeout)
		{
			return Run(shell, (sh) =>
			{
				shell.Send(command);
				return shell.Wait(waitFor, timeout);
			});
		}

		public static string Run(IShell shell, string command, TimeSpan timeout)
		{
			return Run(shell, (sh) =>
			{
				shell.Send(command);
				return shell.Wait(timeout);
			});
		}

		public static string Run(IShell shell, Converter<IShell, string> interaction)
		{
			string output;
			using (shell.GetSession())
			{
				output = interaction(shell);
			}
			return output;
		}
	}
}
