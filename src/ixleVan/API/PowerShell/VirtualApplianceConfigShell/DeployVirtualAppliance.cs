/*
 * Implements Install-VirtualAppliance. It collects the appliance's placement, sizing, credentials
 * and network settings as parameters and passes them in one DeployVirtualAppliance service call.
 * It then either writes the returned deployment ID or, with -VADeployStatus, polls the deployment
 * status until it reports Completed. The ID written in the first case is the value the polling
 * passes to GetVirtualApplianceDeploymentStatus, the same call
 * Get-VirtualApplianceDeploymentStatus makes, so the status can also be checked later. Failures
 * from the call or the polling, including a status of "error", are caught and written as
 * non-terminating errors.
 */
using System;
using System.IO;
using System.Management.Automation;
using System.Threading;
using ixleVan.API.PowerShell.vAPIService;
using VirtualApplianceDeployment = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeployment;
using VirtualApplianceDeploymentStatus = ixleVan.API.Services.VirtualApplianceService.VirtualApplianceDeploymentStatus;

namespace ixleVan.API.PowerShell.VirtualApplianceConfigShell
{
    [Cmdlet(VerbsLifecycle.Install, "VirtualAppliance", SupportsShouldProcess = true)]
    public class DeployVirtualAppliance : Cmdlet
    {
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The VirtualAppliance name")]
        public string VAName { get; set; }
       
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 1, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The host to associate the VirtualAppliance")]
        public HostEntity SelectedHost { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(Position = 2, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "The path to the local OVF ")]
        public string OVFLocation { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(Position = 3, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Should the OVF be downloaded? ")]
        public Boolean DownloadOVF { get; set; }

        /// <summary>
        /// Optional; when it is omitted, null is passed to the service.
        /// </summary>
        [Parameter(Position = 4, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "IP Address to use for the VirtualAppliance instead of the one retrieved from the Virtual Center API.")]
        public string IPAddressOverride { get; set; }

        /// <summary>
        /// False unless given. Although its position here is 5, it is passed as the last argument
        /// of the service call.
        /// </summary>
        [Parameter(Position = 5, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "If the selected host belongs to a cluster,share the VirtualAppliance among all hosts in the cluster.")]
        public Boolean ClusterDefault { get; set; }

        [Parameter(Position = 6, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Allocate CPU.")]
        public int CPUAllocation { get; set; }

        [Parameter(Position = 7, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Assign memory in MB.")]
        public long MemorySizeInMB { get; set; }

        [Parameter(Position = 8, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Select a datastore for the VirtualAppliance.")]
        public Datastore VADatastore { get; set; }

        [Parameter(Position = 9, Mandatory = true, ValueFromPipelineByPropertyName = true, HelpMessage = "Select a network for the VirtualAppliance.")]
        public Network NetworkEntity { get; set; }

        [Parameter(Position = 10, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Select a datastore for the ScratchDisk.")]
        public Datastore ScratchDiskDatastore { get; set; }

        [Parameter(Position = 11, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Assign ScratchDisk in KB.")]
        public long ScratchDiskSizeInKB { get; set; }

        /// <summary>
        /// Passed through as null when omitted.
        /// </summary>
        [Parameter(Position = 12, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "New password for virtualAppliance,if this is not mentioned, Original password (<default-password>) is used")]
        public string NewPassword { get; set; }

        [Parameter(Position = 13, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Use VirtualAppliance for Linux FLR.")]
        public Boolean UseVAForLFLR { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(Position = 14, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Power On VirtualAppliance after deployment complete")]
        public Boolean PowerOnVA { get; set; }

        /// <summary>
        /// Chooses the output: false writes only the deployment ID, while true blocks in the
        /// polling loop below until the status is Completed or "error".
        /// </summary>
        [Parameter(Position = 15, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Retrieves VA deployment status if set to true .Defaults to false if the parameter is not passed in.")]
        [ValidateNotNullOrEmpty]
        public Boolean VADeployStatus { get; set; }

        /// <summary>
        /// Defaults to true through the constructor, unlike the other Boolean parameters, which
        /// default to false.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 16, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Specify use of DHCP to set IP address. If false, StaticIP, NetMask, Gateway and PrimaryDNS must be specified.")]
        public Boolean UseDHCP { get; set; }

        /// <summary>
        /// Passed straight through to the service, as null when omitted.
        /// </summary>
        [Parameter(Position = 17, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Net mask for use with the VA's static IP address. Required if UseDHCP is false.")]
        [ValidateNotNullOrEmpty]
        public string NetMask { get; set; }

        [Parameter(Position = 18, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Static IP Address for the VA. Required if UseStaticIP is true.")]
        [ValidateNotNullOrEmpty]
        public string StaticIP { get; set; }

        [Parameter(Position = 19, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Optional gateway address for VA.")]
        public string GateWay { get; set; }

        [ValidateNotNullOrEmpty]
        [Parameter(Position = 20, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Specify use of a static DNS setup. If true, PrimaryDNS must be specified.")]
        public Boolean UseStaticDNS { get; set; }

        [Parameter(Position = 21, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Mandatory address of primary DNS server for VA. Required if UseStaticDNS is true.")]
        [ValidateNotNullOrEmpty]
        public string PrimaryDNS { get; set; }

        [Parameter(Position = 22, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Optional address of secondary DNS server for VA.")]
        public string SecondaryDNS { get; set; }

        [Parameter(Position = 23, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Optional Local domain name for DNS resolver on VA. See linux man page for resolv.conf for more info.")]
        public string Domain { get; set; }

        [Parameter(Position = 24, Mandatory = false, ValueFromPipelineByPropertyName = true, HelpMessage = "Optional Search list for host-name lookup for DNS on VA. See linux man page for resolv.conf for more info.")]
        public string Search { get; set; }
        public DeployVirtualAppliance()
        {
            // Set before parameter binding, so UseDHCP stays true unless -UseDHCP:$false is
            // passed.
            UseDHCP = true;
        }

        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("DeployVirtualAppliance::ProcessRecord");
                IVAPIHost s = VAPIHostClientFactory.Create();
                // Declining or using -WhatIf returns before any deployment. Because the client was
                // already created above, endpoint configuration errors still surface.
                if (!ShouldProcess(VAName))
                {
                    return;
                }

                PSLogger.Instance.Logger.WriteDebug("Issuing DeployVirtualAppliance Call.");

                // The arguments are positional and follow the service method's signature, not the
                // Position numbers above. DownloadOVF comes before OVFLocation, the network
                // settings go in the order UseStaticDNS, StaticIP, NetMask, GateWay, UseDHCP, and
                // ClusterDefault is last.
                VirtualApplianceDeployment vaResult = s.DeployVirtualAppliance(
                    VAName, SelectedHost, DownloadOVF, OVFLocation, IPAddressOverride, 
                    CPUAllocation, MemorySizeInMB, VADatastore, NetworkEntity, ScratchDiskDatastore, 
                    ScratchDiskSizeInKB, NewPassword, UseVAForLFLR, PowerOnVA, UseStaticDNS, StaticIP, NetMask, GateWay, UseDHCP, PrimaryDNS, SecondaryDNS, Domain,Search,ClusterDefault);

                

                // aka user asked for status
                if (VADeployStatus)
                {
                    // query on Deployment status until its done one way or other
                    VirtualApplianceDeploymentStatus returnStatus = s.GetVirtualApplianceDeploymentStatus(vaResult.DeploymentID);
                    // Each pass writes the current status, waits 15 seconds, writes a progress
                    // line and an empty string, waits another 15 seconds, and fetches again. For
                    // example, a deployment that first reports Completed on the third fetch spends
                    // about 60 seconds sleeping. The loop ends only on the exact string
                    // "Completed".
                    do
                    {
                        // The comparison is case-sensitive, so only the exact value "error" leads
                        // to the throw below.
                        if (returnStatus.Status != "error")
                        {
                            WriteObject(returnStatus, true);
                            Thread.Sleep(15000);
                            WriteObject("Retrieving VirtualAppliance deployment status..");
                            WriteObject(string.Empty);
                            Thread.Sleep(15000);
                            returnStatus = s.GetVirtualApplianceDeploymentStatus(vaResult.DeploymentID);
                        }
                        else
                        {
                            // Thrown to leave the loop; the catch block writes it as an error
                            // record carrying the service's message. A refetched "error" status is
                            // caught here on the next pass, because the loop condition tests only
                            // for Completed.
                            throw new Exception(returnStatus.ErrorMessage);
                        }
                    }
                    while (returnStatus.Status != "Completed");
                    // Reached only after the loop has seen Completed, so this writes the status
                    // that ended the loop.
                    if (returnStatus.Status == "Completed")
                    {
                        WriteObject(returnStatus, true);
                    }
                } 
                else
                { // user just wants deployment ID
                    // Written with enumeration on; a single ID is emitted as one object.
                    WriteObject(vaResult.DeploymentID, true);
                }
               
                
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);

                // Every failure gets error id "0" and category InvalidOperation; the exception
                // message carries the detail.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));

            }
            finally
            {
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("DeployVirtualAppliance::ProcessRecord");
            }
        }
    }
}
