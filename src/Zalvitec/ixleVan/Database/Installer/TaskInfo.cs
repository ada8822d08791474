using System.Threading;

namespace Zalvitec.ixleVan.Database.Installer
{
    /// <summary>The state of a wait registered on the thread pool (the SQL server list refresh) and its handle.</summary>
    public class TaskInfo
    {
        public RegisteredWaitHandle Handle;
        public string OtherInfo = "default";
    }
}
