/*
 * Declares the handler signature for console events that carry ConsoleEventArgs.
 */
using System;

namespace Zalvitec.Shell.Win32.Console
{
	public delegate void ConsoleEventHandler(object sender, ConsoleEventArgs args);
}
