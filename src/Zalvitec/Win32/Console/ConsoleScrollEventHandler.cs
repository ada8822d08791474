/*
 * Declares the handler signature for console scroll events that carry ConsoleScrollEventArgs.
 */
using System;
namespace Zalvitec.Win32.Console
{
	public delegate void ConsoleScrollEventHandler(object sender, ConsoleScrollEventArgs args);
}
