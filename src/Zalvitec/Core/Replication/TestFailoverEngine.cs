/*
 * Runs a test failover on the target VM: it snapshots the VM, disables its networks unless the
 * configuration says otherwise, powers it on, raises OnPaused and then blocks until Resume is
 * called or the engine is canceled. Once a snapshot id exists, the finally block reverts the VM to
 * that snapshot and removes it, whatever happened afterwards. Resume runs on another thread while
 * Start waits. It sets a flag under a lock and signals the AutoResetEvent that Start polls.
 */
using System;
using System.Threading;

using Zalvitec;
using Zalvitec.BET;
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Exceptions.Domain;

namespace Zalvitec.Core.Replication
{
	class TestFailoverEngine : EngineBase
	{	
		internal event EventHandler<EventArgs> OnPaused;
		internal event EventHandler<EventArgs> OnResumed;

		/// <summary>
		/// Set by Resume and read by Start's wait loop, which tests it after every wake, so a
		/// Resume that comes before the wait is not lost.
		/// </summary>
		bool _resume = false;
		/// <summary>
		/// Starts unsignalled. Resume's Set wakes the loop at once instead of after the rest of its
		/// one-second timeout.
		/// </summary>
		readonly AutoResetEvent _waitForResume = new AutoResetEvent(false);

		readonly object _resumeLock = new object();

		public TestFailoverEngine(EngineConfiguration configuration, IProgressRelayer relayTo, IAdapterFactory adapterFactory, IDependencyManagers dependencyManagers) : base(configuration, relayTo, adapterFactory, dependencyManagers) { }
		
		internal override void Start()
		{
			Logger.Get().EnterMethod("TestFailoverEngine::Start");
			try
			{
				using (RunReplicationTask task = new RunReplicationTask(RelayTo))
				{
					// This check sits inside the using block, so the task is disposed even when it
					// throws.
					if (null == TargetVm) { throw new TestFailoverException("Target Vm cannot be null."); }

					if (null != TargetHost)  { TargetHost.ProgressableTask = task; }

					TargetVm.ProgressableTask = task;
					
					// Stays empty unless AddSnapshot returns an id, and the finally block uses
					// that to decide whether there is a snapshot to revert and remove.
					string snapshotMorId = string.Empty;
					try
					{
						RelayTo.Hookup(task);

						// Each finished step adds 10 to the task's current percentage. Five steps
						// before the pause and two in cleanup give 70 points in all.
						task.SetStatus(task.PercentCompleted + 10M);

						//refresh target vm, see if powered on
						TargetVm.Refresh();
						task.SetStatus(task.PercentCompleted + 10M);

						//add a snapshot
						snapshotMorId = TargetVm.AddSnapshot(false, Core.Domain.Vmware.Snapshot.SnapshotType.VssSync);
						task.SetStatus(task.PercentCompleted + 10M);

						//disable the vm's network cards if needed
						if (false == Configuration.TestFailoverNetwork) { TargetVm.DisableNetworks(); }
						task.SetStatus(task.PercentCompleted + 10M);

						//power on the vm
						TargetVm.PowerOn();
						task.SetStatus(task.PercentCompleted + 10M);

						//fire a paused event
						this.FireOnPausedEvent();

						//wait for the resume command
						//poll every 1 second so we can also check for cancels					
						while (false == IsCanceled)
						{
							// Waits at most 1000 ms per pass, so a cancel is noticed within about
							// a second even if Resume never comes. The loop ends on a cancel or
							// once _resume is true.
							_waitForResume.WaitOne(1000, false);
							if (true == _resume)
							{
								break;
							}
						}

						//resume
						if (true == _resume)
						{						
							// Raised whenever _resume was set, whether the wait ended through it
							// or through a cancel. A cancel without Resume skips this event.
							this.FireOnResumedEvent();						
						}
					}
					finally
					{
						//revert to snapshot
						if (!string.IsNullOrEmpty(snapshotMorId))
						{
							// Reverts before removing the snapshot, because after RemoveSnapshot
							// there is no snapshot left to return to.
							TargetVm.RevertToSnapshot(snapshotMorId);
							task.SetStatus(task.PercentCompleted + 10M);

							//remove the snapshot - making sure to cleanup
							TargetVm.RemoveSnapshot(snapshotMorId, false);
							task.SetStatus(task.PercentCompleted + 10M);
						}
					}
				}
			}
			finally
			{
				Logger.Get().LeaveMethod("TestFailoverEngine::Start");
			}
		}

		/// <summary>
		/// Can be called before or during Start's wait. The flag is set before the event is
		/// signalled, so the woken loop already sees it as true.
		/// </summary>
		internal void Resume()
		{
			Logger.Get().EnterMethod("TestFailoverEngine::Resume");

			//set the flag to resume
			lock (_resumeLock)
			{
				_resume = true;
			}
			_waitForResume.Set();

			Logger.Get().LeaveMethod("TestFailoverEngine::Resume");
		}


		#region event handling

		private void FireOnPausedEvent()
		{
			// Passes null rather than EventArgs.Empty as the event data, so handlers cannot read
			// anything from it.
			if (null != OnPaused) { OnPaused(this, null); }
		}
		private void FireOnResumedEvent()
		{
			if (null != OnResumed) { OnResumed(this, null); }
		}


		#endregion
	}
}
