/*
 * Holds one process-wide setting, the task timeout in hours, which is read and written under one
 * lock. It is 8 until SetTaskLimits supplies a value.
 */
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Domain.ResourceManager
{
    /// <summary>
    /// SERVICE ONLY NAMESPACE
    /// Limits on ixleVan task and vSphere resource utilization.
    /// </summary>
    public static class TaskLimits
    {
        // Task Limit
        private static readonly object _taskLimitLock = new object();
        private static int _taskTimeoutInHours = 8;

        public static int ixleVanTaskTimeoutInHours
        {
            get
            {
                int returnValue;
                lock (_taskLimitLock)
                {
                    returnValue = _taskTimeoutInHours;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Stores dto.TaskTimeout as given, with no range check. A null DTO leaves the timeout
        /// unchanged and only writes a debug message.
        /// </summary>
        public static void SetTaskLimits(ConfigOptionsTimeoutDTO dto)
        {
            if (dto != null)
            {
                lock (_taskLimitLock)
                {
                    Logger.Get().WriteDebug("ResourceManager - SetTaskLimits called with timeout: {0}", dto.TaskTimeout);
                    _taskTimeoutInHours = dto.TaskTimeout;
                }
            }
            else
            {
                Logger.Get().WriteDebug("ResourceManager - SetTaskLimits called with null DTO.");
            }
        }
    }
}
