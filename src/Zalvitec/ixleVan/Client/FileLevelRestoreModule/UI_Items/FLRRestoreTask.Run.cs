using Zalvitec.ixleVan.FileLevelRestore;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items
{
    /// <summary>
    /// The rest of FLRRestoreTask: runs the restore of its file or folder (the restore task queue runs the tasks one
    /// by one).
    /// </summary>
    public partial class FLRRestoreTask
    {
        /// <summary>
        /// The restorer that copies the source (a file or folder of a mounted disk) to the destination folder.
        /// </summary>
        protected virtual IFileLevelRestorer CreateRestorer()
        {
            return new FileLevelRestorerThreaded(Source, Destination, NewFileName, false);
        }

        /// <summary>
        /// Starts the restore; the restorer's events report its progress and end.
        /// </summary>
        public void Run()
        {
            Logger.Get().EnterMethod(Source);
            _stopRequested = false;
            MyRestorer = CreateRestorer();
            SetupFLRRun(MyRestorer);
            MyRestorer.Start();
            Logger.Get().LeaveMethod(Source);
        }
    }

    public partial class FLRRestoreTaskNvsd
    {
        protected override IFileLevelRestorer CreateRestorer()
        {
            return new FileLevelRestorerNvsd(_nvsdNode, Destination, NewFileName);
        }
    }
}
