/*
 * Holds process-wide task limits behind static getters. The per-virtual-machine and
 * per-physical-machine limits are constants fixed at 1. The other six start at defaults and are
 * replaced together by SetMaxLimits. Every getter and SetMaxLimits use the same lock, so a getter
 * waits while an update is in progress.
 */
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Domain.ResourceManager
{
    /// <summary>
    /// SERVICE ONLY NAMESPACE
    /// Limits on ixleVan task and vSphere resource utilization.
    /// </summary>
    public static class ResourceLimits
    {
        // Task Resource Limits
        private const int _maxNumberOfTasksPerVirtualMachine = 1; // DO NOT MODIFY THIS. It is vital that ixleVan only back up one VM at a time.
        /// <summary>
        /// Because this is a constant, SetMaxLimits cannot change it;
        /// PhysicalMachineTaskMaximumLimit returns it.
        /// </summary>
        private const int _maxNumberOfTasksPerPhysicalMachine = 1; // Same as above but with PMs

        /// <summary>
        /// One lock shared by all getters and by SetMaxLimits.
        /// </summary>
        private static readonly object _limitCountLock = new object();
        /// <summary>
        /// These six fields keep their default values until SetMaxLimits is called with a non-null
        /// DTO.
        /// </summary>
        private static int _maxNumberOfixleVanTasks = 100;
        private static int _maxNumberOfTasksPerLun = 5;
        private static int _maxNumberOfTasksPerHost = 2; // default is 2 as per rangercore #19550
        private static int _maxNumberOfTasksPerRepository = 10;
        private static int _maxNumberOfTasksLocal = 3;
        private static int _maxNumberOfTasksVA = 2;

        /// <summary>
        /// Copies the field inside the lock and returns the copy after releasing it; the other
        /// getters follow the same pattern.
        /// </summary>
        public static int ixleVanTaskMaximumLimit
        {
            get
            {
                int returnValue;
                lock (_limitCountLock)
                {
                    returnValue = _maxNumberOfixleVanTasks;
                }

                return returnValue;
            }
        }

        public static int LunTaskMaximumLimit
        {
            get
            {
                int returnValue;
                lock (_limitCountLock)
                {
                    returnValue = _maxNumberOfTasksPerLun;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Always returns 1, because it reads a constant.
        /// </summary>
        public static int VirtualMachineTaskMaximumLimit
        {
            get
            {
                int returnValue;
                lock (_limitCountLock)
                {
                    returnValue = _maxNumberOfTasksPerVirtualMachine;
                }

                return returnValue;
            }
        }

        public static int PhysicalMachineTaskMaximumLimit
        {
            get
            {
                int returnValue;
                lock (_limitCountLock)
                {
                    returnValue = _maxNumberOfTasksPerPhysicalMachine;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Returns 2 unless SetMaxLimits has supplied another value.
        /// </summary>
        public static int HostTaskMaximumLimit
        {
            get
            {
                int returnValue;
                lock (_limitCountLock)
                {
                    returnValue = _maxNumberOfTasksPerHost;
                }

                return returnValue;
            }
        }

        public static int RepositoryTaskMaximumLimit
        {
            get
            {
                int returnValue;
                lock (_limitCountLock)
                {
                    returnValue = _maxNumberOfTasksPerRepository;
                }

                return returnValue;
            }
        }

        public static int LocalTaskMaximumLimit
        {
            get
            {
                int returnValue;
                lock(_limitCountLock)
                {
                    returnValue = _maxNumberOfTasksLocal;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Returns the value last copied from NumberTasksVA, or 2 before any update.
        /// </summary>
        public static int VAMaximumLimit
        {
            get
            {
                int returnValue;
                lock(_limitCountLock)
                {
                    returnValue = _maxNumberOfTasksVA;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Copies all six configurable limits from the DTO inside one lock, so once any getter sees
        /// a new value, all six are in place. Values are stored as given with no range check, so a
        /// zero or negative value in the DTO becomes the limit.
        /// </summary>
        public static void SetMaxLimits(ConfigOptionsResourcesDTO dto)
        {
            if (dto != null)
            {
                lock (_limitCountLock)
                {
                    _maxNumberOfTasksPerHost        = dto.NumberTasksHost;
                    _maxNumberOfTasksPerLun         = dto.NumberTasksLUN;
                    _maxNumberOfixleVanTasks        = dto.NumberTasksIxleVan;
                    _maxNumberOfTasksPerRepository  = dto.NumberTasksRepository;
                    _maxNumberOfTasksLocal          = dto.NumberTasksLocal;
                    _maxNumberOfTasksVA             = dto.NumberTasksVA;
                }
            }
            else
            {
                // A null DTO changes nothing; the limits keep their current values and only a
                // debug message is written.
                using (new Tracer())
                    Logger.Get().WriteDebug("ResourceManager - SetMaxLimits called with null DTO.");
            }
        }
    }
}
