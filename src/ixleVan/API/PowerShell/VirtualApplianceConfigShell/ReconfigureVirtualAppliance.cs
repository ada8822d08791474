/*
 * Implements Update-VirtualApplianceConfiguration. It takes an existing appliance configuration
 * object plus new sizing, scratch disk, password and cluster settings, and sends them in one
 * UpdateVirtualApplianceConfiguration call. It then either writes the returned deployment ID or,
 * with -VAReconfigurationStatus, polls GetVirtualApplianceDeploymentStatus until the status is
 * Completed. A reconfiguration is tracked through the same deployment ID and status types as a new
 * deployment.
 */
using System;
using System.Management.Automation;
using ixleVan.API.PowerShell.vAPIService;
using VirtualApplianceConfig = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceConfig;
using VirtualApplianceDeployment = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeployment;
using VirtualApplianceDeploymentStatus = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeploymentStatus;

namespace ixleVan.API.PowerShell.VirtualApplianceConfigShell
{
    [Cmdlet(VerbsData.Update, "VirtualApplianceConfiguration", SupportsShouldProcess = true)]
    public class ReconfigureVirtualAppliance : Cmdlet
    {

        /// <summary>
        /// Position numbering starts at 1 here. The object's VAName is shown as the ShouldProcess
        /// target.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The VM Entity to reconfigure")]
        public VirtualApplianceConfig VirtualApplianceEntity { get; set; }

        [Parameter(Position = 2, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "IP Address to use for the VirtualAppliance instead of the one retrieved from the Virtual Center API.")]
        public string IPAddressOverride { get; set; }

        [Parameter(Position = 3, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "If the selected host belongs to a cluster,share the VirtualAppliance among all hosts in the cluster.")]
        public Boolean ClusterDefault { get; set; }

        /// <summary>
        /// Omitted numeric settings keep their default of 0, and that 0 is sent to the service
        /// unchanged; the same holds for MemorySizeInMB and ScratchDiskSizeInKB.
        /// </summary>
        [Parameter(Position = 4, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Allocate CPU.")]
        public int CPUAllocation { get; set; }

        [Parameter(Position = 5, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Assign memory in MB.")]
        public long MemorySizeInMB { get; set; }

        [Parameter(Position = 6, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Select a datastore for the ScratchDisk.")]
        public Datastore ScratchDiskDatastore { get; set; }

        [Parameter(Position = 7, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Assign ScratchDisk in KB.")]
        public long ScratchDiskSizeInKB { get; set; }

        [Parameter(Position = 8, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "New password for virtualAppliance,if this is not specified, the password will will remain unchanged")]
        public string NewPassword { get; set; }

        [Parameter(Position = 9, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Use VirtualAppliance for Linux FLR.")]
        public Boolean UseVAForLFLR { get; set; }

        /// <summary>
        /// False unless given; it is passed as the last argument of the service call.
        /// </summary>
        [Parameter(Position = 10, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "If set to true, deletes the scratch disk. Default value is false.")]
        public Boolean DeleteScratchDisk { get; set; }

        /// <summary>
        /// False unless given, in which case only the deployment ID is written and no polling
        /// happens.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 11, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Retrieves VA deployment status if set to true .Defaults to false if the parameter is not passed in.")]
        public Boolean VAReconfigurationStatus { get; set; }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("ReconfigureVirtualAppliance::ProcessRecord");
                IVAPIHost s = VAPIHostClientFactory.Create();

                // Declining or using -WhatIf returns before the update, but after the client has
                // been created.
                if (!ShouldProcess(VirtualApplianceEntity.VAName, "Update virtual appliance configuration"))
                {
                    return;
                }

                PSLogger.Instance.Logger.WriteDebug("Issuing ReconfigureVirtualAppliance Call.");

                // The arguments are positional and follow the service signature: entity, IP
                // override, ClusterDefault, CPU, memory, scratch disk datastore and size,
                // password, UseVAForLFLR, DeleteScratchDisk.
                VirtualApplianceDeployment vaResult = s.UpdateVirtualApplianceConfiguration(VirtualApplianceEntity, IPAddressOverride, ClusterDefault, CPUAllocation, MemorySizeInMB, ScratchDiskDatastore, ScratchDiskSizeInKB, NewPassword, UseVAForLFLR, DeleteScratchDisk);
           
                // aka user asked for status
                if (VAReconfigurationStatus)
                {
                    // Fetched once before the loop so the first pass has a status to test.
                    VirtualApplianceDeploymentStatus returnStatus = s.GetVirtualApplianceDeploymentStatus(vaResult.DeploymentID);
                    // query on Deployment status until its done one way or other
                    do
                    {
                        // The error test runs before the status is written, so an "error" status
                        // is never output as an object. The exception goes to the catch block and
                        // becomes an error record.
                        if (returnStatus.Status == "error")
                        {
                            throw new Exception(returnStatus.ErrorMessage);
                        }
                        WriteObject(returnStatus, true);
                        // Each pass sleeps 10 seconds twice, 20 seconds in all, and the loop test
                        // comes after the refetch, so even a status already Completed on the first
                        // fetch goes through one pass. For example, Running followed by Completed
                        // outputs Running, the progress line, an empty string, and after 20
                        // seconds Completed.
                        System.Threading.Thread.Sleep(10000);
                        WriteObject("Retrieving Virtual Appliance configuratuion status..");
                        WriteObject(string.Empty);
                        System.Threading.Thread.Sleep(10000);
                        returnStatus = s.GetVirtualApplianceDeploymentStatus(vaResult.DeploymentID);
                    }
                    while (returnStatus.Status != "Completed");
                    // Holds whenever the loop has ended, so this writes the Completed status that
                    // stopped it.
                    if (returnStatus.Status == "Completed")
                    {
                        WriteObject(returnStatus, true);
                    }
                }
                else
                { // user just wants deployment ID
                    // Without the status switch only the ID is written; it can be given later to
                    // Get-VirtualApplianceReconfigStatus as its Id.
                    WriteObject(vaResult.DeploymentID, true);
                }

            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);

                // Every failure, including a thrown "error" status, gets error id "0" and category
                // InvalidOperation.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("ReconfigureVirtualAppliance::ProcessRecord");
            }
        }
    }
}
