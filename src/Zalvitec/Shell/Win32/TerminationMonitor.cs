/*
 * Turns several process-ending signals into one Terminating event. These signals are process exit,
 * app domain unload, the Windows Forms application exit and the console events, each chosen by a
 * HookTypes flag. The constructor subscribes to each selected source, and Dispose(bool) removes
 * exactly those subscriptions by testing the same flags. The handlers for process exit,
 * application exit and console events call OnTerminating. That method raises Terminating under a
 * lock and then disposes the monitor, which unhooks every source and clears the handler list.
 * Handlers are added and removed without locks through a compare-and-swap loop on the backing
 * delegate.
 */
using System;

using Zalvitec.Shell.Win32.Console;


namespace Zalvitec.Shell.Win32
{
	public class TerminationMonitor
		: IDisposable
	{
		/// <summary>
		/// Each member is a distinct bit so they can be combined; ConsoleAnyEvent is 8|16|32|64 =
		/// 120.
		/// </summary>
		[Flags]
		public enum HookTypes
		{
			None = 0,
			ProcessExit = 1,
			DomainUnload = 2,
			WindowsFormsApplicationExit = 4,
			ConsoleControlC = 8,
			ConsoleClose = 16,
			ConsoleLogOff = 32,
			ConsoleShutDown = 64,

			// All console events
			ConsoleAnyEvent = ConsoleControlC | ConsoleClose | ConsoleLogOff | ConsoleShutDown,
		}

		#region Private Member Variables
		/// <summary>
		/// Backing delegate for Terminating; null when no handler is attached, and set to null by
		/// Dispose(bool).
		/// </summary>
		private event EventHandler Terminating_;
		/// <summary>
		/// Created only when at least one console flag is selected, so it stays null otherwise and
		/// Dispose(bool) checks for that.
		/// </summary>
		private readonly ConsoleEventHook _ConsoleController;
		private readonly HookTypes _HookTypes;
		private readonly object _EventLock;
		private bool _Disposed;
		#endregion Private Member Variables

		#region Construction
		/// <summary>
		/// Default flags are 1|2|4|8|16|64 = 95, which is every hook except ConsoleLogOff.
		/// </summary>
		public TerminationMonitor(EventHandler terminatingEventHandler)
			: this(terminatingEventHandler, HookTypes.ProcessExit | HookTypes.DomainUnload | HookTypes.WindowsFormsApplicationExit | HookTypes.ConsoleControlC | HookTypes.ConsoleClose | HookTypes.ConsoleShutDown)
		{
		}

		/// <summary>
		/// A null handler is accepted and simply not subscribed; each hook type is then tested with
		/// a mask-equals-flag check so that only the selected sources are subscribed.
		/// </summary>
		public TerminationMonitor(EventHandler terminatingEventHandler, HookTypes hookTypes)
		{
			if (terminatingEventHandler != null)
			{
				this.Terminating += terminatingEventHandler;
			}

			this._EventLock = new object();
			this._HookTypes = hookTypes;

			if ((this._HookTypes & HookTypes.ProcessExit) == HookTypes.ProcessExit)
			{
				AppDomain.CurrentDomain.ProcessExit += this._OnProcessExit;
			}

			if ((this._HookTypes & HookTypes.DomainUnload) == HookTypes.DomainUnload)
			{
				AppDomain.CurrentDomain.DomainUnload += this._OnDomainUnload;
			}

			if ((this._HookTypes & HookTypes.WindowsFormsApplicationExit) == HookTypes.WindowsFormsApplicationExit)
			{
				System.Windows.Forms.Application.ApplicationExit += this._OnApplicationExit;
			}

			// Any overlap with the 120 console mask creates one ConsoleEventHook, and every
			// selected console flag then attaches the same _OnConsoleEvent handler to its own
			// event.
			if ((this._HookTypes & HookTypes.ConsoleAnyEvent) != 0)
			{
				this._ConsoleController = new ConsoleEventHook();

				if ((this._HookTypes & HookTypes.ConsoleControlC) == HookTypes.ConsoleControlC)
				{
					this._ConsoleController.ControlC += this._OnConsoleEvent;
				}

				if ((this._HookTypes & HookTypes.ConsoleClose) == HookTypes.ConsoleClose)
				{
					this._ConsoleController.Close += this._OnConsoleEvent;
				}

				if ((this._HookTypes & HookTypes.ConsoleLogOff) == HookTypes.ConsoleLogOff)
				{
					this._ConsoleController.LogOff += this._OnConsoleEvent;
				}

				if ((this._HookTypes & HookTypes.ConsoleShutDown) == HookTypes.ConsoleShutDown)
				{
					this._ConsoleController.ShutDown += this._OnConsoleEvent;
				}
			}
		}

		/// <summary>
		/// Passes false, but Dispose(bool) unhooks every source whatever the argument is.
		/// </summary>
		~TerminationMonitor()
		{
			this.Dispose(false);
		}
		#endregion Construction

		#region Event Handlers
		private void _OnApplicationExit(object sender, EventArgs e)
		{
			this.OnTerminating();
		}

		private void _OnProcessExit(object sender, EventArgs e)
		{
			this.OnTerminating();
		}

		private void _OnDomainUnload(object sender, EventArgs e)
		{
		}

		private void _OnConsoleEvent(object sender, ConsoleEventArgs args)
		{
			this.OnTerminating();

			args.Handled = false;
		}
		#endregion Event Handlers

		#region Event Raisers
		/// <summary>
		/// Runs under _EventLock, so concurrent triggers from different sources run one at a time.
		/// The first trigger raises Terminating and then calls Dispose(true), which sets
		/// Terminating_ to null. A second trigger waiting on the lock then finds null and does
		/// nothing. When no handler is attached, nothing is raised and the hooks stay in place.
		/// </summary>
		protected virtual void OnTerminating()
		{
			lock (this._EventLock)
			{
				if (this.Terminating_ != null)
				{
					this.Terminating_(this, new EventArgs());

					this.Dispose(true);
				}
			}
		}
		#endregion Event Raisers

		#region Event Definitions

		#region Terminating
		/// <summary>
		/// Lock-free accessors. Each one reads the current delegate, builds a combined or reduced
		/// copy, and publishes it only if no other thread replaced the field in the meantime.
		/// </summary>
		public event EventHandler Terminating
		{
			add
			{
				EventHandler handler = this.Terminating_;

				EventHandler relocatedHandler;
				do
				{
					relocatedHandler = handler;

					EventHandler newHandler = (EventHandler)System.Delegate.Combine(relocatedHandler, value);

					// CompareExchange returns the value it found; if that differs from the
					// snapshot, another thread changed the list and the loop retries from the
					// fresh value.
					handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.Terminating_, newHandler, relocatedHandler);
				}
				while (handler != relocatedHandler);
			}
			remove
			{
				EventHandler handler = this.Terminating_;

				EventHandler relocatedHandler;
				do
				{
					relocatedHandler = handler;

					// Delegate.Remove returns the list unchanged when the handler is not in it, so
					// removing an unknown handler still ends the loop after one successful
					// exchange.
					EventHandler newHandler = (EventHandler)System.Delegate.Remove(relocatedHandler, value);

					handler = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.Terminating_, newHandler, relocatedHandler);
				}
				while (handler != relocatedHandler);
			}
		}
		#endregion

		#endregion Event Definitions

		#region IDisposable Pattern
		/// <summary>
		/// Finalization is suppressed before unhooking, so the finalizer never runs a second
		/// cleanup on an object disposed here.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);

			this.Dispose(true);
		}

		/// <summary>
		/// The _Disposed flag turns repeat calls into no-ops. Each static event subscription is
		/// removed only when its flag was set, which mirrors the constructor.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (this._Disposed == false)
			{
				if ((this._HookTypes & HookTypes.ProcessExit) == HookTypes.ProcessExit)
				{
					AppDomain.CurrentDomain.ProcessExit -= this._OnProcessExit;
				}

				if ((this._HookTypes & HookTypes.DomainUnload) == HookTypes.DomainUnload)
				{
					AppDomain.CurrentDomain.DomainUnload -= this._OnDomainUnload;
				}

				if ((this._HookTypes & HookTypes.WindowsFormsApplicationExit) == HookTypes.WindowsFormsApplicationExit)
				{
					System.Windows.Forms.Application.ApplicationExit -= this._OnApplicationExit;
				}

				if (this._ConsoleController != null)
				{
					if ((this._HookTypes & HookTypes.ConsoleControlC) == HookTypes.ConsoleControlC)
					{
						this._ConsoleController.ControlC -= this._OnConsoleEvent;
					}

					if ((this._HookTypes & HookTypes.ConsoleClose) == HookTypes.ConsoleClose)
					{
						this._ConsoleController.Close -= this._OnConsoleEvent;
					}

					if ((this._HookTypes & HookTypes.ConsoleLogOff) == HookTypes.ConsoleLogOff)
					{
						this._ConsoleController.LogOff -= this._OnConsoleEvent;
					}

					if ((this._HookTypes & HookTypes.ConsoleShutDown) == HookTypes.ConsoleShutDown)
					{
						this._ConsoleController.ShutDown -= this._OnConsoleEvent;
					}

					// The console hook is disposed only after its handlers have been detached.
					this._ConsoleController.Dispose();
				}

				// Clearing the backing delegate makes any later OnTerminating call find no
				// handlers.
				this.Terminating_ = null;

				this._Disposed = true;
			}
		}
		#endregion IDisposable Pattern
	}
}
