/*
 * Supplies a non-generic task monitor by fixing the base class's type parameter to object, so
 * callers need not name a result type.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    class TaskProgressMonitor : TaskProgressMonitor<object>
    {
        /// <summary>
        /// Each constructor takes a task reference from the Vim20, Vim40 or Vim50 binding and
        /// passes it, the task name and the connection details unchanged to the base.
        /// </summary>
        public TaskProgressMonitor(Zalvitec.Vmware.Vim20.ManagedObjectReference taskMor, string taskName, Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO connectionInfo) : base(taskMor, taskName, connectionInfo) {}
        public TaskProgressMonitor(Zalvitec.Vmware.Vim40.ManagedObjectReference taskMor, string taskName, Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO connectionInfo) : base(taskMor, taskName, connectionInfo) { }
        public TaskProgressMonitor(Zalvitec.Vmware.Vim50.ManagedObjectReference taskMor, string taskName, Zalvitec.Common.DTO.Authorization.WebServiceConnectionDTO connectionInfo) : base(taskMor, taskName, connectionInfo) { }
    }
}
