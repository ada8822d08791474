/*
 * Drives a long-running lock ager shell command for one lock on a background thread and watches it
 * with a one-shot timer. Start launches LaunchScript, which hooks the script's prompts and runs it
 * through the runner, then waits for the first prompt or a failure. On each prompt
 * OnAgerScriptPrompt pauses the timer and answers Continue, or Exit once Stop has signalled
 * stopRequested. If no prompt arrives within Expires, the timer raises Disconnected and stops the
 * script. AutoResetEvents and syncRoot coordinate the caller's thread with the script thread.
 */
using System;
using System.Threading;
using System.Timers;

using Timer=System.Timers.Timer;

using Zalvitec.BET;
using Zalvitec.BET.vzlock;
using Zalvitec.BET.Server;
using Zalvitec.BET.Server.vzlock;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.ESXHost.Commands;

using Zalvitec.Shell;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Interfaces;

using Zalvitec.Logging;

using Zalvitec.ixleVan;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Locks.Enumerations;

namespace Zalvitec.ixleVan.Locks.Mutex
{
	public sealed class Ager : IDisposable
	{
		/// <summary>
		/// Carries the exception that ended the script, or null when the watchdog timer fired
		/// without a prompt.
		/// </summary>
		public class DisconnectedEventArgs : EventArgs
		{
			public DisconnectedEventArgs()
			{}

			public DisconnectedEventArgs(Exception error)
			{
				this.Error = error;
			}

			public Exception Error { get; set; }
		}

		private readonly TimeSpan expires;
		private readonly TimeSpan force;
		private readonly string ownerId;
		private readonly TimeSpan speed;

		private Lock @lock;
		private readonly object syncRoot;
		private readonly object runnerLock;

		private IAgerScript runner;
		private Exception scriptError;
		private bool scriptRunning;
		private Thread scriptThread;
		/// <summary>
		/// startSucceeded and startFailed report the first prompt or a launch failure to Start;
		/// stopRequested, stopIssued and stopForced carry the shutdown handshake between Stop and
		/// the script thread.
		/// </summary>
		private AutoResetEvent startFailed;
		private AutoResetEvent startSucceeded;
		private AutoResetEvent stopForced;
		private AutoResetEvent stopIssued;
		private AutoResetEvent stopRequested;
		/// <summary>
		/// One-shot watchdog of length Expires, started just before the command executes and
		/// restarted after each prompt.
		/// </summary>
		private Timer timer;

		public Ager(Lock @lock, TimeSpan speed, TimeSpan force, TimeSpan expires, string ownerId, IAdapterFactory adapterFactory)
		{
			if (@lock == null)
				throw new ArgumentNullException("lock");
			if (ownerId == null)
				throw new ArgumentNullException("ownerId");
			if (speed.TotalSeconds <= 0)
				throw new ArgumentOutOfRangeException("speed", speed, "Argument must be greater than zero.");
			if (force.TotalSeconds <= 0)
				throw new ArgumentOutOfRangeException("force", force, "Argument must be greater than zero.");
			if (expires.TotalSeconds <= 0)
				throw new ArgumentOutOfRangeException("expires", expires, "Argument must be greater than zero.");
			// Expires must exceed Speed: speed 10 s with expires 10 s throws, while speed 10 s
			// with expires 30 s passes.
			if (expires.TotalSeconds <= speed.TotalSeconds)
				throw new ArgumentOutOfRangeException("expires", expires, "Argument must be greater than speed.");

			this.@lock = @lock;
			this.force = force;
			this.speed = speed;
			this.expires = expires;
			this.ownerId = ownerId;

			// Half of Speed, e.g. 10 s gives 5 s; this is how long each prompt waits for a stop
			// request before answering Continue.
			Ping = TimeSpan.FromMilliseconds(speed.TotalMilliseconds/2);
			syncRoot = new object();
			runnerLock = new object();
			startSucceeded = new AutoResetEvent(false);
			startFailed = new AutoResetEvent(false);
			stopRequested = new AutoResetEvent(false);
			stopIssued = new AutoResetEvent(false);
			stopForced = new AutoResetEvent(false);
			timer = new Timer(expires.TotalMilliseconds) {AutoReset = false};
			timer.Elapsed += OnTimeout;

			// Default runner; the Runner setter can replace it before Start.
			runner = new AgerScript(adapterFactory);
		}


		public bool IsRunning
		{
			get
			{
				lock (syncRoot)
				{
					return scriptRunning;
				}
			}
		}

		public IAgerScript Runner
		{
			set
			{
				if (value == null)
					throw new NullReferenceException();
				lock (runnerLock)
					runner = value;
			}
		}

		public TimeSpan Speed
		{
			get { return speed; }
		}

		public TimeSpan Expires
		{
			get { return expires; }
		}

		public TimeSpan Force
		{
			get { return force; }
		}

		public TimeSpan Ping { get; set; }

		public string OwnerId
		{
			get { return ownerId; }
		}

		/// <summary>
		/// Suppresses finalization, then releases events, timer and references; the finalizer only
		/// disposes the timer and drops references.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			Dispose(true);
		}

		/// <summary>
		/// Watchdog path: no prompt arrived within Expires, so listeners get Disconnected with a
		/// null error and the script is stopped.
		/// </summary>
		private void OnTimeout(object sender, ElapsedEventArgs e)
		{
			FireDisconnectedEvent(null);
			Stop();
		}

		/// <summary>
		/// Each handler runs asynchronously through BeginInvoke, so the timer or script thread
		/// raising the event does not wait for handlers.
		/// </summary>
		private void FireDisconnectedEvent(Exception e)
		{
			if (Disconnected != null )
			foreach ( EventHandler<DisconnectedEventArgs> d in Disconnected.GetInvocationList() )
				d.BeginInvoke(this, new DisconnectedEventArgs(e), null, null);
		}

		public event EventHandler<DisconnectedEventArgs> Disconnected;

		~Ager()
		{
			Dispose(false);
		}

		/// <summary>
		/// Does nothing if the script already runs; otherwise blocks up to millisecondsTimeout for
		/// the first prompt (index 0) or a launch failure (index 1).
		/// </summary>
		public void Start(int millisecondsTimeout)
		{
			WaitHandle[] objects;
			int signalRaised;
			lock (syncRoot)
			{
				if (!scriptRunning)
				{
					startSucceeded.Reset();
					startFailed.Reset();
					objects = new WaitHandle[2] {startSucceeded, startFailed};
					scriptThread =
						new Thread(LaunchScript)
							{
								Name = "Locks::Mutex::Ager::LaunchScript",
								IsBackground = true
							};
					scriptThread.Start();
					signalRaised = WaitHandle.WaitAny(objects, millisecondsTimeout, false);
					// scriptError is written before startFailed is set, so on index 1 it holds the
					// launch exception to rethrow.
					if (signalRaised == 0)
						scriptRunning = true;
					else if (signalRaised == 1)
						throw scriptError;
					else if (signalRaised == WaitHandle.WaitTimeout)
					{
						// A timeout still counts as running so that a later Stop can shut down the
						// thread, which may still be alive.
						scriptRunning = true;
						throw new TimeoutException();
					}
				}
			}
		}

		/// <summary>
		/// Returns true when nothing runs or the script exits after answering Exit; otherwise
		/// returns whether the aborted thread signalled stopForced.
		/// </summary>
		public bool Stop()
		{
			lock (syncRoot)
			{
				if (scriptRunning)
				{
					try
					{
						timer.Stop();

						stopRequested.Set();

						// Waits up to 10 s for the next prompt to answer Exit and only then up to
						// 10 s for the thread to end; either wait failing leads to an abort.
						if (!stopIssued.WaitOne(10000, false) ||
							!scriptThread.Join(10000))
						{
							scriptThread.Abort();

							// LaunchScript sets stopForced when it catches the abort; Stop allows
							// 5 s for that.
							return stopForced.WaitOne(5000, false);
						}

					}
					finally
					{
						// Runs on every path, including the abort, so the Ager can be started
						// again.
						scriptRunning = false;
						scriptThread = null;
						stopRequested.Reset();
						stopIssued.Reset();
						stopForced.Reset();
					}
				}
				return true;
			}
		}

		private void LaunchScript()
		{
			// The watchdog starts just before the command executes, so it first times the wait for
			// the first prompt.
			EventHandler<EventArgs> eventHandler = delegate { timer.Start(); };

			try
			{
				Logger.Get().EnterThread();
				Logger.Get().EnterMethod("Locks::Mutex::Ager::LaunchScript");
				runner.Prompt += OnAgerScriptPrompt;
				runner.BeforeExecute += eventHandler;
				try
				{
					// Prompts raised while the runner executes reach OnAgerScriptPrompt.
					runner.Run(@lock, Speed, Force, Expires, OwnerId);
				}
				finally
				{
					// Unhooks in any case so a replaced runner keeps no handlers pointing at this
					// Ager.
					runner.Prompt -= OnAgerScriptPrompt;
					runner.BeforeExecute -= eventHandler;
				}
			}
			catch (ThreadAbortException e)
			{
				// Reached through the abort in Stop; signalling stopForced tells Stop the thread
				// has ended.
				Logger.Get().WriteDebug("Script did not shut down gracefully and had to be aborted!");
				Logger.Get().WriteError("A launch script1 exception: {0}", e.Message);
				Logger.Get().WriteError(e);
				stopForced.Set();
			}
			catch (Exception e)
			{
				Logger.Get().WriteError("A launch script2 exception: {0}", e.Message);
				Logger.Get().WriteError(e);
				FireDisconnectedEvent(e);
				// Stored before startFailed is set so Start can rethrow it; clearing scriptRunning
				// lets a later Start launch again.
				scriptError = e;
				scriptRunning = false;
				startFailed.Set();
			}
			finally
			{
				Logger.Get().LeaveMethod("Locks::Mutex::Ager::LaunchScript");
				Logger.Get().LeaveThread();
			}
		}

		/// <summary>
		/// Called for each prompt: pauses the watchdog, releases a waiting Start, then waits up to
		/// Ping for a stop request to choose Exit or Continue.
		/// </summary>
		private void OnAgerScriptPrompt(object sender, AgerScriptPromptEventArgs e)
		{
			timer.Stop();
			startSucceeded.Set();
			if (stopRequested.WaitOne(Ping, false))
			{
				e.Command = AgerScriptCommand.Exit;
				stopIssued.Set();
			}
			else
				e.Command = AgerScriptCommand.Continue;

			// Restarts the full Expires window for the next prompt.
			timer.Start();
		}

		/// <summary>
		/// With disposing true it stops the script and closes the wait handles; both paths dispose
		/// the timer and drop all references.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposing)
			{
				Stop();
				stopRequested.Close();
				stopIssued.Close();
				stopForced.Close();
				startSucceeded.Close();
				startFailed.Close();
			}
			timer.Dispose();
			@lock = null;
			stopRequested = null;
			stopIssued = null;
			stopForced = null;
			startSucceeded = null;
			startFailed = null;
			scriptError = null;
			scriptThread = null;
			timer = null;
			runner = null;
		}
	}

	/// <summary>
	/// Default runner: executes one lock ager command on the lock's host and relays its prompts as
	/// its own Prompt event.
	/// </summary>
	public class AgerScript : IAgerScript
	{
		public AgerScript(IAdapterFactory adapterFactory)
		{
			AdapterFactory = adapterFactory;
		}

		protected IAdapterFactory AdapterFactory { get; private set; }

		public event EventHandler<AgerScriptPromptEventArgs> Prompt;
		public event EventHandler<EventArgs> BeforeExecute;

		/// <summary>
		/// speed, force and timeout reach the command as whole seconds, truncated: 2.9 s becomes 2
		/// and 0.5 s becomes 0.
		/// </summary>
		public virtual void Run(Lock theLock, TimeSpan speed, TimeSpan force, TimeSpan timeout, string ownerId)
		{
			if (theLock == null)
				throw new ArgumentNullException("theLock");

			// The adapter is created for theLock.Host and disposed when the command returns or
			// throws.
			using (ICommandAdapter adapter = AdapterFactory.CreateInstance(theLock.Host))
			{
				ShellCommandVzLockAger ager = new ShellCommandVzLockAger(theLock.Name, (int) speed.TotalSeconds,
				                                                         (int) force.TotalSeconds, (int) timeout.TotalSeconds, ownerId);
				ager.Prompt += OnCommandPrompt;

				try
				{
					// Raised just before execution; Ager uses it to start its watchdog.
					if (BeforeExecute != null)
						BeforeExecute(this, new EventArgs());

					adapter.Execute(ager);
				}
				finally
				{
					ager.Prompt -= OnCommandPrompt;
				}
			}
		}

		/// <summary>
		/// Re-raises with this runner as sender but the same args object, so a handler's Command
		/// choice lands in the args the command raised.
		/// </summary>
		private void OnCommandPrompt(object sender, AgerScriptPromptEventArgs e)
		{
			if (Prompt != null)
				Prompt(this, e);
		}
	}
}
