/*
 * Defines two PowerShell cmdlets that send update requests to a host service.
 * Update-GlobalTransportFailover turns transport names into ranked TransportType records, and
 * Update-VirtualAppliance checks its password and IP-override arguments before passing appliance
 * IDs on. In each ProcessRecord the steps run in this order: validate, create a client with
 * VAPIHostClientFactory.Create, ask ShouldProcess, then call the host. Any exception is reported
 * as a non-terminating ErrorRecord. The finally block disposes the factory on every path,
 * including the early return when ShouldProcess declines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Management.Automation;
using System.Net;
using System.Xml.Serialization;
using ixleVan.API.PowerShell.vAPIService;
using VirtualAppliance = ixleVan.API.Services.VirtualApplianceService.VirtualAppliance;
using TransportType = ixleVan.API.PowerShell.vAPIService.TransportType;

namespace ixleVan.API.PowerShell.VirtualApplianceConfigShell
{
    #region Update-GlobalTransportFailover

    /// <summary>
    /// Update a global transport failover
    /// </summary>
    [System.Management.Automation.Cmdlet(VerbsData.Update, "GlobalTransportFailover", SupportsShouldProcess = true)]
    public class UpdateGlobalTransportFailover : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// Transport type. Value can be "VA-HotAdd", "VA-Network", "COS"
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, HelpMessage = "Transport Type. Value can be VA-HotAdd, VA-Network, COS")]
        public List<string> TransportFailover { get; set; }

        /// <summary>
        /// Runs once for each pipeline input, so each record builds its own list, opens its own
        /// client and disposes it.
        /// </summary>
        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("GetTransportFailover::ProcessRecord");

                // Create our IVAPIHost client instance
                IVAPIHost host = VAPIHostClientFactory.Create();

                // Create our TransportList
                List<TransportType> transportList = new List<TransportType>();

                // Query the TransportIDs
                var counter = 0;
                // Each entry's rank is its position in the list, and ToUpper makes the name match
                // case-insensitive. For example, ["COS", "va-hotadd"] becomes COS with rank 0 and
                // id 2, then VA-HotAdd with rank 1 and id 0.
                foreach (var transport in TransportFailover)
                {
                    var x = new TransportType();
                    x.Rank = counter;
                    switch (transport.ToUpper())
                    {
                        case "VA-HOTADD":
                            x.TransportTypeId = 0;
                            break;
                        case "VA-NETWORK":
                            x.TransportTypeId = 1;
                            break;
                        case "COS":
                            x.TransportTypeId = 2;
                            break;
                        default:
                            // counter equals the current index here, so the message names the
                            // rejected entry. Throwing at this point stops the loop before the
                            // host is called, so a list with a bad entry sends nothing.
                            throw new ArgumentException(string.Format(
                                "{0} type is not supported.  Valid types are VA-HotAdd, VA-Network, COS",
                                TransportFailover[counter]));
                    }
                    transportList.Add(x);
                    counter++;
                }

                // Debug Information
                PSLogger.Instance.Logger.WriteDebug("Issuing GetTransportFailover Call.");

                // TransportType[] UpdateGlobalTransportFailover(TransportType[] transportTypes)
                if (!ShouldProcess(string.Join(", ", TransportFailover.ToArray()), "Update GlobalTransportFailover")) return;
                // The host returns an array of TransportType records, and each one is written to
                // the pipeline.
                var transportFailover = host.UpdateGlobalTransportFailover(transportList.ToArray());
                foreach (var tf in transportFailover)
                {
                    // Passing true for enumerateCollection means that if an element is itself a
                    // collection, its items are emitted one by one.
                    WriteObject(tf, true);
                }
            }
            catch (Exception ex)
            {
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                // WriteError does not end the pipeline, so later input records are still processed
                // after one fails.
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                // Runs after the host call, after an exception, and after the ShouldProcess
                // return, so the client made at the start of this record is always released.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("GetTransportFailover::ProcessRecord");
            }
        }

    }

    #endregion

    #region Update-VirtualAppliance

    /// <summary>
    /// Updates an existing Virtual Appliance
    /// </summary>
    [System.Management.Automation.Cmdlet(VerbsData.Update, "VirtualAppliance", SupportsShouldProcess = true)]
    public class UpdateVirtualAppliance : System.Management.Automation.Cmdlet
    {
        /// <summary>
        /// Pipeline parameter that takes a list of virtual appliance ids
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipelineByPropertyName = true,
            HelpMessage = "VA ID")]
        public List<string> VAId { get; set; }

        /// <summary>
        /// The root Password for the virtual appliance.
        /// </summary>
        [Parameter(Position = 1, Mandatory = false, ValueFromPipelineByPropertyName = true,
            HelpMessage = "Root Password")]
        public string RootPassword { get; set; }

        /// <summary>
        /// An IP Address for the virtual appliance to use instead of the one retrieved from the vCenter API. Note, if this is set, you can only specify one value for -VAId.
        /// </summary>
        [Parameter(Position = 2, Mandatory = false, ValueFromPipelineByPropertyName = true,
            HelpMessage = "IP Address to use for the VirtualAppliance instead of the one retrieved from the Virtual Center API..")]
        public string IPAddressOverride { get; set; }


        protected override void ProcessRecord()
        {
            try
            {
                PSLogger.Instance.Logger.EnterMethod("UpdateVirtualAppliance::ProcessRecord");

                // These are null checks only, so an empty-string password or override is enough to
                // pass this check.
                if (RootPassword == null && IPAddressOverride == null)
                {
                    throw new ArgumentException("You must have either 'RootPassword' or 'IPAddressOverride' populated.");
                }
                if (!String.IsNullOrEmpty(IPAddressOverride) && VAId.Count > 1)
                {
                    throw new ArgumentException("You cannot have multiple Virtual Appliance's specified when setting 'IPAddressOverride'.");
                }

                // Create our IVAPIHost client instance
                IVAPIHost host = VAPIHostClientFactory.Create();

                // Debug Information
                PSLogger.Instance.Logger.WriteDebug("Issuing UpdateVirtualAppliance Call.");

                // void UpdateVirtualApplianceAndOverrideIP(String[] virtualApplianceIdCollection, string rootPass, string ipAddressOverride)
                if (!ShouldProcess(string.Join(", ", VAId.ToArray()), "Update VirtualAppliance")) return;
                // RootPassword or IPAddressOverride may still be null here, and each is passed to
                // the host as it is.
                host.UpdateVirtualApplianceAndOverrideIP(VAId.ToArray(), RootPassword, IPAddressOverride);
            }
            catch (Exception ex)
            {
                // Only the message is logged, while the full exception is kept in the ErrorRecord
                // below.
                PSLogger.Instance.Logger.WriteDebug(ex.Message);
                WriteError(new ErrorRecord(ex, "0", ErrorCategory.InvalidOperation, this));
            }
            finally
            {
                // Releases the client even when validation threw before Create was called.
                VAPIHostClientFactory.Dispose();
                PSLogger.Instance.Logger.LeaveMethod("UpdateVirtualAppliance::ProcessRecord");
            }
        }
    }
    #endregion

}
