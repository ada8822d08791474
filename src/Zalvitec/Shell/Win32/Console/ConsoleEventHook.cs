using System;

namespace Zalvitec.Shell.Win32.Console
{
	public class ConsoleEventArgs : EventArgs
	{
		public bool Handled { get; set; }
	}

	/// <summary>
	/// Raises the console's control events. Control-C comes through the console's cancel key; the close, log-off
	/// and shut-down events reach a process as the process exit that TerminationMonitor hooks as well.
	/// </summary>
	public class ConsoleEventHook : IDisposable
	{
		public ConsoleEventHook()
		{
			System.Console.CancelKeyPress += OnCancelKeyPress;
		}

		public event ConsoleEventHandler ControlC;
		public event ConsoleEventHandler Close;
		public event ConsoleEventHandler LogOff;
		public event ConsoleEventHandler ShutDown;

		private void OnCancelKeyPress(object sender, ConsoleCancelEventArgs e)
		{
			ConsoleEventHandler handler = ControlC;
			if (handler != null)
			{
				ConsoleEventArgs args = new ConsoleEventArgs();
				handler(this, args);
				e.Cancel = args.Handled;
			}
		}

		public void Dispose()
		{
			System.Console.CancelKeyPress -= OnCancelKeyPress;
		}
	}
}
