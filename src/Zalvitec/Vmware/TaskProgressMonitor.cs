/*
 * Follows one vSphere task to its end. It opens a connection, registers a property filter on the
 * task's state, error, progress and result, and long-polls for changes until the state becomes
 * success or error. Start blocks the calling thread throughout, then signals WaitHandle and raises
 * OnCompleted, even when waiting throws. The latest values are kept behind one lock so other
 * threads can read them while Start runs, and every event is raised as one background call per
 * subscriber.
 */
using System;
using System.Threading;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Vmware.Vim;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.Vmware
{
	public class TaskProgressMonitor<R> : IDisposable
	{
		#region Private Members

		WebServiceConnectionDTO _ConnectionInfo;
		ManagedObjectReference _TaskMor;
		String _TaskName;
		int _Progress;
		String _State;
		R _Result;
		String _Error;
		bool _Canceled;
		/// <summary>
		/// Guards the state, progress, result, error, cancel and task-name fields shared between
		/// Start's thread and readers.
		/// </summary>
		object _SyncRoot;
		/// <summary>
		/// Manual-reset, so once Start sets it, every current and later wait returns at once until
		/// Dispose closes it.
		/// </summary>
		ManualResetEvent _Completed;

		#endregion

		#region Constructor
		/// <summary>
		/// Only stores its arguments; no connection is made until Start.
		/// </summary>
		public TaskProgressMonitor(ManagedObjectReference taskMor, string taskName, WebServiceConnectionDTO connectionInfo)
		{
			this._SyncRoot = new object();
			this._Completed = new ManualResetEvent(false);
			this._State = String.Empty;
			this._Result = default(R);
			this._Progress = 0;

			this._TaskMor = taskMor;
			this._TaskName = taskName;
			this._Error = String.Empty;
			this._ConnectionInfo = connectionInfo;
		} 
		#endregion

		#region Private Helpers
		private void _WaitForTaskCompletion(ManagedObjectReference objectMor)
		{

			using (VimConnector connector = new VimConnector(_ConnectionInfo))
			{
				// Only a connector reporting version 2.0 is polled. For any other version the
				// method returns at once, so Start still signals completion without the task
				// having finished.
				if (connector.Version == "2.0")
				{
					_WaitForTaskCompletion20(objectMor, connector);
					return;
				}
			}
		}

		/// <summary>
		/// Starts each subscriber as its own background call, with this monitor as sender and a
		/// fresh EventArgs, and does not wait for it. handler must be non-null, which is why every
		/// caller checks first.
		/// </summary>
		private void _RaiseAsync(EventHandler handler)
		{
			foreach (EventHandler h in handler.GetInvocationList())
			{
				h.BeginInvoke(this, new EventArgs(), null, null);
			}
		}

		private void _WaitForTaskCompletion20(ManagedObjectReference objectMor, VimConnector connector)
		{
			//Create filter
			PropertySpec propertySpec = new PropertySpec();
			// Only these task properties are watched; the poll loop maps each change by the same
			// path name.
			propertySpec.pathSet = new String[]
            {
                "info.state",
                "info.error",
                "info.progress",
                "info.result"
            };
			propertySpec.type = objectMor.type;

			ObjectSpec objectSpec = new ObjectSpec();
			objectSpec.selectSet = null;
			objectSpec.skip = false;
			objectSpec.skipSpecified = true;
			objectSpec.obj = objectMor;

			PropertyFilterSpec spec = new PropertyFilterSpec();
			spec.objectSet = new ObjectSpec[] { objectSpec };
			spec.propSet = new PropertySpec[] { propertySpec };

			// The last argument requests partial updates, so each reply carries only the
			// properties that changed. The filter is destroyed after the loop ends.
			ManagedObjectReference filterSpecRef = connector.Service.CreateFilter(connector.PropertyCollector, spec, true);

			// version starts empty, so the first WaitForUpdates returns the current values. Each
			// later call passes the version from the previous reply and blocks until something
			// newer arrives.
			string version = String.Empty;
			// state and progress carry over between replies because a reply may hold only one of
			// them.
			TaskInfoState state = 0;
			int progress = 0;
			while (true)
			{
				UpdateSet update = null;
				update = connector.Service.WaitForUpdates(connector.Content.propertyCollector, version);
				version = update.version;

				if (update.filterSet != null)
				{
					// this is our filter
					foreach (PropertyFilterUpdate fu in update.filterSet)
					{
						foreach (ObjectUpdate ou in fu.objectSet)
						{
							// filter for modify and enter and leave events
							if (ou.kind == ObjectUpdateKind.modify ||
                                ou.kind == ObjectUpdateKind.enter ||
                                ou.kind == ObjectUpdateKind.leave)
							{
								foreach (PropertyChange pc in ou.changeSet)
								{
									// this is the property 
									if (pc.name == "info.state")
									{
										state = (TaskInfoState)pc.val;
									}
									else if (pc.name == "info.progress")
									{
										// A null progress value is recorded as 0.
										progress = (int?)pc.val ?? 0;
									}
									else if (pc.name == "info.result" && pc.val is R)
									{
										// Only a value of type R is kept; a result of another
										// type, or null, leaves Result unchanged.
										Result = (R)pc.val;
									}
									else if (pc.name == "info.error")
									{
										// A fault of another type, or null, leaves Error as it
										// was. A new message raises OnError from the Error setter.
										LocalizedMethodFault faultText = pc.val as LocalizedMethodFault;
										if (faultText != null)
										{
											Error = faultText.localizedMessage;
										}
									}
									else if (pc.name == "cancelled")
									{
										Canceled = (bool)pc.val;
									}
								}
							}
						}
					}

					//
					// Notify task change event
					lock (_SyncRoot)
					{
						// A state outside these four cases leaves _State at its previous text,
						// which is initially empty.
						switch (state)
						{
							case TaskInfoState.error:
								_State = "error";
								break;
							case TaskInfoState.queued:
								_State = "queued";
								break;
							case TaskInfoState.running:
								_State = "running";
								break;
							case TaskInfoState.success:
								_State = "success";
								break;
						}

						_Progress = progress;
					}

					// Notify the subscriber
					if (OnProgressChanged != null)
					{
						// Raised after every reply that has a filter set, even if none of the
						// tracked values changed.
						_RaiseAsync(OnProgressChanged);
					}


					//
					// Exit conditions
					if (state == TaskInfoState.success || state == TaskInfoState.error)
					{
						// Only success and error end the loop; any other state keeps polling.
						break;
					}
				}
			}

			// Destroy property filter
			connector.Service.DestroyPropertyFilter(filterSpecRef);
		}
		#endregion

		#region Public Members
		/// <summary>
		/// Blocks until the task reaches success or error. The finally sets WaitHandle and raises
		/// OnCompleted even if connecting or polling throws, and the exception still propagates
		/// afterwards.
		/// </summary>
		public void Start()
		{
			try
			{
				_WaitForTaskCompletion(_TaskMor);
			}
			finally
			{
				_Completed.Set();
				if (OnCompleted != null)
				{
					_RaiseAsync(OnCompleted);
				}
			}
		}

		#region Events
		public event EventHandler OnProgressChanged;
		public event EventHandler OnCompleted;
		public event EventHandler OnError;
		public event EventHandler OnCancel;
		#endregion

		#region Properties
		/// <summary>
		/// Each accessor reads or writes under _SyncRoot, so readers on other threads see values
		/// written by the poll loop under the same lock.
		/// </summary>
		public R Result
		{
			get
			{
				R result;
				lock (_SyncRoot)
				{
					result = _Result;
				}
				return result;
			}
			protected set
			{
				lock (_SyncRoot)
				{
					_Result = value;
				}
			}
		}
		public String State
		{
			get
			{
				String result;
				lock (_SyncRoot)
				{
					result = this._State;
				}
				return result;
			}
			protected set
			{
				lock (_SyncRoot)
				{
					_State = value;
				}
			}
		}
		public int Progress
		{
			get
			{
				int result;
				lock (_SyncRoot)
				{
					result = this._Progress;
				}
				return result;
			}
			protected set
			{
				lock (_SyncRoot)
				{
					_Progress = value;
				}
			}
		}
		public String TaskName
		{
			get
			{
				String result;
				lock (_SyncRoot)
				{
					result = this._TaskName;
				}
				return result;
			}
			protected set
			{
				lock (_SyncRoot)
				{
					_TaskName = value;
				}
			}
		}
		/// <summary>
		/// Returns null after Dispose.
		/// </summary>
		public WaitHandle WaitHandle
		{
			get { return _Completed; }
		}
		public String Error
		{
			get
			{
				String result;

				lock (_SyncRoot)
				{
					result = _Error;
				}
				return result;
			}
			protected set
			{
				lock (_SyncRoot)
				{
					if (value != _Error)
					{
						// null is stored as empty. Handlers run on other threads, so when they
						// read properties they wait for the lock rather than re-entering it.
						_Error = value == null ? String.Empty : value;

						if (OnError != null)
						{
							_RaiseAsync(OnError);
						}
					}
				}
			}
		}
		public bool Canceled
		{
			get
			{
				bool result;
				lock (_SyncRoot)
				{
					result = _Canceled;
				}
				return result;
			}
			protected set
			{
				lock (_SyncRoot)
				{
					// OnCancel fires only when the flag actually changes.
					if (value != _Canceled)
					{
						_Canceled = value;

						if (OnCancel != null)
						{
							_RaiseAsync(OnCancel);
						}
					}
				}
			}
		}
		#endregion


		#endregion

		#region IDisposable Members

		/// <summary>
		/// Closes the completion event and clears it, so a second call does nothing. A failure
		/// while closing is logged rather than thrown.
		/// </summary>
		public void Dispose()
		{
            using (new Tracer())
            {
                if (_Completed != null)
                {
                    try
                    {
                        _Completed.Close();
                    }
                    catch (Exception ex)
                    {
                        Logger.Get().WriteError("TPM exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                    }
                    _Completed = null;
                }
            }
		}

		#endregion
	}

	/// <summary>
	/// Fixes R to Object, so the type test in the poll loop accepts any non-null result.
	/// </summary>
	public class TaskProgressMonitor : TaskProgressMonitor<Object>
	{
		public TaskProgressMonitor(ManagedObjectReference taskMor, string taskName, WebServiceConnectionDTO connectionInfo)
			: base(taskMor, taskName, connectionInfo)
		{
		} 
	}
}
