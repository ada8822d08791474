/*
 * Implements Get-InventoryEntity. It maps a case-insensitive type name to an EntityType, can wait
 * for an inventory refresh to finish, and writes each entity the service returns to the pipeline.
 * BeginProcessing turns on the logging client once per invocation. ProcessRecord then runs for
 * each input record: it creates a service client through the factory and disposes of it in the
 * finally block. A bad type name becomes a non-terminating InvalidArgument error and any other
 * failure a non-terminating InvalidOperation error, so later pipeline records are still processed.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using Zalvitec.Logging;
using System.IO;
using System.ServiceModel;
using System.Threading;

namespace ixleVan.API.PowerShell.InventoryShell
{
    [Cmdlet(VerbsCommon.Get, "InventoryEntity", SupportsShouldProcess = true)]
	public class GetInventoryEntities : Cmdlet
	{
        /// <summary>
        /// Matched after ToUpper, so 'esxhost' and 'EsxHost' both select EsxHost; when left null,
        /// all types are requested.
        /// </summary>
        [Parameter(Position = 0, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "Inventory entity type:All, ClusterComputeResource, ComputeResource, DataCenter, EsxHost, Folder, ResourcePool, VirtualCenter, VirtualMachine, VirtualApp")]
		public string Type { get; set; }

        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true
            , HelpMessage = "If set to true, the call will block if inventory is being refreshed until it's done.  Possible timeout may occur on large inventory sets.")]
        public bool Block { get; set; }

        protected override void BeginProcessing()
        {
            base.BeginProcessing();

            /* SmartInspect */
            Gurock.SmartInspect.SiAuto.Si.Enabled = true;
            // Sends the logging output over a TCP connection and is set before ProcessRecord, so
            // the EnterMethod and LeaveMethod calls there are captured.
            Gurock.SmartInspect.SiAuto.Si.Connections = "tcp()";
        }

		protected override void ProcessRecord()
		{
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetInventoryEntities::ProcessRecord");

                // Setting the bound property itself means the error target recorded in the
                // ArgumentException handler is 'ALL' rather than null.
                if (Type == null)
                {
                    Type = "ALL";
                }

                EntityType entityType;
                switch (Type.ToUpper())
                {
                    case "CLUSTERCOMPUTERESOURCE":
                        entityType = EntityType.ClusterComputeResource;
                        break;

                    case "COMPUTERESOURCE":
                        entityType = EntityType.ComputeResource;
                        break;

                    case "DATACENTER":
                        entityType = EntityType.DataCenter;
                        break;

                    case "ESXHOST":
                        entityType = EntityType.EsxHost;
                        break;

                    case "FOLDER":
                        entityType = EntityType.Folder;
                        break;

                    case "RESOURCEPOOL":
                        entityType = EntityType.ResourcePool;
                        break;

                    case "VIRTUALCENTER":
                        entityType = EntityType.VirtualCenter;
                        break;

                    case "VIRTUALMACHINE":
                        entityType = EntityType.VirtualMachine;
                        break;

                    case "VIRTUALAPP":
                        entityType = EntityType.VirtualApp;
                        break;

                    case "PHYSICALMACHINE":
                        entityType = EntityType.Physical;
                        break;
                    case "ALL":
                        entityType = EntityType.All;
                        break;

                    // Any unmatched name, including an empty string, ends up here, before any
                    // service client is created. The handler below turns it into an
                    // InvalidArgument error.
                    default:
                        throw new ArgumentException("Specified type is not supported.  Valid types are:All, ClusterComputeResource, ComputeResource, DataCenter, EsxHost, Folder, ResourcePool, VirtualCenter, VirtualMachine or VirtualApp");
                }

                IVAPIHost client = VAPIHostClientFactory.Create();
                PSLogger.Instance.Logger.WriteDebug("Issuing IsInventoryRefreshing Call.");

                // Polls every 1.5 seconds while the service reports a refresh in progress. With
                // Block false, the entities are fetched at once whatever the refresh state.
                if (Block)
                {
                    while (client.IsInventoryRefreshing())
                    {
                        Thread.Sleep(1500);
                    }
                }

                PSLogger.Instance.Logger.WriteDebug("Issuing GetInventoryEntityByType Call.");
                Entity[] entities = client.GetInventoryEntitiesByType(entityType);

                foreach (Entity entity in entities)
                {
                    // With enumerateCollection set to true, an entity that is itself enumerable
                    // has its items written one by one.
                    WriteObject(entity, true);
                }
            }
            catch (ArgumentException ae)
            {
                PSLogger.Instance.Logger.WriteDebug(ae.Message);
                WriteError(new ErrorRecord(ae, "0", ErrorCategory.InvalidArgument, Type));
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "1", ErrorCategory.InvalidOperation, this));              
            }
            finally
            {
                // Runs after success and after either error path, so the factory's client is
                // released for each record.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetInventoryEntities::ProcessRecord");
            }
        }
	}
}
