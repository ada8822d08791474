/*
 * Exposes datastore search, file read and file write as static calls, each fetching a datastore
 * manager for the given connection and passing arguments and results straight through. Instances
 * also act as an IProgressable, attaching or detaching five task events to another progressable
 * through the Progressable helpers.
 */
using System;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService;

namespace Zalvitec.ixleVan.Domain.Inventory
{
    public class DatastoreBE : IProgressable
    {

        #region Public Functions

        /// <summary>
        /// The caller gets the manager's progress monitor, through which the search is followed,
        /// instead of a list of results.
        /// </summary>
        public static IProgressMonitor SearchDatastore(Zalvitec.Common.DTO.Authorization.ConnectionDTO connectionDTO, string hostDatastoreBrowserRefId, string datastorePath, Vmware.Vim20.HostDatastoreBrowserSearchSpec searchSpec)
        {
            return VirtualizationAccess.DatastoreManager(connectionDTO).SearchDatastore(hostDatastoreBrowserRefId, datastorePath, searchSpec);
        }

        /// <summary>
        /// Each call fetches a new manager for the connection, and the whole file is returned as a
        /// single array.
        /// </summary>
        public static byte[] GetFile(Zalvitec.Common.DTO.Authorization.ConnectionDTO connectionDTO, string dataCenter, string dataStore, string path)
        {
            byte[] fileBytes = VirtualizationAccess.DatastoreManager(connectionDTO).GetFile(dataCenter, dataStore, path);
            return fileBytes;
        }

        /// <summary>
        /// The complete contents go to the manager in one call, and nothing is returned.
        /// </summary>
        public static void WriteFile(Zalvitec.Common.DTO.Authorization.ConnectionDTO connectionDTO, string dataCenter, string dataStore, string path, byte[] contents)
        {
            VirtualizationAccess.DatastoreManager(connectionDTO).WriteFile(dataCenter, dataStore, path, contents);
        }
        #endregion

        #region Events

        public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;
        public event EventHandler<TaskEventArgs> TaskCompleted;
        public event EventHandler<TaskEventArgs> TaskAborted;
        public event EventHandler<TaskFailedEventArgs> TaskFailed;
        public event EventHandler<TaskExecutingEventArgs> TaskExecuting;

        #endregion

        #region IProgressable Interface

        private bool _isAsynchronous;

        /// <summary>
        /// Each event is handed to its matching helper together with the target, so any new event
        /// needs a line here and in DetachHandlers.
        /// </summary>
        void IProgressable.AttachHandlers(IProgressable target)
        {
            Progressable.AttachTaskAborted(TaskAborted, target);
            Progressable.AttachTaskCompleted(TaskCompleted, target);
            Progressable.AttachTaskExecuting(TaskExecuting, target);
            Progressable.AttachTaskFailed(TaskFailed, target);
            Progressable.AttachTaskProgressChanged(TaskProgressChanged, target);
        }

        /// <summary>
        /// This mirrors AttachHandlers event by event, so a detach undoes an attach only while both
        /// lists stay in step.
        /// </summary>
        void IProgressable.DetachHandlers(IProgressable target)
        {
            Progressable.DetachTaskAborted(TaskAborted, target);
            Progressable.DetachTaskCompleted(TaskCompleted, target);
            Progressable.DetachTaskExecuting(TaskExecuting, target);
            Progressable.DetachTaskFailed(TaskFailed, target);
            Progressable.DetachTaskProgressChanged(TaskProgressChanged, target);
        }

        bool IProgressable.Asynchronous
        {
            get
            {
                return _isAsynchronous;
            }
            set
            {
                _isAsynchronous = value;
            }
        }

        #endregion

    }
}
