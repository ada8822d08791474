/*
 * Wraps VMware VIM web-service calls that look up, change and create virtual machines, their
 * snapshots and OVF imports. Most methods open a VimConnector from a WebServiceConnectionDTO in a
 * using block and get a ManagedObjectReference, either built from a ref id or looked up by UUID.
 * They then call VimServiceFacade or the service and return a TaskProgressMonitor that is given
 * connection info rather than the connector. Reads go through a QueryBuilder that
 * QueryShop.Construct configures before ExecuteQuery is called. The API type family (Vim20, Vim25,
 * Vim40, Vim50) comes from a version string, from the server's reported version, or from the
 * overload chosen.
 */
#region Using Directives

using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using System;
using VDS = Zalvitec.Vmware.Vim50;
using ManagedObjectReference40 = Zalvitec.Vmware.Vim40.ManagedObjectReference;
using ManagedObjectReference50 = Zalvitec.Vmware.Vim50.ManagedObjectReference;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder;
using Zalvitec.ixleVan.Facade.Interfaces;
using Vim25API = Zalvitec.Vmware.Vim25;
using Zalvitec.ixleVan.Facade.Enumerations;
using System.IO;
using System.Text.RegularExpressions;
using Zalvitec.ixleVan.Localization.Properties;
using File = System.IO.File;

#endregion

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    /// <summary>
    /// Has only static members and no fields, so one call shares no state with another. Connection
    /// details come with each call as a WebServiceConnectionDTO.
    /// </summary>
    internal class VimVirtualMachineManager
    {
        #region Repository API

        /// <summary>
        /// Picks the reference type family from the parent host's version string and forwards to
        /// the matching FindByMO overload. Example: "5.1" compares at least 5.0 and goes to the
        /// Vim50 overload, and "4.1" goes to the Vim40 overload. Null or empty goes to the Vim20
        /// overload, which asks the server for its version itself. Version parsing needs at least
        /// major.minor, so a value such as "5" throws ArgumentException instead of reaching a
        /// branch.
        /// </summary>
        public static VirtualMachineNodeDTO FindByRefID(string virtualMachineObjectRefID, string parentHostVersion,
            WebServiceConnectionDTO info)
        {
            // Enter and leave logging are paired through the finally block, so the leave entry is
            // written even when a lookup or a version parse throws.
            Logger.Get().EnterMethod("VimVirtualMachineManager::FindByRefID");
            
            try
            {
                // Tested from newest to oldest because a 5.x string also passes the 4.0 test.
                // Reversing the order would send 5.x hosts to the Vim40 overload.
                if (!string.IsNullOrEmpty(parentHostVersion) && new Version(parentHostVersion) >= new Version("5.0"))
                {
                    VDS.ManagedObjectReference mobRef = new VDS.ManagedObjectReference
                       {
                          type = "VirtualMachine",
                          Value = virtualMachineObjectRefID
                       };
                    return FindByMO(mobRef, info);
                }
                else if (!string.IsNullOrEmpty(parentHostVersion) && new Version(parentHostVersion) >= new Version("4.0"))
                {
                    ManagedObjectReference40 mobRef = new Zalvitec.Vmware.Vim40.ManagedObjectReference
                       {
                          type = "VirtualMachine",
                          Value = virtualMachineObjectRefID
                       };
                    return FindByMO(mobRef, info);
                }
                else
                {
                    ManagedObjectReference mobRef = new Zalvitec.Vmware.Vim20.ManagedObjectReference
                       {
                          type = "VirtualMachine",
                          Value = virtualMachineObjectRefID
                       };
                    // Vim20 reference. FindByMO for this type checks the server's API version
                    // again before it queries, so the result can still come from a newer builder.
                    return FindByMO(mobRef, info);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimVirtualMachineManager::FindByRefID");
            }
        }

        /// <summary>
        /// Resolves the UUID on a short-lived connector that is disposed before FindByMO runs,
        /// because FindByMO opens its own connection through GetApiVersion. A UUID with no match
        /// returns null and makes no second call.
        /// </summary>
        public static VirtualMachineNodeDTO FindByUUID(string uuid, WebServiceConnectionDTO info)
        {
            ManagedObjectReference mobRef;
            using (VimConnector connector = new VimConnector(info))
            {
                mobRef = VimServiceFacade.FindByUuid(connector, uuid);
            }

            if (mobRef != null)
                return FindByMO(mobRef, info);
            else
                return null;
        }

        /// <summary>
        /// Looks up the reference by inventory path but passes on only its Value through
        /// FindByRefID. The type family therefore comes from parentHostVersion, not from the Vim20
        /// reference returned here. Returns null when the path matches nothing.
        /// </summary>
        public static VirtualMachineNodeDTO FindByInventoryPath(string path, string parentHostVersion,
            WebServiceConnectionDTO info)
        {
            ManagedObjectReference mobRef;
            using (VimConnector connector = new VimConnector(info))
            {
                mobRef = VimServiceFacade.FindByInventoryPath(connector, path);
            }

            if (mobRef != null)
                return FindByRefID(mobRef.Value, parentHostVersion, info);
            else
                return null;
        }

        /// <summary>
        /// Vim20 entry point. It asks GetApiVersion, which opens a separate connection, and
        /// converts the reference to the family the server reports, copying only type and Value,
        /// then delegates. When the reported version is Vim20 (major below 4), no branch matches
        /// and the query runs here with the default builder. Each call costs one extra connection
        /// for the version check.
        /// </summary>
        internal static VirtualMachineNodeDTO FindByMO(ManagedObjectReference mobRef, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimVirtualMachineManager::FindByMO-20");

            try
            {
                VimVersion version = GetApiVersion(info);

                /* VMware 2.5 */
                if (version == VimVersion.Vim25)
                {
                    var mor25 = new Zalvitec.Vmware.Vim25.ManagedObjectReference {type = mobRef.type, Value = mobRef.Value};
                    return FindByMO(mor25, info);
                }

                /* VMware 4.x */
                if (version == VimVersion.Vim40)
                {
                    var mor40 = new Zalvitec.Vmware.Vim40.ManagedObjectReference {type = mobRef.type, Value = mobRef.Value};
                    return FindByMO(mor40, info);
                }

                /* VMware 5.x */
                if (version == VimVersion.Vim50)
                {
                    var mor50 = new Zalvitec.Vmware.Vim50.ManagedObjectReference {type = mobRef.type, Value = mobRef.Value};
                    return FindByMO(mor50, info);
                }

                // Construct configures the builder for this one reference before ExecuteQuery
                // runs. The as-cast turns a result of any other type into null, and that takes the
                // zero-results branch below.
                QueryBuilder builder = new VirtualMachineSelectAllQueryBuilder(info);
                QueryShop.Construct(builder, mobRef);

                VirtualMachineNodeDTO[] vmDTOs = builder.ExecuteQuery() as VirtualMachineNodeDTO[];
                // Only the first element is returned and any further rows are ignored. A null
                // first element is still returned, only without the debug line.
                if (vmDTOs != null && vmDTOs.Length > 0)
                {
                    if (vmDTOs[0] != null)
                    {
                        Logger.Get().WriteDebug("VirtualMachineSelectAllQueryBuilder executed and retrieved vm dto for MoRefId {0}, Name: {1}",
                                                mobRef.Value, vmDTOs[0].Name);
                    }
                    return vmDTOs[0];
                }
                else
                {
                    Logger.Get().WriteDebug("The execution of VirtualMachineSelectAllQueryBuilder produced 0 results.");
                    return null;
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimVirtualMachineManager::FindByMO-20");
            }
        }

        /// <summary>
        /// Reports whether the hardware list has a device labelled "Virtual Machine ROM" whose
        /// summary ends in "VMI". VMConfiguration must be a VMwareConfig or the cast throws
        /// InvalidCastException. A device whose deviceInfo or summary is null throws
        /// NullReferenceException during the scan.
        /// </summary>
        private static bool ContainsVim25Type(VirtualMachineNodeDTO vmDTO)
        {
            VirtualMachineConfigInfo config = ((VMwareConfig) vmDTO.VMConfiguration).VMConfig;
            IEnumerable<VirtualDevice> ardevices = from device in config.hardware.device
                                                   where device.deviceInfo.label == "Virtual Machine ROM" &&
                                                         device.deviceInfo.summary.EndsWith("VMI")
                                                   select device;
            return ardevices.Count() > 0;
        }

        /// <summary>
        /// True when any device's summary ends with ".DistributedVirtualPortBackingInfo.summary".
        /// It needs the same VMwareConfig cast and non-null deviceInfo.summary as the method above.
        /// </summary>
        private static bool ContainsVim40Type(VirtualMachineNodeDTO vmDTO)
        {
            return (from device in ((VMwareConfig) vmDTO.VMConfiguration).VMConfig.hardware.device
                    where device.deviceInfo.summary.EndsWith(".DistributedVirtualPortBackingInfo.summary")
                    select device).Count() > 0;
        }

        /// <summary>
        /// Applies the same summary-suffix test and the same VMwareConfig cast as the method above.
        /// </summary>
        private static bool ContainsVim50Type(VirtualMachineNodeDTO vmDTO)
        {
           return (from device in ((VMwareConfig)vmDTO.VMConfiguration).VMConfig.hardware.device
                  where device.deviceInfo.summary.EndsWith(".DistributedVirtualPortBackingInfo.summary")
                  select device).Count() > 0;
        }

        /// <summary>
        /// Queries with the builder set to Vim25 for a Vim25 reference. It returns the first row or
        /// null, like the other overloads, and its logging is tagged -25.
        /// </summary>
        internal static VirtualMachineNodeDTO FindByMO(Zalvitec.Vmware.Vim25.ManagedObjectReference mobRef, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimVirtualMachineManager::FindByMO-25");

            try
            {
                QueryBuilder builder = new VirtualMachineSelectAllQueryBuilder(info, VimVersion.Vim25);
                QueryShop.Construct(builder, mobRef);

                VirtualMachineNodeDTO[] vmDTOs = builder.ExecuteQuery() as VirtualMachineNodeDTO[];
                if (vmDTOs != null && vmDTOs.Length > 0)
                {
                    if (vmDTOs[0] != null)
                    {
                        Logger.Get().WriteDebug(
                            "VirtualMachineSelectAllQueryBuilder executed and retrieved vm dto for MoRefId {0}, Name: {1}",
                            mobRef.Value, vmDTOs[0].Name);
                    }
                    return vmDTOs[0];
                }
                else
                {
                    Logger.Get().WriteDebug("The execution of VirtualMachineSelectAllQueryBuilder producted 0 results.");
                    return null;
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimVirtualMachineManager::FindByMO-25");
            }
        }

        /// <summary>
        /// Vim40 counterpart of the overload above: the builder is set to Vim40, and it returns the
        /// first row or null.
        /// </summary>
        internal static VirtualMachineNodeDTO FindByMO(ManagedObjectReference40 mobRef, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimVirtualMachineManager::FindByMO-40");

            try
            {
                QueryBuilder builder = new VirtualMachineSelectAllQueryBuilder(info, VimVersion.Vim40);
                QueryShop.Construct(builder, mobRef);

                VirtualMachineNodeDTO[] vmDTOs = builder.ExecuteQuery() as VirtualMachineNodeDTO[];
                if (vmDTOs != null && vmDTOs.Length > 0)
                {
                    if (vmDTOs[0] != null)
                    {
                        Logger.Get().WriteDebug(
                            "VirtualMachineSelectAllQueryBuilder executed and retrieved vm dto for MoRefId {0}, Name: {1}",
                            mobRef.Value, vmDTOs[0].Name);
                    }
                    return vmDTOs[0];
                }
                else
                {
                    Logger.Get().WriteDebug("The execution of VirtualMachineSelectAllQueryBuilder producted 0 results.");
                    return null;
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimVirtualMachineManager::FindByMO-40");
            }
        }

        /// <summary>
        /// Vim50 counterpart: the builder is set to Vim50, and it returns the first row or null.
        /// This is the overload FindByRefID reaches for hosts at 5.0 or later.
        /// </summary>
        internal static VirtualMachineNodeDTO FindByMO(ManagedObjectReference50 mobRef, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimVirtualMachineManager::FindByMO-50");

            try
            {
                QueryBuilder builder = new VirtualMachineSelectAllQueryBuilder(info, VimVersion.Vim50);
                QueryShop.Construct(builder, mobRef);

                VirtualMachineNodeDTO[] vmDTOs = builder.ExecuteQuery() as VirtualMachineNodeDTO[];
                if (vmDTOs != null && vmDTOs.Length > 0)
                {
                    if (vmDTOs[0] != null)
                    {
                        Logger.Get().WriteDebug(
                            "VirtualMachineSelectAllQueryBuilder executed and retrieved vm dto for MoRefId {0}, Name: {1}",
                            mobRef.Value, vmDTOs[0].Name);
                    }
                    return vmDTOs[0];
                }
                else
                {
                    Logger.Get().WriteDebug("The execution of VirtualMachineSelectAllQueryBuilder producted 0 results.");
                    return null;
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimVirtualMachineManager::FindByMO-50");
            }
        }

        /// <summary>
        /// Opens a connection only to read the server's about.version, then maps the major number:
        /// 5 and above gives Vim50, 4 gives Vim40, and anything lower gives Vim20. Example: "5.1.0"
        /// gives Vim50, "4.0.0" gives Vim40 and "3.5.0" gives Vim20. The string must parse as a
        /// Version, or the constructor throws before any value is returned. The connector is
        /// disposed when the method returns.
        /// </summary>
        internal static VimVersion GetApiVersion(WebServiceConnectionDTO connection)
        {
            using (var cn = new VimConnector(connection))
            {

                return new Version(cn.Content.about.version).Major >= 5
                           ? VimVersion.Vim50
                           : new Version(cn.Content.about.version).Major >= 4
                                 ? VimVersion.Vim40
                                 : VimVersion.Vim20;
            }
        }

        #endregion

        #region PowerOn API

        /// <summary>
        /// Builds a Vim20 VirtualMachine reference from the id alone, with no connector passed, and
        /// powers the VM on over a connector that is disposed on return. The monitor receives
        /// connection info, not this connector.
        /// </summary>
        public static TaskProgressMonitor PowerOnByRefID(string virtualMachineObjectRefID, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                var vmMor = VimServiceFacade.GetObjectRef20("VirtualMachine", virtualMachineObjectRefID);
                return VimVirtualMachineManager.PowerOn(vmMor, connector);
            }
        }

        /// <summary>
        /// UUID variant: the lookup and the power-on share one connector. A UUID with no match
        /// passes a null reference on to PowerOn.
        /// </summary>
        public static TaskProgressMonitor PowerOnByUUID(string vmUuid, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference vmMor = VimServiceFacade.FindByUuid(connector, vmUuid);
                return VimVirtualMachineManager.PowerOn(vmMor, connector);
            }
        }

        /// <summary>
        /// Starts the power-on task without naming a target host and wraps the returned task
        /// reference. The caller owns the connector, and this method does not dispose it.
        /// </summary>
        internal static TaskProgressMonitor PowerOn(ManagedObjectReference vmMor, VimConnector connector)
        {
            ManagedObjectReference taskMO = connector.Service.PowerOnVM_Task(vmMor, null);
            return new TaskProgressMonitor(taskMO, "Powering VM On", connector.ConnectionInfo);
        }

        #endregion

        #region PowerOff API

        /// <summary>
        /// Same pattern as PowerOnByRefID: the reference is built from the id and the connector is
        /// disposed after the task starts.
        /// </summary>
        public static TaskProgressMonitor PowerOffByRefID(string virtualMachineObjectRefID, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
               var vmMor = VimServiceFacade.GetObjectRef20("VirtualMachine", virtualMachineObjectRefID);
               return VimVirtualMachineManager.PowerOff(vmMor, connector);
            }
        }

        /// <summary>
        /// Resolves the UUID and powers off on the same connector. A missing VM reaches PowerOff as
        /// a null reference.
        /// </summary>
        public static TaskProgressMonitor PowerOffByUUID(string uuid, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference mobRef = VimServiceFacade.FindByUuid(connector, uuid);
                return VimVirtualMachineManager.PowerOff(mobRef, connector);
            }
        }

        /// <summary>
        /// Starts a hard power-off task. The caller owns and disposes the connector.
        /// </summary>
        internal static TaskProgressMonitor PowerOff(ManagedObjectReference mobRef, VimConnector connector)
        {
            ManagedObjectReference taskMO = connector.Service.PowerOffVM_Task(mobRef);
            return new TaskProgressMonitor(taskMO, "Powering VM Off", connector.ConnectionInfo);
        }


        /// <summary>
        /// Asks the guest to shut down through ShutdownGuest. Unlike PowerOff, no task reference
        /// comes back, so there is no monitor and the method returns as soon as the request call
        /// returns.
        /// </summary>
        internal static void ShutdownGuestOperatingSystem(string uuid, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference mobRef = VimServiceFacade.FindByUuid(connector, uuid);
                connector.Service.ShutdownGuest(mobRef);
            }
        }

        #endregion

        #region Register API

        /// <summary>
        /// Registers a VM from the path of its configuration file. The monitor gets the caller's
        /// info object directly instead of connector.ConnectionInfo.
        /// </summary>
        public static TaskProgressMonitor RegisterVm(string vmConfigPath, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference taskMO = VimServiceFacade.RegisterVm_Task(connector, vmConfigPath);
                return new TaskProgressMonitor(taskMO, "Register VM", info);
            }
        }

        #endregion

        #region Unregister API

        /// <summary>
        /// Builds the reference from the id and removes the VM from inventory through UnregisterVM.
        /// There is no task, so nothing is returned.
        /// </summary>
        public static void UnregisterVmByRefID(string virtualMachineObjectRefID, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
               var vmMor = VimServiceFacade.GetObjectRef20("VirtualMachine", virtualMachineObjectRefID);
               VimVirtualMachineManager.UnregisterVm(vmMor, connector);
            }
        }

        /// <summary>
        /// UUID variant of unregister, with the lookup and the call on one connector.
        /// </summary>
        public static void UnregisterVmByUUID(string uuid, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference mobRef = VimServiceFacade.FindByUuid(connector, uuid);
                VimVirtualMachineManager.UnregisterVm(mobRef, connector);
            }
        }

        /// <summary>
        /// The caller owns the connector. The call returns when the service call returns.
        /// </summary>
        internal static void UnregisterVm(ManagedObjectReference mobRef, VimConnector connector)
        {
            connector.Service.UnregisterVM(mobRef);
        }

        #endregion

        #region Rename VM API

        /// <summary>
        /// Builds the reference from the id and starts a rename task. The new name goes to the
        /// server unchanged.
        /// </summary>
        public static TaskProgressMonitor RenameVmByRefID(string virtualMachineObjectRefID, string newName,
                                                          WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                var vmMor = VimServiceFacade.GetObjectRef20("VirtualMachine", virtualMachineObjectRefID);
                return VimVirtualMachineManager.RenameVm(vmMor, newName, connector);
            }
        }

        /// <summary>
        /// UUID variant of rename, with the lookup and the task start on one connector.
        /// </summary>
        public static TaskProgressMonitor RenameVmByUUID(string uuid, string newName, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference mobRef = VimServiceFacade.FindByUuid(connector, uuid);
                return VimVirtualMachineManager.RenameVm(mobRef, newName, connector);
            }
        }

        /// <summary>
        /// Wraps the Rename_Task reference in a monitor that holds the connector's connection info.
        /// </summary>
        internal static TaskProgressMonitor RenameVm(ManagedObjectReference mobRef, string newName,
                                                     VimConnector connector)
        {
            ManagedObjectReference taskMO = connector.Service.Rename_Task(mobRef, newName);
            return new TaskProgressMonitor(taskMO, "Renaming VM", connector.ConnectionInfo);
        }

        #endregion

        #region Reload VM API

        /// <summary>
        /// Builds the reference from the id and asks the server to reload the VM. No task is
        /// returned.
        /// </summary>
        public static void ReloadVmByRefID(string virtualMachineObjectRefID, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                var vmMor = VimServiceFacade.GetObjectRef20("VirtualMachine", virtualMachineObjectRefID);
               VimVirtualMachineManager.ReloadVm(vmMor, connector);
            }
        }

        /// <summary>
        /// UUID variant of reload.
        /// </summary>
        public static void ReloadVmByUUID(string uuid, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference mobRef = VimServiceFacade.FindByUuid(connector, uuid);
                VimVirtualMachineManager.ReloadVm(mobRef, connector);
            }
        }

        /// <summary>
        /// Synchronous call on the caller's connector.
        /// </summary>
        internal static void ReloadVm(ManagedObjectReference mobRef, VimConnector connector)
        {
            connector.Service.Reload(mobRef);
        }

        #endregion

        #region Update Notes API

        /// <summary>
        /// Both variants only resolve the reference. The merge of old and new notes happens in
        /// UpdateNotesOnVm.
        /// </summary>
        public static TaskProgressMonitor UpdateNotesOnVmByRefID(string virtualMachineObjectRefID, string newNotes, WebServiceConnectionDTO info)
        {
           using (VimConnector connector = new VimConnector(info))
           {
              var vmMor = VimServiceFacade.GetObjectRef20("VirtualMachine", virtualMachineObjectRefID);
              return VimVirtualMachineManager.UpdateNotesOnVm(vmMor, newNotes, connector);
           }
        }

        public static TaskProgressMonitor UpdateNotesOnVmByUUID(string uuid, string newNotes, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference mobRef = VimServiceFacade.FindByUuid(connector, uuid);
                return VimVirtualMachineManager.UpdateNotesOnVm(mobRef, newNotes, connector);
            }
        }

        /// <summary>
        /// Reads the VM's current annotation from the server, merges the new notes into it with
        /// ReplaceNotes, and submits a reconfigure task. The read uses c.ConnectionInfo and the
        /// reconfigure uses c itself. If the lookup returns null, reading Annotation throws
        /// NullReferenceException before any change is sent.
        /// </summary>
        internal static TaskProgressMonitor UpdateNotesOnVm(ManagedObjectReference mobRef, string newNotes,
                                                            VimConnector c)
        {

            //retrieve the VM server side version of the notes
            VirtualMachineNodeDTO vmDTO = VirtualizationAccess.VirtualMachineManager(c.ConnectionInfo).GetVirtualMachineByRefID(mobRef.Value, "");
            string oldNotes = vmDTO.Annotation;


            // Only annotation is set on this spec, and every other field is left unset.
            VirtualMachineConfigSpec spec = new VirtualMachineConfigSpec
            {
                annotation = VimVirtualMachineManager.ReplaceNotes(oldNotes, newNotes)
            };

            ManagedObjectReference taskMO = VimServiceFacade.ReconfigVm_Task(c, mobRef, spec);
            return new TaskProgressMonitor(taskMO, "Update Notes of VM", c.ConnectionInfo);
        }

        #endregion

        #region Set Event API

        /// <summary>
        /// Builds the reference from the id and logs the event against it.
        /// </summary>
        internal static void SetEventOnVmByRefID(string virtualMachineObjectRefID, string eventText, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
               var vmMor = VimServiceFacade.GetObjectRef20("VirtualMachine", virtualMachineObjectRefID);
               VimVirtualMachineManager.SetEventOnVm(vmMor, eventText, connector);
            }
        }

        /// <summary>
        /// UUID variant of the event call.
        /// </summary>
        internal static void SetEventOnVmByUUID(string uuid, string eventText, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference mobRef = VimServiceFacade.FindByUuid(connector, uuid);
                VimVirtualMachineManager.SetEventOnVm(mobRef, eventText, connector);
            }
        }

        /// <summary>
        /// Logs a user event on the server's event manager against this VM and adds a prefix to the
        /// text. Example: "backup done" is recorded as "vzEvent: backup done".
        /// </summary>
        internal static void SetEventOnVm(ManagedObjectReference mobRef, string eventText, VimConnector connector)
        {
            connector.Service.LogUserEvent(connector.Content.eventManager, mobRef, string.Format("vzEvent: {0}", eventText));
        }

        #endregion

        #region Reconfigire VM API

        /// <summary>
        /// The reconfigure overloads differ only in the spec's type family. Each opens the
        /// connector at the matching API version (default, Vim25, Vim40 or Vim50) and passes the
        /// spec to the facade's matching ReconfigVm_Task. The VM reference stays a Vim20 reference
        /// in every overload.
        /// </summary>
        internal static TaskProgressMonitor ReconfigureVm(ManagedObjectReference vmMobRef,
                                                          VirtualMachineConfigSpec vmConfigSpec,
                                                          WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference taskMO = VimServiceFacade.ReconfigVm_Task(connector, vmMobRef, vmConfigSpec);
                return new TaskProgressMonitor(taskMO, "Reconfigure VM", connector.ConnectionInfo);
            }
        }

        /// <summary>
        /// Vim25 spec with a connector opened at Vim25. The Vim40 and Vim50 overloads below follow
        /// the same pattern.
        /// </summary>
        internal static TaskProgressMonitor ReconfigureVm(ManagedObjectReference vmMobRef,
                                                          Vim25API.VirtualMachineConfigSpec vmConfigSpec,
                                                          WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim25))
            {
                ManagedObjectReference taskMO = VimServiceFacade.ReconfigVm_Task(connector, vmMobRef, vmConfigSpec);
                return new TaskProgressMonitor(taskMO, "Reconfigure VM", connector.ConnectionInfo);
            }
        }

        internal static TaskProgressMonitor ReconfigureVm(ManagedObjectReference vmMobRef,
                                                          Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec vmConfigSpec,
                                                          WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim40))
            {
                ManagedObjectReference taskMO = VimServiceFacade.ReconfigVm_Task(connector, vmMobRef, vmConfigSpec);
                return new TaskProgressMonitor(taskMO, "Reconfigure VM", connector.ConnectionInfo);
            }
        }

        internal static TaskProgressMonitor ReconfigureVm(ManagedObjectReference vmMobRef,
                                                          Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec vmConfigSpec,
                                                          WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim50))
            {
                ManagedObjectReference taskMO = VimServiceFacade.ReconfigVm_Task(connector, vmMobRef, vmConfigSpec);
                return new TaskProgressMonitor(taskMO, "Reconfigure VM", connector.ConnectionInfo);
            }
        }

        
        #endregion

        #region Virtual Disk API

        /// <summary>
        /// Moves a virtual disk between names scoped to datacenters, on a Vim40 connection. The
        /// task reference is a Vim40 type and goes to the TaskProgressMonitor constructor that
        /// takes that type.
        /// </summary>
        internal static TaskProgressMonitor MoveVirtualDisk(string sourceName,
                                                            ManagedObjectReference40 sourceDatacenter,
                                                            string destName,
                                                            ManagedObjectReference40 destDatacenter,
                                                            WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim40))
            {
                ManagedObjectReference40 taskMO = VimServiceFacade.MoveVirtualDisk_Task(connector,
                                                                                      sourceName,
                                                                                      sourceDatacenter,
                                                                                      destName,
                                                                                      destDatacenter);
                return new TaskProgressMonitor(taskMO, "Move Virtual Disk", connector.ConnectionInfo);
            }
        }

        #endregion

        #region Hardware Upgrade API

        /// <summary>
        /// The caller picks the connector's API version. The hardware version string is passed
        /// through unchanged.
        /// </summary>
        internal static TaskProgressMonitor UpgradeVmHardware(ManagedObjectReference vmMobRef,
                                                              WebServiceConnectionDTO info, string hardwareVersion,
                                                              VimVersion apiVersion)
        {
            using (VimConnector connector = new VimConnector(info, apiVersion))
            {
                ManagedObjectReference taskMO = VimServiceFacade.UpgradeVm_Task(connector, vmMobRef, hardwareVersion);
                return new TaskProgressMonitor(taskMO, "Upgrade VM", connector.ConnectionInfo);
            }
        }

        #endregion

        #region Template API

        /// <summary>
        /// Builds the reference from the id and marks the VM as a template. No task is returned.
        /// </summary>
        public static void MarkAsTemplate(string virtualMachineMORefID, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
               var vmMor = VimServiceFacade.GetObjectRef20("VirtualMachine", virtualMachineMORefID);
               VimServiceFacade.MarkAsTemplate(connector, vmMor);
            }
        }

        /// <summary>
        /// Turns a template back into a VM. It builds Vim20 references for the VM, the target
        /// resource pool and the host from their ids and passes them to the facade in VM, pool,
        /// host order.
        /// </summary>
        public static void MarkAsVirtualMachine(string virtualMachineMORefID, string hostMORefID,
                                                string resourcePoolMORefID, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                var vmMor = VimServiceFacade.GetObjectRef20("VirtualMachine", virtualMachineMORefID);
               var resourcePoolMor = VimServiceFacade.GetObjectRef20("ResourcePool", resourcePoolMORefID);

               var hostMor = VimServiceFacade.GetObjectRef20("HostSystem", hostMORefID);
               
               VimServiceFacade.MarkAsVirtualMachine(connector, vmMor, resourcePoolMor, hostMor);
            }
        }

        #endregion

        #region CBT APIs

        /// <summary>
        /// Copies both Vim40 references into new objects that carry only type and Value, opens a
        /// Vim40 connector, and returns the byte array from ActiveBlockFilterGenerator for the disk
        /// key, change id, capacity and block size given. The Tracer wraps the whole call,
        /// including the connector's lifetime.
        /// </summary>
        public static byte[] QueryForChangeBlockFilter(Zalvitec.Vmware.Vim40.ManagedObjectReference vmMoRef, Zalvitec.Vmware.Vim40.ManagedObjectReference snapshotMoRef, int deviceKey, string changeID, long diskCapInKB, uint blockSizeInBytes, WebServiceConnectionDTO info)
        {
            using (Tracer trace = new Tracer())
            {
                var clone = new ManagedObjectReference40 { type = vmMoRef.type, Value = vmMoRef.Value };
                var snapshotClone = new ManagedObjectReference40 { type = snapshotMoRef.type, Value = snapshotMoRef.Value };

                trace.WriteLine("Querying changed disk areas for morefID: {0}.", vmMoRef.Value);

                using (VimConnector connector = new VimConnector(info, VimVersion.Vim40))
                {
                    // The generator takes the capacity before the change id, the reverse of this
                    // method's parameter order.
                    return ActiveBlockFilterGenerator.Generate(connector, clone, snapshotClone, deviceKey, diskCapInKB, changeID, blockSizeInBytes);
                }
            }
        }

        #endregion

        #region Snapshot APIs

        /// <summary>
        /// Starts the snapshot task inside RetryMechanism with Timeout -1 and Version "2.0". It
        /// returns a generic monitor typed on the Vim20 reference and given the caller's info.
        /// </summary>
        public static IProgressMonitor CreateSnapshotByVmRefID(string virtualMachineObjectRefID, String name, String description, bool memory, bool quiesce, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimVirtualMachineManager::CreateSnapshotByVmRefID");
            try
            {
               var retry = new RetryMechanism<TaskProgressMonitor<ManagedObjectReference>>
               {
                  ConnectionInfo = info,
                  Timeout = -1,
                  Version = "2.0"
               };

               return retry.Retry(
                  delegate(VimConnector connector)
                     {
                        try
                        {
                           // The VM reference is rebuilt from the id each time the delegate runs.
                           // Name, description, memory and quiesce pass through unchanged.
                           ManagedObjectReference taskMO = VimServiceFacade.CreateSnapshot_Task(connector,
                                                                                                VimServiceFacade.
                                                                                                   GetObjectRef20("VirtualMachine",
                                                                                                                  virtualMachineObjectRefID), name,
                                                                                                description, memory,
                                                                                                quiesce);

                           Logger.Get().WriteDebug(
                              "The task has been created but not started to call the API CreateSnapshot_Task method.");
                           return new TaskProgressMonitor<ManagedObjectReference>(taskMO, "Create snapshot", info);
                        }
                        finally
                        {
                           // Disposes the connector handed in by the retry mechanism, whether the
                           // task start succeeded or threw.
                           if (connector != null)
                              connector.Dispose();
                        }
                     }
               );
            }
            finally
            {
                Logger.Get().LeaveMethod("VimVirtualMachineManager::CreateSnapshotByVmRefID");
            }
        }

        /// <summary>
        /// Makes one attempt with no retry. It resolves the UUID and starts the snapshot on the
        /// same connector, and unlike the ref-id variant it returns the non-generic monitor.
        /// </summary>
        public static TaskProgressMonitor CreateSnapshotByVmUUID(string uuid, string name, string description, bool memory, bool quiesce, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference mobRef = VimServiceFacade.FindByUuid(connector, uuid);
                ManagedObjectReference taskMO = VimServiceFacade.CreateSnapshot_Task(connector, mobRef, name, description, memory, quiesce);
                return new TaskProgressMonitor(taskMO, "Create Snapshot", info);
            }
        }

        /// <summary>
        /// Builds the reference from the id and starts a task that removes every snapshot of the
        /// VM.
        /// </summary>
        public static TaskProgressMonitor RemoveAllSnapshotsByVmRefID(string virtualMachineObjectRefID, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                var vmMor = VimServiceFacade.GetObjectRef20("VirtualMachine", virtualMachineObjectRefID);
                ManagedObjectReference taskMO = VimServiceFacade.RemoveAllSnapshots_Task(connector, vmMor);
                return new TaskProgressMonitor(taskMO, "Remove all snapshots", info);
            }
        }

        /// <summary>
        /// UUID variant, with the lookup and the task start on one connector.
        /// </summary>
        public static TaskProgressMonitor RemoveAllSnapshotsByVmUUID(string uuid, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference mobRef = VimServiceFacade.FindByUuid(connector, uuid);
                ManagedObjectReference taskMO = VimServiceFacade.RemoveAllSnapshots_Task(connector, mobRef);
                return new TaskProgressMonitor(taskMO, "Remove all snapshots", info);
            }
        }

        /// <summary>
        /// Tries the removal at most twice. The first attempt uses a default connector, and if it
        /// throws, the second uses VimConnector(info, DEFAULT_TIMEOUT, false). Trace: attempt 0
        /// fails, retryCount 0 is below retryMax 1, flag becomes true and the loop runs again.
        /// Attempt 1 fails, 1 is at least 1, and the exception is rethrown to the caller. Each
        /// attempt's connector is disposed in the finally before the next one opens.
        /// </summary>
        public static TaskProgressMonitor RemoveSnapshot(string snapshotObjectRefID, bool removeChildren, WebServiceConnectionDTO info)
        {
            // retryMax counts retries, not attempts, so 1 allows attempts 0 and 1.
            const int retryMax = 1;
            bool flag = false;
            int retryCount;
            
            for (retryCount = 0;
                  retryCount <= retryMax;
                  retryCount++)
            {
               VimConnector connector = flag
                                                 ? new VimConnector(info, VimConnector.DEFAULT_TIMEOUT, false)
                                                 : new VimConnector(info);
               try
               {
                  ManagedObjectReference taskMO =
                     VimServiceFacade.RemoveSnapshot_Task(connector,
                                                          VimServiceFacade.
                                                             GetObjectRef20("VirtualMachineSnapshot",
                                                                            snapshotObjectRefID),
                                                          removeChildren);

                  Logger.Get().WriteDebug(taskMO.ToString());
                  return new TaskProgressMonitor(taskMO, "Remove snapshot", info);
               }
               catch (Exception)
               {
                  if (retryCount >= retryMax)
                     throw;
                  flag = true;
               }
               finally
               {
                  if (connector != null)
                     connector.Dispose();
               }
            }
            return null;
        }

        #endregion

        #region Snapshot Layout API

        /// <summary>
        /// Reads the VM's snapshot layout with the default builder and returns the first row or
        /// null. Both the configured builder and the result row are written to the log as objects.
        /// </summary>
        public static VirtualMachineNodeDTO GetSnapshotLayout(string virtualMachineObjectRefID, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimVirtualMachineManager::GetSnapshotLayout");

            try
            {
               var vmMor =
                  VimServiceFacade.GetObjectRef20("VirtualMachine", virtualMachineObjectRefID);
               QueryBuilder builder = new VirtualMachineGetSnapshotLayoutQueryBuilder(info);
               QueryShop.Construct(builder, vmMor);

               Logger.Get().WriteObject("VirtualMachineGetSnapshotLayoutQueryBuilder constructed.", builder, true);

               VirtualMachineNodeDTO[] vmDTOs = builder.ExecuteQuery() as VirtualMachineNodeDTO[];
               if (vmDTOs != null && vmDTOs.Length > 0)
               {
                  Logger.Get().WriteObject("VirtualMachineGetSnapshotLayoutQueryBuilder executed.", vmDTOs[0], true);
                  return vmDTOs[0];
               }
               else
               {
                  Logger.Get().WriteDebug(
                     "The execution of VirtualMachineGetSnapshotLayoutQueryBuilder producted 0 results.");
                  return null;
               }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimVirtualMachineManager::GetSnapshotLayout");
            }
        }

        /// <summary>
        /// Vim40 variant: the reference comes from GetObjectRef40 and the builder is set to Vim40.
        /// It logs under the GetSnapshotLayout method name, as the Vim50 variant does, so the log
        /// does not show which of the three ran.
        /// </summary>
        public static VirtualMachineNodeDTO GetSnapshotLayout40(string virtualMachineObjectRefID, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimVirtualMachineManager::GetSnapshotLayout");

            try
            {
               var vmMor = VimServiceFacade.GetObjectRef40("VirtualMachine", virtualMachineObjectRefID);

               QueryBuilder builder = new VirtualMachineGetSnapshotLayoutQueryBuilder(info, VimVersion.Vim40);
               QueryShop.Construct(builder, vmMor);

               Logger.Get().WriteObject("VirtualMachineGetSnapshotLayoutQueryBuilder constructed.", builder, true);

               VirtualMachineNodeDTO[] vmDTOs = builder.ExecuteQuery() as VirtualMachineNodeDTO[];
               if (vmDTOs != null && vmDTOs.Length > 0)
               {
                  Logger.Get().WriteObject("VirtualMachineGetSnapshotLayoutQueryBuilder executed.", vmDTOs[0], true);
                  return vmDTOs[0];
               }
               else
               {
                  Logger.Get().WriteDebug(
                     "The execution of VirtualMachineGetSnapshotLayoutQueryBuilder producted 0 results.");
                  return null;
               }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimVirtualMachineManager::GetSnapshotLayout");
            }
        }

        /// <summary>
        /// Vim50 variant: GetObjectRef50 builds the reference and the builder is set to Vim50. It
        /// returns the first row or null.
        /// </summary>
        public static VirtualMachineNodeDTO GetSnapshotLayout50(string virtualMachineObjectRefID, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimVirtualMachineManager::GetSnapshotLayout");

            try
            {
               var vmMor = VimServiceFacade.GetObjectRef50("VirtualMachine", virtualMachineObjectRefID);
               QueryBuilder builder = new VirtualMachineGetSnapshotLayoutQueryBuilder(info, VimVersion.Vim50);
               QueryShop.Construct(builder, vmMor);

               Logger.Get().WriteObject("VirtualMachineGetSnapshotLayoutQueryBuilder constructed.", builder, true);

               VirtualMachineNodeDTO[] vmDTOs = builder.ExecuteQuery() as VirtualMachineNodeDTO[];
               if (vmDTOs != null && vmDTOs.Length > 0)
               {
                  Logger.Get().WriteObject("VirtualMachineGetSnapshotLayoutQueryBuilder executed.", vmDTOs[0], true);
                  return vmDTOs[0];
               }
               else
               {
                  Logger.Get().WriteDebug(
                     "The execution of VirtualMachineGetSnapshotLayoutQueryBuilder producted 0 results.");
                  return null;
               }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimVirtualMachineManager::GetSnapshotLayout");
            }
        }

        #endregion

        #region Snapshot Config API 

        /// <summary>
        /// Builds the snapshot reference directly and returns the first row's VMConfig, or null
        /// when there are no rows. The row's VMConfiguration must be a VMwareConfig, or the cast
        /// throws InvalidCastException.
        /// </summary>
        public static VirtualMachineConfigInfo GetSnapshotConfig(string snapshotObjectRefID, WebServiceConnectionDTO info)
        {
            QueryBuilder builder = new VirtualMachineSnapshotConfigQueryBuilder(info);

            var snapshotMor = new ManagedObjectReference { type = "VirtualMachineSnapshot", Value = snapshotObjectRefID };
            QueryShop.Construct(builder, snapshotMor);
            VirtualMachineNodeDTO[] vmDTOs = builder.ExecuteQuery() as VirtualMachineNodeDTO[];
            if (vmDTOs != null && vmDTOs.Length > 0)
                return ((VMwareConfig) vmDTOs[0].VMConfiguration).VMConfig;
            return null;
        }

        /// <summary>
        /// Vim40 counterpart: it uses a Vim40 reference and builder, and the row's VMConfiguration
        /// must be a VMwareConfig40.
        /// </summary>
        public static Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo GetSnapshotConfig40(string snapshotObjectRefID, WebServiceConnectionDTO info)
        {
           var snapshotMor = new ManagedObjectReference40 { type = "VirtualMachineSnapshot", Value = snapshotObjectRefID };

            QueryBuilder builder = new VirtualMachineSnapshotConfigQueryBuilder(info, VimVersion.Vim40);

            QueryShop.Construct(builder, snapshotMor);
            VirtualMachineNodeDTO[] vmDTOs = builder.ExecuteQuery() as VirtualMachineNodeDTO[];
            if (vmDTOs != null && vmDTOs.Length > 0)
                return ((VMwareConfig40)vmDTOs[0].VMConfiguration).VMConfig;
            return null;
        }

        /// <summary>
        /// Vim50 counterpart: it uses a Vim50 reference and builder, and the row's VMConfiguration
        /// must be a VMwareConfig50.
        /// </summary>
        public static Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo GetSnapshotConfig50(string snapshotObjectRefID, WebServiceConnectionDTO info)
        {
           var snapshotMor = new ManagedObjectReference50 { type = "VirtualMachineSnapshot", Value = snapshotObjectRefID };

           QueryBuilder builder = new VirtualMachineSnapshotConfigQueryBuilder(info, VimVersion.Vim50);

            QueryShop.Construct(builder, snapshotMor);
            VirtualMachineNodeDTO[] vmDTOs = builder.ExecuteQuery() as VirtualMachineNodeDTO[];
            if (vmDTOs != null && vmDTOs.Length > 0)
               return ((VMwareConfig50)vmDTOs[0].VMConfiguration).VMConfig;
            return null;
        }

        #endregion

        #region Revert to Snapshot API

        /// <summary>
        /// Builds the snapshot reference from the id and starts the revert task. The monitor gets
        /// the caller's info.
        /// </summary>
        public static TaskProgressMonitor RevertToSnapshot(string snapshotObjectRefID, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
               var snapshotMor = VimServiceFacade.GetObjectRef20("VirtualMachineSnapshot",
                                                                 snapshotObjectRefID);
                ManagedObjectReference taskMO = VimServiceFacade.RevertToSnapshot_Task(connector, snapshotMor);
                return new TaskProgressMonitor(taskMO, "Reverting to snapshot", info);
            }
        }

        #endregion

        #region Relocate API

        /// <summary>
        /// Builds the VM reference from the id and passes the relocate spec through as given.
        /// </summary>
        public static TaskProgressMonitor RelocateVm(string vmMORef, VirtualMachineRelocateSpec spec,
                                                     WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference mobRef = VimServiceFacade.GetObjectRef20("VirtualMachine", vmMORef);

                ManagedObjectReference taskMO = VimServiceFacade.RelocateVm_Task(connector, mobRef, spec);
                return new TaskProgressMonitor(taskMO, "Relocating VM", info);
            }
        }

        #endregion

        #region mappers of enums

        /// <summary>
        /// Maps the VIM connection-state strings to the facade enum by exact, case-sensitive match.
        /// "invalid", any unlisted value and null all reach default and give Unknown. For example,
        /// "Connected" with a capital C gives Unknown.
        /// </summary>
        internal static VirtualMachineConnectionStateTypes MapConnectionState(string connectionState)
        {
            switch (connectionState)
            {
                case "connected":
                    return VirtualMachineConnectionStateTypes.Connected;
                case "disconnected":
                    return VirtualMachineConnectionStateTypes.Disconnected;
                case "inaccessible":
                    return VirtualMachineConnectionStateTypes.Inaccessible;
                case "orphaned":
                    return VirtualMachineConnectionStateTypes.Orphaned;
                case "notResponding":
                    return VirtualMachineConnectionStateTypes.NotResponding;
                // "invalid" falls through to default deliberately and shares its Unknown result.
                case "invalid":
                default:
                    return VirtualMachineConnectionStateTypes.Unknown;
            }
        }

        /// <summary>
        /// Same exact-match mapping for power state: "suspended" gives Suspended, while "unknown",
        /// null and anything unlisted give Unknown.
        /// </summary>
        internal static PowerStateTypes MapPowerState(string powerState)
        {
            switch (powerState)
            {
                case "poweredOn":
                    return PowerStateTypes.PoweredOn;
                case "poweredOff":
                    return PowerStateTypes.PoweredOff;
                case "suspended":
                    return PowerStateTypes.Suspended;
                case "unknown":
                default:
                    return PowerStateTypes.Unknown;
            }
        }

        #endregion

        #region notes replacement logic

        /// <summary>
        /// take the vm notes from a backup and the vm on the server and 
        /// </summary>
        internal static string ReplaceNotes(string oldNotes, string newNotes)
        {
            // note that we only support one occurance of a given label pattern
            Regex typeRegex = new Regex(ixleVanCommonStrings.Type + " \\[(?<" + ixleVanCommonStrings.Type + ">.*)\\]");
            // Each label pattern is the localized label, a space, then a bracket whose contents go
            // into a group named after the label, so the label text must also be a valid group
            // name. Regex.Match throws ArgumentNullException on null, so newNotes and oldNotes
            // must both be non-null. The new values are read from the first match of each label in
            // newNotes.
            Match typeMatch = typeRegex.Match(newNotes);

            // .* does not cross a line break and is greedy, so each captured value runs from just
            // after the label's [ to the last ] on that line.
            Regex resultRegex = new Regex(ixleVanCommonStrings.Result + " \\[(?<" + ixleVanCommonStrings.Result + ">.*)\\]");
            Match resultMatch = resultRegex.Match(newNotes);

            Regex timeRegex = new Regex(ixleVanCommonStrings.Time + " \\[(?<" + ixleVanCommonStrings.Time + ">.*)\\]");
            Match timeMatch = timeRegex.Match(newNotes);

            Regex repositoryRegex = new Regex(ixleVanCommonStrings.Repository + " \\[(?<" + ixleVanCommonStrings.Repository + ">.*)\\]");
            Match repositoryMatch = repositoryRegex.Match(newNotes);

            // check for restore backups and replace them here
            Regex restoreRegex = new Regex("\\[ixleVan Backup:.*\\]\\.\\]");
            // Removes every span in the server-side notes that starts with "[ixleVan Backup:" and
            // ends at the last "].]" on its line. The rest of the text stays in place.
            Match restoreMatch = restoreRegex.Match(oldNotes);
            if (restoreMatch.Success)
            {
                //remove the string [ixleVan Backup: .....
                oldNotes = restoreRegex.Replace(oldNotes, string.Empty);
            }

            //replace "ixleVan Pro Backup:" with "ixleVan Pro:"
            Regex legacyRegex = new Regex("(ixleVan Pro Backup:)(.*)");
            // Rewrites the legacy "ixleVan Pro Backup:" prefix to "ixleVan Pro:" and keeps the
            // rest of the line. Example: "ixleVan Pro Backup: abc" becomes "ixleVan Pro: abc". The
            // replacement text is built from the first match's tail.
            Match legacyMatch = legacyRegex.Match(oldNotes);
            if (legacyMatch.Success)
            {
                oldNotes = legacyRegex.Replace(oldNotes,
                                               string.Format("ixleVan Pro:{0}", legacyMatch.Result(@"$2")));
            }

            Regex pattern = new Regex(string.Format(@"({0}:)(.*)", ixleVanCommonStrings.ixleVanLongName));              // i.e. ixleVan Pro:
            // Matches the product label line built from the localized long name, and the
            // replacement writes back the label, a colon and the first match's captured tail.
            Match match = pattern.Match(oldNotes);
            if (match.Success)
            {
                oldNotes = pattern.Replace(oldNotes,
                                           string.Format("{0}:{1}", ixleVanCommonStrings.ixleVanLongName, match.Result(@"$2")));
            }
   
            // start with what we have
            string retval = oldNotes;

            // replace what we can and ignore what we cannot
            if(typeMatch.Success)
                retval = typeRegex.Replace(retval, string.Format(ixleVanCommonStrings.Type + " [{0}]", typeMatch.Result("${" + ixleVanCommonStrings.Type + "}")));

            // For each label found in newNotes, every bracketed value of that label in retval is
            // replaced with the new one. A label missing from the old notes leaves retval
            // unchanged, so labels are not appended here.
            if(resultMatch.Success)
                retval = resultRegex.Replace(retval, string.Format(ixleVanCommonStrings.Result + " [{0}]", resultMatch.Result("${" + ixleVanCommonStrings.Result + "}")));

            if(timeMatch.Success)  
                retval = timeRegex.Replace(retval, string.Format(ixleVanCommonStrings.Time + " [{0}]", timeMatch.Result("${" + ixleVanCommonStrings.Time + "}")));

            if(repositoryMatch.Success)
                retval = repositoryRegex.Replace(retval, string.Format(ixleVanCommonStrings.Repository + " [{0}]", repositoryMatch.Result("${" + ixleVanCommonStrings.Repository + "}")));

            // Compared against oldNotes after the cleanup steps above. If no label replacement
            // changed the text, the whole newNotes is returned. Example, with R standing for the
            // Result label: old "R [Failed]" and new "R [Success]" give "R [Success]". Old "my
            // notes" with no labels gives back newNotes and drops "my notes". When the new values
            // equal the old ones, newNotes is also returned.
            if (retval == oldNotes)
                retval = newNotes;

            return retval;
        }

        #endregion

        #region VM Creation APIs

        /// <summary>
        /// Creates a VM from a Vim40 spec on a Vim40 connector but takes Vim20 references for host,
        /// folder and pool, unlike the overload below that takes Vim40 references. The facade
        /// receives the folder first, then the spec, host and pool.
        /// </summary>
        public static TaskProgressMonitor CreateVm(Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec vmConfigSpec, ManagedObjectReference hostMoRef, ManagedObjectReference vmFolderMoRef, ManagedObjectReference resourcePoolMoRef, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim40))
            {
                ManagedObjectReference taskMO = VimServiceFacade.
                                                   CreateVm_Task(connector, vmFolderMoRef, vmConfigSpec, hostMoRef,
                           resourcePoolMoRef);
                return new TaskProgressMonitor(taskMO, "Creating VM", connector.ConnectionInfo);
            }
        }

        /// <summary>
        /// Vim20 spec on a default connector, with the same argument order to the facade.
        /// </summary>
        public static TaskProgressMonitor CreateVM(VirtualMachineConfigSpec vmConfigSpec,
                                                   ManagedObjectReference hostMORef,
                                                   ManagedObjectReference vmFolderMORef,
                                                   ManagedObjectReference resourcePoolMORef, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference taskMO = VimServiceFacade.
                                                   CreateVm_Task(connector, vmFolderMORef, vmConfigSpec, hostMORef,
                           resourcePoolMORef);
                return new TaskProgressMonitor(taskMO, "Creating VM", connector.ConnectionInfo);
            }
        }

        /// <summary>
        /// Vim25 spec on a connector opened at Vim25. The references stay Vim20.
        /// </summary>
        public static TaskProgressMonitor CreateVM(Vim25API.VirtualMachineConfigSpec vmConfigSpec,
                                                   ManagedObjectReference hostMORef,
                                                   ManagedObjectReference vmFolderMORef,
                                                   ManagedObjectReference resourcePoolMORef, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim25))
            {
                ManagedObjectReference taskMO = VimServiceFacade.
                                                   CreateVm_Task(connector, vmFolderMORef, vmConfigSpec, hostMORef,
                           resourcePoolMORef);
                return new TaskProgressMonitor(taskMO, "Creating VM", connector.ConnectionInfo);
            }
        }

        /// <summary>
        /// All-Vim40 overload: Vim40 references in, and a Vim40 task reference out to the matching
        /// monitor constructor.
        /// </summary>
        public static TaskProgressMonitor CreateVM(Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec vmConfigSpec,
                                                   ManagedObjectReference40 hostMORef,
                                                   ManagedObjectReference40 vmFolderMORef,
                                                   ManagedObjectReference40 resourcePoolMORef, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim40))
            {
                ManagedObjectReference40 taskMO = VimServiceFacade.
                                                   CreateVm_Task(connector, vmFolderMORef, vmConfigSpec, hostMORef,
                           resourcePoolMORef);
                return new TaskProgressMonitor(taskMO, "Creating VM", connector.ConnectionInfo);
            }
        }

        /// <summary>
        /// All-Vim50 overload through the VDS alias, with the connector opened at Vim50.
        /// </summary>
        public static TaskProgressMonitor CreateVM(VDS.VirtualMachineConfigSpec vmConfigSpec,
                                                   VDS.ManagedObjectReference hostMORef,
                                                   VDS.ManagedObjectReference vmFolderMORef,
                                                   VDS.ManagedObjectReference resourcePoolMORef, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim50))
            {
                VDS.ManagedObjectReference taskMO = VimServiceFacade.
                                                   CreateVm_Task(connector, vmFolderMORef, vmConfigSpec, hostMORef,
                           resourcePoolMORef);
                return new TaskProgressMonitor(taskMO, "Creating VM", connector.ConnectionInfo);
            }
        }

        #endregion

        #region Cluster Flag API

        /// <summary>
        /// Applies a Vim40 ClusterConfigSpecEx to the cluster over a Vim40 connector. The facade
        /// returns a Vim20 task reference, which is wrapped as usual.
        /// </summary>
        public static TaskProgressMonitor ConfigurefCluster(ManagedObjectReference40 cluster, Zalvitec.Vmware.Vim40.ClusterConfigSpecEx spec,
                                                            WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim40))
            {
                ManagedObjectReference taskMO = VimServiceFacade.ConfigureCluster(connector, cluster, spec);
                return new TaskProgressMonitor(taskMO, "Configure Cluster", connector.ConnectionInfo);
            }
        }

        #endregion

        #region OVF/OVA API

        /// <summary>
        /// Has the server parse the OVF descriptor and returns true when the parse result has no
        /// error. Only the error field is checked.
        /// </summary>
        public static bool ValidateOVF(string schema, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim40))
            {
                Zalvitec.Vmware.Vim40.OvfParseDescriptorResult result = VimServiceFacade.ValidateOVF(connector, schema);
                return result.error == null;
            }
        }

        /// <summary>
        /// Asks the server to build an import spec for the OVF descriptor that targets the given
        /// datastore, pool and network. The connector is disposed before the result reaches the
        /// caller, and the result is returned as received.
        /// </summary>
        internal static Zalvitec.Vmware.Vim40.OvfCreateImportSpecResult CreateImportSpec(string ovfSchema, string vaName,
                                                                   ManagedObjectReference40 dataStore,
                                                                   ManagedObjectReference40 resourcePool,
                                                                   WebServiceConnectionDTO info, ManagedObjectReference40 network)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim40))
            {
                return VimServiceFacade.CreateImportSpec(connector, ovfSchema, vaName, dataStore, resourcePool, network);
            }
        }

        // does not dispose the connector
        internal static IProgressMonitor<Zalvitec.Vmware.Vim40.HttpNfcLeaseInfo, ManagedObjectReference40> ImportVapp(
            ManagedObjectReference40 host,
            ManagedObjectReference40 resourcePool,
            ManagedObjectReference40 folder,
            Zalvitec.Vmware.Vim40.ImportSpec spec,
            WebServiceConnectionDTO info,
            Zalvitec.Vmware.OVAWrapper ovf)
        {
            // Declared outside the try so the catch can dispose it. On success the open connector
            // goes to DeployOVA with the lease reference and is not disposed here. On failure it
            // is disposed and throw; rethrows with the original stack trace.
            VimConnector connector = null;
           try
           {
              connector = new VimConnector(info, VimVersion.Vim40);
              ManagedObjectReference40 leaseMO = VimServiceFacade.ImportVApp(connector, host, resourcePool, folder, spec);
              return new DeployOVA(connector, leaseMO, info, ovf);
           }
           catch (Exception)
           {
              //something must of happened when we were trying to deploy. dont leak the connection.
              if (connector != null)
                 connector.Dispose();

              throw;
           }
        }

        /// <summary>
        /// Completes the HTTP NFC lease on a newly opened Vim40 connector that is disposed when the
        /// call returns.
        /// </summary>
        internal static void CompleteLease(ManagedObjectReference40 lease, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim40))
            {
                VimServiceFacade.CompleteLease(connector, lease);
            }
        }

        /// <summary>
        /// Aborts the lease, also on its own Vim40 connector.
        /// </summary>
        internal static void AbortLease(ManagedObjectReference40 lease, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim40))
            {
                VimServiceFacade.AbortLease(connector, lease);
            }
        }

        /// <summary>
        /// Reports lease progress on its own Vim40 connector. The progress value is passed through
        /// unchanged.
        /// </summary>
        internal static void UpdateLeaseProgress(ManagedObjectReference40 lease, int progress,
                                                 WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim40))
            {
                VimServiceFacade.UpdateLeaseProgess(connector, lease, progress);
            }
        }

        /// <summary>
        /// Mounts the tools disk on the VM over a Vim40 connector. No task is returned.
        /// </summary>
        internal static void MountToolsDisk(ManagedObjectReference40 vm, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info, VimVersion.Vim40))
            {
                VimServiceFacade.MountToolsDisk(connector, vm);
            }
        }
        #endregion

        #region destory API

        /// <summary>
        /// Finds the VM by UUID and starts a destroy task on the same connector. A UUID with no
        /// match passes a null reference on to Destroy_Task.
        /// </summary>
        public static TaskProgressMonitor DestoryVMByUUID(string uuid, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference mobRef = VimServiceFacade.FindByUuid(connector, uuid);
                ManagedObjectReference taskMO = VimServiceFacade.Destroy_Task(connector, mobRef);
                return new TaskProgressMonitor(taskMO, "Destorying VM", connector.ConnectionInfo);
            }
        }

        /// <summary>
        /// Takes an existing Vim20 reference, so no lookup is made before the destroy task starts.
        /// </summary>
        public static TaskProgressMonitor DestroyVMByMobRef(ManagedObjectReference mobRef, WebServiceConnectionDTO info)
        {
            using (VimConnector connector = new VimConnector(info))
            {
                ManagedObjectReference taskMO = VimServiceFacade.Destroy_Task(connector, mobRef);
                return new TaskProgressMonitor(taskMO, "Destorying VM", connector.ConnectionInfo);
            }
        }


        #endregion
    }

}
