/*
 * Wraps one file-level restore run for display in a bound list. It subscribes to an
 * IFileLevelRestorer's task events and turns them into a TaskStatus, a progress percentage and
 * error and warning counts, raising PropertyChanged and its own start, finish and stop events as
 * these change. SetupFLRRun hooks the restorer and creates a user logger for the run. The
 * restorer's executing, progress, copy-complete, completed, failed and aborted events then drive
 * the state, and each terminal handler calls CleanUpFLRRun to unhook, write a closing log line and
 * dispose that logger. Stop cancels from the user side, and FLRRestoreTaskNvsd supplies an NVSD
 * node's path as the source.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Zalvitec;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Common;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.FileLevelRestore;
using Logger=Zalvitec.Logging.Logger;
using Zalvitec.Windows.Forms.Interfaces;
using System.ComponentModel;
using Zalvitec.Resources;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items
{
    public partial class FLRRestoreTask : INotifyPropertyChanged
    {
        #region events/delegates

        /// <summary>
        /// Raised from the executing handler once the status has become Running.
        /// </summary>
        public event EventHandler FLRTaskStart;
        /// <summary>
        /// Raised after a completed or failed run has been cleaned up; RestoreTaskQueue uses it,
        /// along with FLRTaskStopped, to start the next queued task.
        /// </summary>
        public event EventHandler FLRTaskFinished;
        /// <summary>
        /// Raised by Stop and by the aborted handler.
        /// </summary>
        public event EventHandler FLRTaskStopped;
        public event EventHandler FLRTaskUpdate;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each Trigger method raises its event only when at least one handler is subscribed,
        /// passing this task as sender.
        /// </summary>
        protected void TriggerFLRTaskStart()
        {
            if (FLRTaskStart != null)
                FLRTaskStart(this, new EventArgs());
        }

        protected void TriggerFLRTaskFinished()
        {
            if (FLRTaskFinished != null)
                FLRTaskFinished(this, new EventArgs());
        }

        protected void TriggerFLRTaskStopped()
        {
            if (FLRTaskStopped != null)
                FLRTaskStopped(this, new EventArgs());
        }

        protected void TriggerFLRTaskUpdate()
        {
            if (FLRTaskUpdate != null)
                FLRTaskUpdate(this, new EventArgs());
        }
        
        /// <summary>
        /// Used by InnerStatus; PercentFinished raises the same event directly.
        /// </summary>
        protected void TriggerPropertyChanged(PropertyChangedEventArgs e)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        #endregion events/delegates

        #region FLR Status Private Class
        /// <summary>
        /// Chooses which closing message CleanUpFLRRun writes to the user log.
        /// </summary>
        private enum FLRStatus
        {
            Finished,
            Cancelled,
            Fail,
        }
        #endregion

        #region status

        /// <summary>
        /// Internal run state; Status maps each value to a localized string, and Action derives the
        /// offered action from it.
        /// </summary>
        private enum TaskStatus
        {
            NotStarted,
            Running,
            Stopped,
            Finished,
            Failed,
            Queued,
        }
        
        /// <summary>
        /// Set only by Stop; IsStopped reads this flag instead of the status, so an abort reported
        /// by the restorer alone does not make IsStopped true.
        /// </summary>
        private bool _stopRequested;
        #endregion

        #region private class members
        protected readonly string Source;
        protected readonly string Destination;
        /// <summary>
        /// Name of the restored file inside Destination; the aborted handler deletes Destination
        /// combined with this name.
        /// </summary>
        private readonly string _fileName;
        protected readonly string DisplaySource;
        private readonly FlrType _flrType;

        private double _progress;
        protected IFileLevelRestorer MyRestorer;

        private TaskStatus _status = TaskStatus.NotStarted;
        /// <summary>
        /// Counts of Warning and Fail copy results from the copy-complete handler, appended to the
        /// Finished status text.
        /// </summary>
        private int _warnings;
        private int _errors;


        /// <summary>
        /// Created in SetupFLRRun and disposed and nulled in CleanUpFLRRun; while it is null, copy
        /// results are neither logged nor counted.
        /// </summary>
        private FileLevelRestoreUserLogger _userLogger;
        #endregion
        /// <summary>
        /// newFileName must not be null, since Equals is called on it; an empty value derives the
        /// name from the last segment of the source path. NVSD sources split on '/', others on
        /// Path.DirectorySeparatorChar; for example an NVSD path "vol/docs/a.txt" yields "a.txt",
        /// and a path with no separator gives LastIndexOf -1, so the whole path is kept.
        /// </summary>
        public FLRRestoreTask(string sourceFile, string destinationFolder, string displaySourceFile, string newFileName, FlrType flrType)
        {
            Source = sourceFile;
            Destination = destinationFolder;

            if (!newFileName.Equals(string.Empty))
            {
                _fileName = newFileName;
            }
            else
            {
                _fileName = flrType.Equals(FlrType.Nvsd) ? 
                    _fileName = sourceFile.Substring(sourceFile.LastIndexOf("/", StringComparison.CurrentCulture) + 1) : 
                    _fileName = sourceFile.Substring(sourceFile.LastIndexOf(Path.DirectorySeparatorChar) + 1);
            }

            DisplaySource = displaySourceFile;
            _flrType = flrType;
        }
        
        /// <summary>
        /// Every set raises PropertyChanged for "Status", even when the value is unchanged, so
        /// bound views refresh the status text.
        /// </summary>
        private TaskStatus InnerStatus
        {
            get { return _status; }
            set
            {
                _status = value;
                TriggerPropertyChanged(new PropertyChangedEventArgs("Status"));
            }
        }

        #region accessors
        public string DestinationFolder
        {
            get { return Destination; }
        }

        public string DisplaySourceFile
        {
            get { return DisplaySource; }
        }

        /// <summary>
        /// Returns the sourceFile argument of the constructor as it stands.
        /// </summary>
        public string SourceFolder
        {
            get { return Source; }
        }

        public string NewFileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// The setter is internal and raises PropertyChanged for this property on every assignment.
        /// </summary>
        public double PercentFinished
        {
            get { return _progress;}
            internal set
            {
                _progress = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this,new PropertyChangedEventArgs("PercentFinished"));
                }
            }
        }

        /// <summary>
        /// Finished appends a colon and then the error and warning counts only when either is
        /// non-zero; for example 2 errors and 0 warnings give the Finished text, ':' and the
        /// error-count string formatted with 2. A value outside the listed cases yields an empty
        /// string.
        /// </summary>
        public string Status
        {
            get
            {
                String status;
                switch (_status)
                {
                    default:
                        status = string.Empty;
                        break;
                    case TaskStatus.Failed:
                        status = ixleVanCommonStrings.Failed;
                        break;                 
                    case TaskStatus.Finished:
                        status = ixleVanCommonStrings.Finished;
                        if (_errors > 0 || _warnings > 0)
                            status += ':';

                        if (_errors > 0)
                            status += string.Format(ixleVanCommonStrings.FlrErrorCount, _errors);
                        if (_warnings > 0)
                            status += string.Format(ixleVanCommonStrings.FlrWarningCount, _warnings);

                        break;
                    case TaskStatus.NotStarted:
                        status = ixleVanCommonStrings.NotStarted;
                        break;
                    case TaskStatus.Running:
                        status = ixleVanCommonStrings.Running;
                        break;
                    case TaskStatus.Stopped:
                        status = ixleVanCommonStrings.Stopped;
                        break;
                    case TaskStatus.Queued:
                        status = ixleVanCommonStrings.Queued;
                        break;
                }
                return status;
            }
        }

        /// <summary>
        /// Stop while running, ViewInExplorer once finished or after a user Stop, otherwise empty.
        /// </summary>
        public string Action
        {
            get
            {
                return IsRunning() ? ixleVanCommonStrings.Stop :
                    (IsFinished() || IsStopped()) ? ixleVanCommonStrings.ViewInExplorer : string.Empty;
            }
        }
        #endregion

        #region MVP
        /// <summary>
        /// Progress is pushed to PercentFinished only when it has risen by at least half a point or
        /// reached 100, which limits change notifications; for example from 10.0 a report of 10.3
        /// is dropped and 10.5 is applied. A lower value below 100 is dropped as well.
        /// </summary>
        private void MyRestorerTaskProgressChangedHandler(object sender, TaskProgressChangedEventArgs e)
        {
            double progress = (double)e.PercentCompleted;
            if (progress - PercentFinished >= 0.5 || progress >= 100)
                PercentFinished = progress;
        }

        /// <summary>
        /// Failure marks the task Failed, cleans up with the fail message and then raises
        /// FLRTaskFinished rather than FLRTaskStopped.
        /// </summary>
        private void MyRestorerTaskFailedHandler(object sender, TaskFailedEventArgs e)
        {
            InnerStatus = TaskStatus.Failed;
            CleanUpFLRRun(MyRestorer, FLRStatus.Fail);
            TriggerFLRTaskFinished();
        }

        private void MyRestorerTaskExecutingHandler(object sender, TaskExecutingEventArgs e)
        {
            InnerStatus = TaskStatus.Running;
            TriggerFLRTaskStart();
        }

        /// <summary>
        /// Progress is set to 100 before cleanup, so the bar ends full even if the last progress
        /// report was dropped by the half-point filter.
        /// </summary>
        private void MyRestorerTaskCompletedHandler(object sender, TaskEventArgs e)
        {
            InnerStatus = TaskStatus.Finished;
            PercentFinished = 100;
            CleanUpFLRRun(MyRestorer, FLRStatus.Finished);
            TriggerFLRTaskFinished();
        }

        /// <summary>
        /// An aborted run removes the partly written destination file. File.Delete does not throw
        /// when the file is absent, and any other exception is logged rather than rethrown, so
        /// FLRTaskStopped is still raised.
        /// </summary>
        private void MyRestorerTaskAbortedHandler(object sender, TaskEventArgs e)
        {
            InnerStatus = TaskStatus.Stopped;
            CleanUpFLRRun(MyRestorer, FLRStatus.Cancelled);

            try
            {
                File.Delete(Path.Combine(Destination, _fileName));
            }
            catch (Exception exc)
            {
                Logger.Get().WriteError("Caught exception during myRestorer_TaskAborted: " + exc.Message + ", trying to delete file: " + Path.Combine(Destination, _fileName));
                Logger.Get().WriteError(exc);
            }

            TriggerFLRTaskStopped();
        }
        #endregion MVP

        #region method overrides

        #region public

        
        public bool IsRunning()
        {
            return InnerStatus == TaskStatus.Running;
        }

        public bool IsFinished()
        {
            return InnerStatus == TaskStatus.Finished;
        }

        /// <summary>
        /// Based on progress, not status: a Running task that has reported no progress yet counts
        /// as not started.
        /// </summary>
        public bool IsStarted()
        {
            return PercentFinished > 0;
        }

        public bool IsStopped()
        {
            return !IsFinished() && _stopRequested;
        }

        /// <summary>
        /// Sets the stop flag before cancelling so that IsStopped and Action reflect it. It then
        /// sets Stopped and raises FLRTaskStopped without waiting for the restorer's aborted event,
        /// and it needs MyRestorer to be set.
        /// </summary>
        public void Stop()
        {
            Logger.Get().EnterMethod();
            _stopRequested = true;
            MyRestorer.RequestCancel();
            InnerStatus = TaskStatus.Stopped;
            TriggerFLRTaskStopped();
            Logger.Get().LeaveMethod();
        }

        #endregion public

        #region overrideable

        /// <summary>
        /// Must run before the restorer starts so that no event is missed; a new user logger is
        /// created for each run.
        /// </summary>
        protected virtual void SetupFLRRun(IFileLevelRestorer theRestorer)
        {
            //hook up events
            theRestorer.TaskAborted += MyRestorerTaskAbortedHandler;
            theRestorer.TaskCompleted += MyRestorerTaskCompletedHandler;
            theRestorer.TaskExecuting += MyRestorerTaskExecutingHandler;
            theRestorer.TaskFailed += MyRestorerTaskFailedHandler;
            theRestorer.TaskProgressChanged += MyRestorerTaskProgressChangedHandler;
            theRestorer.CopyComplete += TheRestorerCopyCompleteHandler;
            _userLogger = new FileLevelRestoreUserLogger();
        }

        /// <summary>
        /// The message is formatted before the logger check. Success is logged; Fail is logged with
        /// its exception and counted in _errors; Warning is logged as a warning and counted in
        /// _warnings; any other status is ignored.
        /// </summary>
        void TheRestorerCopyCompleteHandler(object sender, SourceDestinationEventArgs e)
        {
            string status = String.Format(CultureInfo.CurrentCulture, ixleVanCommonStrings.sourcedestinationstatus, e.SourceType, e.Source, e.Destination, e.Status, e.Message);

            if (_userLogger == null)
                return;

            switch (e.Status)
            {
                default:
                    return;

                case SourceDestinationEventArgs.FLRStatus.Success:
                    _userLogger.WriteMessage(status);
                    return;
                case SourceDestinationEventArgs.FLRStatus.Fail:
                    _userLogger.WriteMessage(status);
                    _userLogger.WriteError(e.ExceptionDuringCopy);
                    _errors++;
                    return;
                case SourceDestinationEventArgs.FLRStatus.Warning:
                    _userLogger.WriteWarning(status);
                    _warnings++;
                    return;

            }
        }

        /// <summary>
        /// Does nothing when theRestorer is null, and returns right after unhooking when there is
        /// no logger. The copy-complete handler is not removed here, but it returns early once
        /// _userLogger has been set to null.
        /// </summary>
        private void CleanUpFLRRun(IProgressable theRestorer, FLRStatus status)
        {
            if (theRestorer != null)
            {
                //un-hook the events thay way if we run again, everything is clean
                theRestorer.TaskAborted -= MyRestorerTaskAbortedHandler;
                theRestorer.TaskCompleted -= MyRestorerTaskCompletedHandler;
                theRestorer.TaskExecuting -= MyRestorerTaskExecutingHandler;
                theRestorer.TaskFailed -= MyRestorerTaskFailedHandler;
                theRestorer.TaskProgressChanged -= MyRestorerTaskProgressChangedHandler;
                if (_userLogger == null)
                    return;

                switch (status)
                {
                    case FLRStatus.Finished:
                        _userLogger.WriteMessage(ixleVanCommonStrings.Filelevelrestorecompleted);
                        break;
                    case FLRStatus.Cancelled:
                        _userLogger.WriteMessage(ixleVanCommonStrings.Filelevelrestorecancelled);
                        break;
                    case FLRStatus.Fail:
                        _userLogger.WriteMessage(ixleVanCommonStrings.Filelevelrestorefailed);
                        break;
                }

                if (_userLogger != null)
                    _userLogger.Dispose();
                _userLogger = null;
            }
        }
        #endregion overrideable

        /// <summary>
        /// Writes the field directly, so no Status change notification is raised; RestoreTaskQueue
        /// calls this before enqueueing.
        /// </summary>
        internal void SetAsQueued()
        {
            _status = TaskStatus.Queued;
        }
        #endregion method overrides
    }

    public partial class FLRRestoreTaskNvsd : FLRRestoreTask
    {
        /// <summary>
        /// Kept for the NVSD variant; its path is the source passed to the base constructor.
        /// </summary>
        private readonly Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD.NvsdNode _nvsdNode;
        
        /// <summary>
        /// Passes FlrType.Nvsd, so a file name derived from the path is split on '/'.
        /// </summary>
        public FLRRestoreTaskNvsd(Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD.NvsdNode nvsdNode,
            string destinationFolder, string displaySourceFile, string newFileName)
            : base(nvsdNode.Path, destinationFolder, displaySourceFile, newFileName, FlrType.Nvsd)
        {
            _nvsdNode = nvsdNode;
        }
    }
}
