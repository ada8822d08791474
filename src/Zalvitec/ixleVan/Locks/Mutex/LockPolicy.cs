/*
 * Declares ILockPolicy, which holds a busy flag, an ID, the application, host, process id and
 * timestamp, along with a refresh rate and a Refresh method.
 */
using System;

namespace Zalvitec.ixleVan.Locks.Mutex
{
    public interface ILockPolicy
    {
        bool IsBusy { get; set; }
        Guid ID { get; set; }
        string Application { get; set; }
        string Host { get; set; }
        int ProcessID { get; set; }
        DateTime TimeStamp { get; set; }
        TimeSpan RefreshRate { get; set; }

        void Refresh();
    }

}
