/*
 * Wraps VMware VIM web-service calls for host systems and datastore files behind static methods.
 * Host lookups create a HostSystemSelectAllQueryBuilder, let QueryShop.Construct set it up for a
 * managed object reference, then run ExecuteQuery and read the resulting HostSystemNodeDTO array.
 * The datastore file operations open a VimConnector for API "4.0" inside a using block and start a
 * server-side task through VimServiceFacade. They return a TaskProgressMonitor built from the task
 * reference and the connection info, so the caller follows the task after this call has finished.
 * Most methods pair Logger EnterMethod with a LeaveMethod in a finally block, so the leave entry
 * is also logged when a call throws.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Logging;
using System.Collections.Generic;
using Zalvitec.Common;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    internal class VimHostManager
    {
        /// <summary>
        /// Converts a host connection-state string into the enum. A switch on a string compares
        /// ordinally, so the match is case-sensitive: "Connected" or null falls to the default and
        /// yields Unknown, the same as any unlisted state.
        /// </summary>
        internal static HostConnectionStateTypes MapConnectionState(string connectionState)
        {
            switch (connectionState)
            {
                case "connected":
                    return HostConnectionStateTypes.Connected;
                case "disconnected":
                    return HostConnectionStateTypes.Disconnected;
                case "notResponding":
                    return HostConnectionStateTypes.NotResponding;
                default:
                    return HostConnectionStateTypes.Unknown;
            }
        }
        
        /// <summary>
        /// Returns every host node the query produces for mobRef, in query order. If ExecuteQuery
        /// returns anything other than a HostSystemNodeDTO array, the as cast gives null and the
        /// List constructor throws ArgumentNullException. FindByMoRef handles the same case by
        /// returning null instead.
        /// </summary>
        public static List<HostSystemNodeDTO> GetAllHostSystemProperties(ManagedObjectReference mobRef, WebServiceConnectionDTO connection)
        {
            QueryBuilder builder = new HostSystemSelectAllQueryBuilder(connection);
            QueryShop.Construct(builder, mobRef);
            return new List<HostSystemNodeDTO>(builder.ExecuteQuery() as HostSystemNodeDTO[]);
        }
        
        /// <summary>
        /// Resolves a host by name in two steps. First it looks up the host's managed object
        /// reference through the connector. Then it runs the same select-all query that FindByMoRef
        /// uses. It returns null if either step finds nothing.
        /// </summary>
        public static HostSystemNodeDTO FindByName(string hostName, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimHostManager::FindByName");
            try
            {
                using (VimConnector conn = new VimConnector(info))
                {
                    ManagedObjectReference hostMob;
                    // Chooses the lookup kind: when HostString.IsIpMatch accepts hostName, the
                    // facade searches by IP address; otherwise it treats the name as a DNS name.
                    if (HostString.IsIpMatch(hostName))
                        hostMob = VimServiceFacade.FindByIp(conn, hostName);
                    else
                        hostMob = VimServiceFacade.FindByDnsName(conn, hostName);

                    // Returning from inside the using and try blocks still disposes conn and runs
                    // the finally block, so LeaveMethod is logged on this early exit.
                    if (hostMob == null)
                        return null;

                    // The builder is given info rather than conn, so the query does not depend on
                    // the connector that this using block owns.
                    QueryBuilder builder = new HostSystemSelectAllQueryBuilder(info);
                    QueryShop.Construct(builder, hostMob);
                    Logger.Get().WriteObject("HostSystemSelectAllQueryBuilder constructed.", builder, true);

                    HostSystemNodeDTO[] result = builder.ExecuteQuery() as HostSystemNodeDTO[];

                    // Only the first node is returned; any further nodes in the result are
                    // ignored.
                    if (result != null && result.Length > 0)
                    {
                        Logger.Get().WriteObject("HostSystemSelectAllQueryBuilder executed.", result[0], true);

                        return result[0];
                    }
                    Logger.Get().WriteDebug("The execution of HostSystemSelectAllQueryBuilder producted 0 results.");
                    return null;
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimHostManager::FindByName");
            }
        }

        /// <summary>
        /// Runs the host query without opening a connector or logging. The type check is an exact,
        /// case-sensitive string comparison. A null mobRef or a null type throws
        /// NullReferenceException here rather than the ArgumentException.
        /// </summary>
        public static HostSystemNodeDTO FindByMoRef(ManagedObjectReference mobRef, WebServiceConnectionDTO info)
        {
            if (!mobRef.type.Equals("HostSystem"))
                throw new ArgumentException("MoRef must be of HostSystem type.", "mobRef");
            QueryBuilder builder = new HostSystemSelectAllQueryBuilder(info);
            QueryShop.Construct(builder, mobRef);
            HostSystemNodeDTO[] result = builder.ExecuteQuery() as HostSystemNodeDTO[];

            if (result != null && result.Length > 0)
            {
                return result[0];
            }

            return null;
        }

        /// <summary>
        /// Returns all datastores
        /// </summary>
        public static DatastoreDTO[] GetDatastores(InventoryNodeDTO hostDTO, WebServiceConnectionDTO info)
        {
            // Uses the QueryShop.Construct overload that takes an InventoryNodeDTO rather than a
            // managed object reference.
            QueryBuilder builder = new DatastoreQueryBuilder(info);
            QueryShop.Construct(builder, hostDTO);

            // A null or non-array query result becomes an empty array, so callers can iterate the
            // return value without a null check.
            DatastoreDTO[] datastores = builder.ExecuteQuery() as DatastoreDTO[] ?? new DatastoreDTO[0];

            return datastores;
        }

        /// <summary>
        /// Asks the server to cancel the task behind a monitor. Only a TaskProgressMonitor carries
        /// a task reference, so a null monitor or any other IProgressMonitor is silently ignored.
        /// </summary>
        public static void CancelTask(IProgressMonitor monitor, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimHostManager::MoveDatastoreFile");
            try
            {
                using (VimConnector conn = new VimConnector(info, "4.0"))
                {
                    TaskProgressMonitor taskMonitor = monitor as TaskProgressMonitor;

                    if (taskMonitor != null)
                        VimServiceFacade.CancelTask(conn, taskMonitor.TaskMor.ToVim20());
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimHostManager::MoveDatastoreFile");
            }
        }

        /// <summary>
        /// Starts a move between paths that are each qualified by a datacenter and returns at once.
        /// The move runs on the server, and its progress and outcome are read through the returned
        /// monitor. The force flag is passed to the facade unchanged.
        /// </summary>
        public static IProgressMonitor MoveDatastoreFile(
            string srcName, ManagedObjectReference srcDatacenter,
            string dstName, ManagedObjectReference dstDatacenter,
            bool force, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimHostManager::MoveDatastoreFile");
            try
            {
                using (VimConnector conn = new VimConnector(info, "4.0"))
                {
                    ManagedObjectReference mor = VimServiceFacade.MoveDatastoreFile_Task(
                        conn, srcName, srcDatacenter, dstName, dstDatacenter, force);
                    // The monitor receives info rather than conn because conn is disposed as soon
                    // as this return leaves the using block.
                    return new TaskProgressMonitor(mor, "Move Datastore File", info);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimHostManager::MoveDatastoreFile");
            }
        }
        /// <summary>
        /// Creates a directory on the datastore using the Vim API 4.0
        /// </summary>
        public static void MakeDirectory(string name, Zalvitec.Vmware.Vim40.ManagedObjectReference datacenter, bool createParentDirectories, WebServiceConnectionDTO info)
        {
            // Unlike the file operations, this call returns no monitor: it returns when the facade
            // call completes. Its datacenter parameter uses the Vim40 reference type, while the
            // other methods take the Vim20 type.
            Logger.Get().EnterMethod("VimHostManager::MakeDirectory");
            try
            {
                using (VimConnector conn = new VimConnector(info, "4.0"))
                {
                   VimServiceFacade.MakeDirectory(conn, name, datacenter, createParentDirectories);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimHostManager::MakeDirectory");
            }
        }

        /// <summary>
        /// Same pattern as the datacenter-qualified move: the copy task is started on the server
        /// and the returned monitor tracks it under the label "Copy Datastore File".
        /// </summary>
        public static IProgressMonitor CopyDatastoreFile(
            string srcName, ManagedObjectReference srcDatacenter,
            string dstName, ManagedObjectReference dstDatacenter,
            bool force, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimHostManager::CopyDatastoreFile");
            try
            {
                using(VimConnector conn = new VimConnector(info, "4.0"))
                {
                    ManagedObjectReference mor = VimServiceFacade.CopyDatastoreFile_Task(
                        conn, srcName, srcDatacenter, dstName, dstDatacenter, force);
                    return new TaskProgressMonitor(mor, "Copy Datastore File", info);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimHostManager::CopyDatastoreFile");
            }
        }
        
        /// <summary>
        /// Starts a server-side delete of the named file in the given datacenter and returns a
        /// monitor for it without waiting.
        /// </summary>
        public static IProgressMonitor DeleteDatastoreFile(
            string name, ManagedObjectReference datacenter,
            WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimHostManager::DeleteDatastoreFile");
            try
            {
                using (VimConnector conn = new VimConnector(info, "4.0"))
                {
                    ManagedObjectReference mor = VimServiceFacade.DeleteDatastoreFile_Task(conn, name, datacenter);
                    return new TaskProgressMonitor(mor, "Delete Datastore File", info);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimHostManager::DeleteDatastoreFile");
            }
        }

        /// <summary>
        /// Overload without datacenters: it passes null for both the source and the destination
        /// datacenter to the same facade call.
        /// </summary>
        public static IProgressMonitor MoveDatastoreFile(string srcName, string dstName,
            bool force, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimHostManager::MoveDatastoreFile");
            try
            {
                using (VimConnector conn = new VimConnector(info, "4.0"))
                {
                    ManagedObjectReference mor = VimServiceFacade.MoveDatastoreFile_Task(
                        conn, srcName, null, dstName, null, force);
                    return new TaskProgressMonitor(mor, "Move Datastore File", info);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimHostManager::MoveDatastoreFile");
            }
        }

        /// <summary>
        /// Overload without datacenters: it passes null for both datacenters, otherwise matching
        /// the datacenter-qualified copy.
        /// </summary>
        public static IProgressMonitor CopyDatastoreFile(string srcName, string dstName,
            bool force, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimHostManager::CopyDatastoreFile");
            try
            {
                using (VimConnector conn = new VimConnector(info, "4.0"))
                {
                    ManagedObjectReference mor = VimServiceFacade.CopyDatastoreFile_Task(
                        conn, srcName, null, dstName, null, force);
                    return new TaskProgressMonitor(mor, "Copy Datastore File", info);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimHostManager::CopyDatastoreFile");
            }
        }

        /// <summary>
        /// Overload without a datacenter: it passes null as the datacenter to the same delete call.
        /// </summary>
        public static IProgressMonitor DeleteDatastoreFile(string name, WebServiceConnectionDTO info)
        {
            Logger.Get().EnterMethod("VimHostManager::DeleteDatastoreFile");
            try
            {
                using (VimConnector conn = new VimConnector(info, "4.0"))
                {
                    ManagedObjectReference mor = VimServiceFacade.DeleteDatastoreFile_Task(conn, name, null);
                    return new TaskProgressMonitor(mor, "Delete Datastore File", info);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("VimHostManager::DeleteDatastoreFile");
            }
        }
    }
}
