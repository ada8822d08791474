/*
 * Follows one server-side task until its info.state reaches success or error, and exposes its
 * state, progress, result, error text and cancel flag to other threads, raising events as these
 * change. A constructor wraps the task reference of one API generation (Vim20, Vim40 or Vim50) in
 * a version-neutral reference. Start then picks the matching WaitForTaskCompletion variant. That
 * variant registers a property filter on the task, blocks in a WaitForUpdates loop, copies each
 * reported change into fields guarded by _SyncRoot, and destroys the filter at the end. Start runs
 * on the caller's thread and, on the way out, signals WaitHandle and raises OnCompleted; Dispose
 * releases the wait handle afterwards.
 */
using System;
using System.Threading;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.Logging;
using ManagedObjectReference = Zalvitec.ixleVan.VirtualizationService.Vmware.Versioned.ManagedObjectReference;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
	/// <summary>
	/// R is the expected type of the task's info.result value; a reported value of any other type
	/// is ignored, so Result stays default(R).
	/// </summary>
	internal class TaskProgressMonitor<R> : IProgressMonitor, IDisposable
	{
		/// <summary>
		/// Connection details reused to open a fresh connector for the length of each wait.
		/// </summary>
		private readonly WebServiceConnectionDTO _ConnectionInfo;
		/// <summary>
		/// Version-neutral task reference: its Version selects which variant polls the task, and
		/// its ToVim20/ToVim40/ToVim50 conversions supply the filter's object spec.
		/// </summary>
		private readonly ManagedObjectReference _TaskMor;

		private string _TaskName;
		private int _Progress;
		private string _State;
		private R _Result;
		private string _Error;
		private bool _Canceled;

		/// <summary>
		/// Guards the mutable fields read through the public properties, since Start writes them on
		/// one thread while callers may read them on others.
		/// </summary>
		private readonly object _SyncRoot;

		/// <summary>
		/// Unsignalled until Start finishes; nothing here resets it, so once set it stays set.
		/// Dispose closes it and sets it to null.
		/// </summary>
		private ManualResetEvent _Completed;

		/// <summary>
		/// Handlers of OnProgressChanged, OnError and OnCancel are each started asynchronously
		/// through BeginInvoke, one call per handler; OnCompleted is invoked synchronously on the
		/// thread running Start.
		/// </summary>
		public event EventHandler<ProgressEventArgs> OnProgressChanged;
	    public event EventHandler<ProgressEventArgs> OnCompleted;
	    public event EventHandler<TaskErrorEventArgs> OnError;
	    public event EventHandler<TaskCancelEventArgs> OnCancel;

		#region Constructors

        /// <summary>
        /// Each public constructor takes one generation's task reference and stores it in the
        /// version-neutral wrapper after the private constructor has set every other field.
        /// </summary>
        public TaskProgressMonitor(Zalvitec.Vmware.Vim50.ManagedObjectReference taskMor, String taskName, WebServiceConnectionDTO connectionInfo)
			: this(taskName, connectionInfo)
        {
            this._TaskMor = new ManagedObjectReference(taskMor);
		}

        public TaskProgressMonitor(Zalvitec.Vmware.Vim40.ManagedObjectReference taskMor, String taskName, WebServiceConnectionDTO connectionInfo)
            : this(taskName, connectionInfo)
        {
            this._TaskMor = new ManagedObjectReference(taskMor);
        }
		
        public TaskProgressMonitor(Zalvitec.Vmware.Vim20.ManagedObjectReference taskMor, String taskName, WebServiceConnectionDTO connectionInfo)
			: this(taskName, connectionInfo)
        {
		    this._TaskMor = new ManagedObjectReference(taskMor);
		}

        /// <summary>
        /// State starts as an empty string and Progress as 0, so readers see these values until the
        /// first update set arrives; the cancel flag keeps its default of false.
        /// </summary>
        private TaskProgressMonitor(String taskName, WebServiceConnectionDTO connectionInfo)
        {
            this._SyncRoot = new object();
            this._Completed = new ManualResetEvent(false);
            this._State = String.Empty;
            this._Result = default(R);
            this._Progress = 0;
            this._TaskName = taskName;
            this._Error = String.Empty;
            this._ConnectionInfo = connectionInfo;
        }

		#endregion

		#region IDisposable Members

		/// <summary>
		/// A second call finds null and returns at once. Errors from closing the handle are logged,
		/// not rethrown, and afterwards WaitHandle returns null.
		/// </summary>
		public void Dispose()
		{
			if (_Completed == null) return;

			try
			{
                this._Completed.Close();
			}
			catch (Exception e)
			{
				Logger.Get().WriteError("TPM exception: {0}", e.Message);
				Logger.Get().WriteError(e);
			}
			this._Completed = null;
		}

		#endregion

		#region WaitForTaskCompletion
		/// <summary>
		/// A reference carrying a version other than these three is not polled at all; Start then
		/// finishes at once and still signals completion.
		/// </summary>
		private void WaitForTaskCompletion()
        {
			switch (_TaskMor.Version)
			{
				case VimVersion.Vim20:
					WaitForTaskCompletion20();
					break;
                case VimVersion.Vim40:
                    WaitForTaskCompletion40();
                    break;
                case VimVersion.Vim50:
                    WaitForTaskCompletion50();
                    break;
			}
		}

		/// <summary>
		/// Returns only once info.state is reported as success or error; a task that never reaches
		/// either keeps this call blocked.
		/// </summary>
		private void WaitForTaskCompletion20()
		{
			Logger.Get().EnterMethod("TaskProgressMonitor::WaitForTaskCompletion");

			try
			{
				// Requests only the five info properties the loop reads; the type comes from the
				// task reference so the filter matches the task's managed object type.
				PropertySpec tSpec = new PropertySpec
					{
						pathSet = new[] {"info.state", "info.error", "info.progress", "info.result", "info.cancelled"},
						type = _TaskMor.Type
					};

				// skip = false keeps the task object itself in the results, and with selectSet
				// null no traversal to other objects is requested; skipSpecified is set so the
				// false value is actually sent.
				ObjectSpec oSpec = new ObjectSpec
					{
						selectSet = null,
						skip = false,
						skipSpecified = true,
						obj = _TaskMor.ToVim20()
					};

				PropertyFilterSpec pSpec = new PropertyFilterSpec
					{objectSet = new[] {oSpec}, propSet = new[] {tSpec}};

				// The connector is disposed on leaving this block, including when WaitForUpdates
				// throws, but in that case DestroyPropertyFilter below is not reached.
				using (VimConnector connector = new VimConnector(_ConnectionInfo))
				{
					Zalvitec.Vmware.Vim20.ManagedObjectReference filterMor =
						VimServiceFacade.CreateFilter(connector, pSpec, true);

					// An empty version asks for the full current values first; each later call
					// passes the version returned by the previous one, so only changes made since
					// then come back.
					String version = String.Empty;
					// Starting as queued keeps the loop running until a terminal state is actually
					// reported.
					TaskInfoState state = TaskInfoState.queued;
					int progress = 0;

					Logger.Get().WriteDebug("Task {0} is calling the API WaitForUpdates method", _TaskName);
					do
					{
						// Blocks until the property collector has changes for a filter on this
						// connection.
						UpdateSet updateSet = connector.Service.WaitForUpdates(connector.Content.propertyCollector, version);
						version = updateSet.version;

						// An update set without filterSet changes nothing and raises no event; the
						// loop simply waits again with the new version.
						if (updateSet.filterSet != null)
						{
							foreach (PropertyFilterUpdate tUpdSet in updateSet.filterSet)
							{
								foreach (ObjectUpdate oUpdSet in tUpdSet.objectSet)
								{
									// The three kinds are handled alike: each one's changeSet is
									// scanned for the five watched properties.
									if ((oUpdSet.kind == ObjectUpdateKind.enter) || (oUpdSet.kind == ObjectUpdateKind.leave) || (oUpdSet.kind == ObjectUpdateKind.modify))
									{
										foreach (PropertyChange pc in oUpdSet.changeSet)
										{
											switch (pc.name)
											{
												case "info.state":
													// Cast straight from the reported value; if one
													// update set holds several state changes, the last
													// one wins.
													state = (TaskInfoState)pc.val;
													break;
												case "info.progress":
													// A null or non-integer value gives 0. For example,
													// a reported 45 gives 45, and a cleared progress
													// gives 0.
													progress = pc.val as int? ?? 0;

													break;
												case "info.result":
													// Written through the Result property so the store
													// happens under the lock; a value that is not an R,
													// including null, leaves the previous result in
													// place.
													if (pc.val is R)
													{
														this.Result = (R)pc.val;
													}
													break;
												case "info.error":
													LocalizedMethodFault fault = pc.val as LocalizedMethodFault;

													// Inside this switch, continue moves on to the next
													// property change, which has the same effect as
													// break; a null or non-fault value leaves Error
													// unchanged.
													if (fault == null) continue;
													// The Error setter raises OnError only when this
													// message differs from the one already stored.
													this.Error = fault.localizedMessage;
													break;
												case "info.cancelled":
													// The cancel flag is recorded but does not end the
													// loop; only success or error does.
													Canceled = (Boolean)pc.val;
													break;
											}
										}
									}
								}
							}

							// State and progress are written together in one lock after the whole
							// update set is processed; a state outside the four listed values
							// leaves _State as it was.
							lock (_SyncRoot)
							{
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

							// Raised after every update set that has filter changes, even when
							// progress did not move; handlers get the local progress value rather
							// than a re-read of the field.
							if (this.OnProgressChanged != null)
							{
								foreach (EventHandler<ProgressEventArgs> handler in OnProgressChanged.GetInvocationList())
									handler.BeginInvoke(this, new ProgressEventArgs(this._TaskName, progress), null, null);
							}
						}
					} while ((state != TaskInfoState.success) && (state != TaskInfoState.error));

					Logger.Get().WriteDebug("Task {0} has completed with a state of {1}", this._TaskName, state);

					// Removes the filter created above from the property collector before the
					// connector is disposed.
					connector.Service.DestroyPropertyFilter(filterMor);
				}
			}
			finally
			{
				Logger.Get().LeaveMethod("TaskProgressMonitor::WaitForTaskCompletion");
			}
		}

        /// <summary>
        /// Same flow as WaitForTaskCompletion20, built from the Vim40 types, with the connector
        /// opened explicitly for Vim40 so that Service40 and Content40 are the objects in use.
        /// </summary>
        private void WaitForTaskCompletion40()
		{
			Logger.Get().EnterMethod("TaskProgressMonitor::WaitForTaskCompletion");

			try
			{
				Zalvitec.Vmware.Vim40.PropertySpec tSpec = new Zalvitec.Vmware.Vim40.PropertySpec
                {
                    pathSet = new string[] { "info.state", "info.error", "info.progress", "info.result", "info.cancelled" },
                    type = _TaskMor.Type
                };

                Zalvitec.Vmware.Vim40.ObjectSpec oSpec = new Zalvitec.Vmware.Vim40.ObjectSpec
                {
                    selectSet = null,
                    skip = false,
                    skipSpecified = true,
                    obj = _TaskMor.ToVim40()
                };

                Zalvitec.Vmware.Vim40.PropertyFilterSpec pSpec = new Zalvitec.Vmware.Vim40.PropertyFilterSpec
                { objectSet = new[] { oSpec }, propSet = new[] { tSpec } };

                using (VimConnector connector = new VimConnector(_ConnectionInfo, VimVersion.Vim40))
                {
                    Zalvitec.Vmware.Vim40.ManagedObjectReference filterMor =
                        VimServiceFacade.CreateFilter(connector, pSpec, true);

                    String version = String.Empty;
                    Zalvitec.Vmware.Vim40.TaskInfoState state = Zalvitec.Vmware.Vim40.TaskInfoState.queued;
                    int progress = 0;

                    Logger.Get().WriteDebug("Task {0} is calling the API WaitForUpdates method", _TaskName);
                    do
                    {
                        // Uses the Vim40 service and content that match the version the connector
                        // was opened with; the version token is threaded through the loop as in
                        // the Vim20 variant.
                        Zalvitec.Vmware.Vim40.UpdateSet updateSet = connector.Service40.WaitForUpdates(connector.Content40.propertyCollector, version);
                        version = updateSet.version;

                        if (updateSet.filterSet != null)
                        {
                            foreach (Zalvitec.Vmware.Vim40.PropertyFilterUpdate tUpdSet in updateSet.filterSet)
                            {
                                foreach (Zalvitec.Vmware.Vim40.ObjectUpdate oUpdSet in tUpdSet.objectSet)
                                {
                                    if ((oUpdSet.kind == Zalvitec.Vmware.Vim40.ObjectUpdateKind.enter) || (oUpdSet.kind == Zalvitec.Vmware.Vim40.ObjectUpdateKind.leave) || (oUpdSet.kind == Zalvitec.Vmware.Vim40.ObjectUpdateKind.modify))
                                    {
                                        foreach (Zalvitec.Vmware.Vim40.PropertyChange pc in oUpdSet.changeSet)
                                        {
                                            switch (pc.name)
                                            {
                                                case "info.state":
                                                    state = (Zalvitec.Vmware.Vim40.TaskInfoState)pc.val;
                                                    break;
                                                case "info.progress":
                                                    // A null or non-integer progress becomes 0, as in
                                                    // the Vim20 loop.
                                                    progress = pc.val as int? ?? 0;
                                                    break;
                                                case "info.result":
                                                    if (pc.val is R)
                                                    {
                                                        this.Result = (R)pc.val;
                                                    }
                                                    break;
                                                case "info.error":
                                                    Zalvitec.Vmware.Vim40.LocalizedMethodFault fault = pc.val as Zalvitec.Vmware.Vim40.LocalizedMethodFault;
                                                    // continue skips to the next change in changeSet,
                                                    // leaving Error untouched when no fault is present.
                                                    if (fault == null) continue;
                                                    this.Error = fault.localizedMessage;
                                                    break;
                                                case "info.cancelled":
                                                    Canceled = (Boolean)pc.val;
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }

                            lock (_SyncRoot)
                            {
                                switch (state)
                                {
                                    case Zalvitec.Vmware.Vim40.TaskInfoState.error:
                                        _State = "error";
                                        break;
                                    case Zalvitec.Vmware.Vim40.TaskInfoState.queued:
                                        _State = "queued";
                                        break;
                                    case Zalvitec.Vmware.Vim40.TaskInfoState.running:
                                        _State = "running";
                                        break;
                                    case Zalvitec.Vmware.Vim40.TaskInfoState.success:
                                        _State = "success";
                                        break;
                                }
                                _Progress = progress;
                            }

                            if (this.OnProgressChanged != null)
                            {
                                foreach (EventHandler<ProgressEventArgs> handler in OnProgressChanged.GetInvocationList())
                                    handler.BeginInvoke(this, new ProgressEventArgs(this._TaskName, progress), null, null);
                            }
                        }
                    } while ((state != Zalvitec.Vmware.Vim40.TaskInfoState.success) && (state != Zalvitec.Vmware.Vim40.TaskInfoState.error));

                    Logger.Get().WriteDebug("Task {0} has completed with a state of {1}", this._TaskName, state);

                    //cleanup the filter created by ixleVan
                    connector.Service40.DestroyPropertyFilter(filterMor);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("TaskProgressMonitor::WaitForTaskCompletion");
            }
		}

        /// <summary>
        /// Same flow again for the Vim50 types; the filter spec, the update handling and the exit
        /// condition all match the other two variants.
        /// </summary>
        private void WaitForTaskCompletion50()
        {
            Logger.Get().EnterMethod("TaskProgressMonitor::WaitForTaskCompletion");

            try
            {
                Zalvitec.Vmware.Vim50.PropertySpec tSpec = new Zalvitec.Vmware.Vim50.PropertySpec
                {
                    pathSet = new string[] { "info.state", "info.error", "info.progress", "info.result", "info.cancelled" },
                    type = _TaskMor.Type
                };

                Zalvitec.Vmware.Vim50.ObjectSpec oSpec = new Zalvitec.Vmware.Vim50.ObjectSpec
                {
                    selectSet = null,
                    skip = false,
                    skipSpecified = true,
                    obj = _TaskMor.ToVim50()
                };

                Zalvitec.Vmware.Vim50.PropertyFilterSpec pSpec = new Zalvitec.Vmware.Vim50.PropertyFilterSpec
                { objectSet = new[] { oSpec }, propSet = new[] { tSpec } };

                using (VimConnector connector = new VimConnector(_ConnectionInfo, VimVersion.Vim50))
                {
                    Zalvitec.Vmware.Vim50.ManagedObjectReference filterMor =
                        VimServiceFacade.CreateFilter(connector, pSpec, true);

                    String version = String.Empty;
                    var state = Zalvitec.Vmware.Vim50.TaskInfoState.queued;
                    int progress = 0;

                    Logger.Get().WriteDebug("Task {0} is calling the API WaitForUpdates method", _TaskName);
                    do
                    {
                        // Service50 and Content50 match the Vim50 connector opened above; each
                        // call passes the last returned version.
                        Zalvitec.Vmware.Vim50.UpdateSet updateSet = connector.Service50.WaitForUpdates(connector.Content50.propertyCollector, version);
                        version = updateSet.version;

                        if (updateSet.filterSet != null)
                        {
                            foreach (Zalvitec.Vmware.Vim50.PropertyFilterUpdate tUpdSet in updateSet.filterSet)
                            {
                                foreach (Zalvitec.Vmware.Vim50.ObjectUpdate oUpdSet in tUpdSet.objectSet)
                                {
                                   if ((oUpdSet.kind == Zalvitec.Vmware.Vim50.ObjectUpdateKind.enter) || (oUpdSet.kind == Zalvitec.Vmware.Vim50.ObjectUpdateKind.leave) || (oUpdSet.kind == Zalvitec.Vmware.Vim50.ObjectUpdateKind.modify))
                                   {
                                        foreach (Zalvitec.Vmware.Vim50.PropertyChange pc in oUpdSet.changeSet)
                                        {
                                            switch (pc.name)
                                            {
                                                case "info.state":
                                                    state = (Zalvitec.Vmware.Vim50.TaskInfoState)pc.val;
                                                    break;
                                                case "info.progress":
                                                    progress = pc.val as int? ?? 0;
                                                    break;
                                                case "info.result":
                                                    if (pc.val is R)
                                                    {
                                                        this.Result = (R)pc.val;
                                                    }
                                                    break;
                                                case "info.error":
                                                    Zalvitec.Vmware.Vim50.LocalizedMethodFault fault = pc.val as Zalvitec.Vmware.Vim50.LocalizedMethodFault;
                                                    if (fault == null) continue;
                                                    this.Error = fault.localizedMessage;
                                                    break;
                                                case "info.cancelled":
                                                    Canceled = (Boolean)pc.val;
                                                    break;
                                            }
                                        }
                                    }
                                }
                            }

                            lock (_SyncRoot)
                            {
                                switch (state)
                                {
                                    case Zalvitec.Vmware.Vim50.TaskInfoState.error:
                                        _State = "error";
                                        break;
                                    case Zalvitec.Vmware.Vim50.TaskInfoState.queued:
                                        _State = "queued";
                                        break;
                                    case Zalvitec.Vmware.Vim50.TaskInfoState.running:
                                        _State = "running";
                                        break;
                                    case Zalvitec.Vmware.Vim50.TaskInfoState.success:
                                        _State = "success";
                                        break;
                                }
                                _Progress = progress;
                            }

                            if (this.OnProgressChanged != null)
                            {
                                foreach (EventHandler<ProgressEventArgs> handler in OnProgressChanged.GetInvocationList())
                                    handler.BeginInvoke(this, new ProgressEventArgs(this._TaskName, progress), null, null);
                            }
                        }
                    } while ((state != Zalvitec.Vmware.Vim50.TaskInfoState.success) && (state != Zalvitec.Vmware.Vim50.TaskInfoState.error));

                    Logger.Get().WriteDebug("Task {0} has completed with a state of {1}", this._TaskName, state);

                    //cleanup the filter created by ixleVan
                    connector.Service50.DestroyPropertyFilter(filterMor);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("TaskProgressMonitor::WaitForTaskCompletion");
            }
        }
		#endregion

		/// <summary>
		/// Blocks the calling thread until the task finishes, so a caller wanting asynchronous
		/// monitoring runs this on another thread and waits on WaitHandle or OnCompleted. The
		/// finally block runs even when polling throws, so waiters are released; the exception
		/// still propagates afterwards.
		/// </summary>
		public void Start()
		{
			Logger.Get().EnterMethod("TaskProgressMonitor::Start");
			try
			{
				Logger.Get().WriteDebug("Starting task progress monitor for the task: {0}", _TaskName);
				WaitForTaskCompletion();
			}
			finally
			{
				// Signalled before OnCompleted is raised, so a handler that waits on WaitHandle on
				// this same thread does not block.
				_Completed.Set();
				if (OnCompleted != null)
				{
					// Progress is reported as 100 here whatever the final state, so callers check
					// State or Error to tell success from failure.
					OnCompleted(this, new ProgressEventArgs(_TaskName, 100));
				}
				Logger.Get().LeaveMethod("TaskProgressMonitor::Start");
			}

		}

		#region Properties

		public string TaskName
		{
			get { lock (_SyncRoot) return _TaskName; }
			protected set { lock (_SyncRoot) _TaskName = value; }
		}

		/// <summary>
		/// Typed as object for the interface; the setter casts back to R, so assigning a value of
		/// another type throws InvalidCastException.
		/// </summary>
		public Object Result
		{
			get { lock (_SyncRoot) return _Result; }
			protected set { lock (_SyncRoot) _Result = (R)value; }
		}

		/// <summary>
		/// Holds "queued", "running", "success" or "error", or the empty string before the first
		/// update set.
		/// </summary>
		public String State
		{
			get { lock (_SyncRoot) return _State; }
			protected set { lock (_SyncRoot) _State = value; }
		}

		/// <summary>
		/// Holds the value from the last update set that had filter changes; a cleared or
		/// non-integer progress shows as 0.
		/// </summary>
		public int Progress
		{
			get { lock (_SyncRoot) return _Progress; }
			protected set { lock (_SyncRoot) _Progress = value; }
		}

		/// <summary>
		/// Read without the lock: returns the event, or null once Dispose has run.
		/// </summary>
		public WaitHandle WaitHandle
		{
			get { return this._Completed; }
		}

		public string Error
		{
			get { lock (_SyncRoot) return this._Error; }
			protected set
			{
				lock (_SyncRoot)
				{
					// Assigning the stored message again returns early without raising OnError.
					if (value == this._Error)
						return;

					// null is stored as an empty string, so Error itself never returns null.
					this._Error = value ?? String.Empty;
					if (OnError != null)
					{
						// Handlers are started asynchronously while the lock is still held; each
						// receives the message as stored.
						foreach (EventHandler<TaskErrorEventArgs> handler in OnError.GetInvocationList())
							handler.BeginInvoke(this, new TaskErrorEventArgs(this._TaskName, this._Error), null, null);
					}
				}
			}
		}

		/// <summary>
		/// Reads Result under the lock for each check and tests the Vim50, Vim40 and Vim20
		/// reference types in that order. It returns the matching reference's Value, or null when
		/// there is no result or the result is of any other type.
		/// </summary>
		public string ResultMoRefId
		{
			get
			{
				if (Result == null)
					return null;

				if (Result is Zalvitec.Vmware.Vim50.ManagedObjectReference)
					return ((Zalvitec.Vmware.Vim50.ManagedObjectReference)Result).Value;
				if (Result is Zalvitec.Vmware.Vim40.ManagedObjectReference)
					return ((Zalvitec.Vmware.Vim40.ManagedObjectReference)Result).Value;
				if (Result is Zalvitec.Vmware.Vim20.ManagedObjectReference)
					return ((Zalvitec.Vmware.Vim20.ManagedObjectReference)Result).Value;
				
				return null;
			}
		}

		public bool Canceled
		{
			get { lock (_SyncRoot) return _Canceled; }
			protected set
			{
				lock (_SyncRoot)
				{
					// Only a real change of value raises OnCancel, so repeated updates reporting
					// the same flag raise it once.
					if (value == _Canceled)
						return;

					_Canceled = value;
					if (OnCancel != null)
					{
						// Handlers are started asynchronously under the lock and receive only the
						// task name; they read Canceled for the new value.
						foreach (EventHandler<TaskCancelEventArgs> handler in OnCancel.GetInvocationList())
							handler.BeginInvoke(this, new TaskCancelEventArgs(this._TaskName), null, null);
					}
				}
			}
		}

		/// <summary>
		/// The Task, not the task's result
		/// </summary>
		public ManagedObjectReference TaskMor
		{
			get { return _TaskMor; }
		}
		#endregion
	}
}
