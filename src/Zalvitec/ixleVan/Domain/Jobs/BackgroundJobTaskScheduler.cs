/*
 * Runs a background scheduler over a JobTaskQueue for exactly this object's lifetime: the
 * scheduler starts in the constructor and stops on Dispose.
 */
using System;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    public class BackgroundJobTaskScheduler : BackgroundScheduler<JobTaskQueue>, IDisposable
    {

        public BackgroundJobTaskScheduler()
        {
            Start();
        }


        #region Disposable Pattern Methods

        public void Dispose()
        {
            Stop();
        }

        #endregion
    }
}
