using System;

namespace Zalvitec.Win32.Console
{
	public class ConsoleScrollEventArgs : EventArgs
	{
	}
}
