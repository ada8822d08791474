/*
 * Helpers for replication job templates: they format the ranked transport failover chain as text,
 * tell whether a virtual-appliance transport is chosen, and fill in the source and target virtual
 * appliance for the chosen hosts. Several methods change the template they are given:
 * GetTransportFailoverString sorts its transport list and rewrites entry names, and
 * CheckVirtualAppliance writes host names, appliance IDs and appliance names. Appliance lookups go
 * through the passed-in appliance and inventory providers, trying the host name first, then the
 * host's IPv4 service console addresses, then the parent cluster's default appliance.
 */
using System;
using System.Linq;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.Common
{
    public static class VaTransportFailoverSummary
    {
        /// <summary>
        /// Returns an empty string for an empty list. Otherwise it sorts the list in place and
        /// joins each ranked entry's readable description with " -&gt; ". Unranked entries are
        /// skipped but stay in the list. Example: ranked entries whose descriptions are A and B,
        /// plus one unranked entry, give "A -&gt; B".
        /// </summary>
        public static string GetTransportFailoverString(ReplicationJobTemplateDTO replicationJobTemplate)
        {
            if (replicationJobTemplate.TransportFailoverList.Count <= 0)
                return string.Empty;

            // The DTOs' sort order sets the order of the chain, and callers see the reordered list
            // afterward.
            replicationJobTemplate.TransportFailoverList.Sort();

            string transportString = string.Empty;
            if (IsTechnologyTypeHybrid(replicationJobTemplate))
            {
                transportString = ReadableDescriptionAttribute.GetDescription(TransportTypes.VaBasedNetwork);
                // In the hybrid case only the VaBasedNetwork entry is kept in the template's list,
                // and the result is that one description.
                replicationJobTemplate.TransportFailoverList.RemoveAll(transportTypeDto => !transportTypeDto.TransportTypeId.Equals((byte)TransportTypes.VaBasedNetwork));
            }
            else
            {
                foreach (var transportTypeDto in replicationJobTemplate.TransportFailoverList.Where(item => item.Rank.HasValue))
                {
                    // Overwrites the stored Name with the description of the transport type, so
                    // any earlier name is lost.
                    transportTypeDto.Name = ReadableDescriptionAttribute.GetDescription((TransportTypes)transportTypeDto.TransportTypeId);
                    // The first name goes in without a separator, and each later name is prefixed
                    // with the arrow. Names are trimmed before joining.
                    transportString += transportString == string.Empty ? transportTypeDto.Name.Trim() : " -> " + transportTypeDto.Name.Trim();
                }
            }
            return transportString;
        }

        /// <summary>
        /// True only for Replication jobs that are not hybrid and have at least one ranked entry of
        /// VaBasedHotAtt or VaBasedNetwork. Other transport types and unranked entries are ignored.
        /// </summary>
        public static bool IsVaTypeSelected(ReplicationJobTemplateDTO replicationJobTemplate)
        {
            bool isVASelected = false;
            if (replicationJobTemplate.Type != JobTypes.Replication || IsTechnologyTypeHybrid(replicationJobTemplate))
                return false;

            foreach (var transportTypeDto in replicationJobTemplate.TransportFailoverList.Where(transportType=>transportType.Rank.HasValue))
            {
                switch ((TransportTypes)transportTypeDto.TransportTypeId)
                {
                    case TransportTypes.VaBasedHotAtt:
                    case TransportTypes.VaBasedNetwork:
                        isVASelected = true;
                        break;
                }
            }
            return isVASelected;
        }

        /// <summary>
        /// Because this returns false, GetTransportFailoverString always builds the ranked chain
        /// for a non-empty list, and IsVaTypeSelected depends only on job type and transports.
        /// </summary>
        public static bool IsTechnologyTypeHybrid(ReplicationJobTemplateDTO replicationJobTemplate)
        {
            return false; // this version's ReplicationTechnologyTypes has no hybrid replication
        }

        /// <summary>
        /// Resolves the source host's appliance first, then the target's. Each side is independent,
        /// and a null host leaves that side of the template untouched.
        /// </summary>
        public static void CheckVirtualAppliance(ReplicationJobTemplateDTO replicationJobTemplate, HostSystemNodeDTO sourceHostDto, HostSystemNodeDTO targetHostDto, 
            IVirtualApplianceProvider vaService, IInventoryProvider invService)
        {
            SetSourceHostVa(replicationJobTemplate, sourceHostDto, vaService, invService);
            
            SetTargetHostVa(replicationJobTemplate, targetHostDto, vaService, invService);
        }

        private static void SetTargetHostVa(ReplicationJobTemplateDTO replicationJobTemplate, HostSystemNodeDTO targetHostDto, IVirtualApplianceProvider vaService, IInventoryProvider invService)
        {
            // With no target host, there is nothing to set.
            if (targetHostDto == null)
                return;

            // first check to see if host has Va is possible
            var appliances = vaService.GetAllActiveVirtualAppliancesByHostName(targetHostDto.Name); 
            // A null or empty result from the name lookup moves on to the host's addresses.
            if (appliances == null || appliances.Count <= 0)
            {
                // check to see if one of the nic ip addresses has a va
                foreach (var ipAddress in targetHostDto.ServiceConsoleNicIPs.Where(ip => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork))
                {
                    // Only IPv4 service console addresses are tried, in list order and each as a
                    // string; the first one that yields appliances ends the loop.
                    appliances = vaService.GetAllActiveVirtualAppliancesByHostName(ipAddress.ToString());
                    if (appliances != null && appliances.Count > 0)
                    {
                        break;
                    }
                }
            }
            // still no va check to see if there is a default one at the cluster level
            if (appliances == null || appliances.Count == 0)
            {
                // The last fallback is the default appliance of the host's parent cluster. With no
                // cluster or no default, the target fields stay as they were.
                ClusterComputeResourceNodeDTO parentCluster = invService.GetParentCluster(targetHostDto);
                if (parentCluster != null)
                {
                    var virtualApplianceDto = vaService.GetDefaultVirtualApplianceForCluster(parentCluster);
                    if (virtualApplianceDto != null)
                    {
                        replicationJobTemplate.TargetHostName = targetHostDto.Name;
                        replicationJobTemplate.TargetVAId = virtualApplianceDto.VirtualApplianceId;
                        replicationJobTemplate.TargetVAName = virtualApplianceDto.Name;
                    }
                }
                // Returns here whether or not the cluster default was applied, so the code below
                // runs only when a per-host appliance was found.
                return;
            }

            // The host name is written together with the appliance, so TargetHostName changes only
            // when some appliance was found.
            replicationJobTemplate.TargetHostName = targetHostDto.Name;
            // When several appliances are found, the first ID is used. Example: the name lookup is
            // empty, the first IPv4 address is empty, and the second returns two IDs; the first of
            // those becomes TargetVAId.
            replicationJobTemplate.TargetVAId = appliances[0];
            // A second call fetches the appliance by that ID to get its display name.
            replicationJobTemplate.TargetVAName = vaService.GetVirtualApplianceById(appliances[0]).Name;
        }

        /// <summary>
        /// Uses the same lookup order as SetTargetHostVa, writing the Source fields instead.
        /// </summary>
        private static void SetSourceHostVa(ReplicationJobTemplateDTO replicationJobTemplate, HostSystemNodeDTO sourceHostDto, IVirtualApplianceProvider vaService, IInventoryProvider invService)
        {
            if (sourceHostDto == null)
                return;

            // first check to see if host has Va is possible
            var appliances = vaService.GetAllActiveVirtualAppliancesByHostName(sourceHostDto.Name); 
            if (appliances == null || appliances.Count <= 0)
            {
                // check to see if one of the nic ip addresses has a va
                foreach (var ipAddress in sourceHostDto.ServiceConsoleNicIPs.Where(ip => ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork))
                {
                    appliances = vaService.GetAllActiveVirtualAppliancesByHostName(ipAddress.ToString());
                    if (appliances != null && appliances.Count > 0)
                    {
                        break;
                    }
                }
            }
            // still no va check to see if there is a default one at the cluster level
            if (appliances == null || appliances.Count == 0)
            {
                // The cluster default is consulted only when neither the host name nor any IPv4
                // address found an appliance.
                ClusterComputeResourceNodeDTO parentCluster = invService.GetParentCluster(sourceHostDto);
                if (parentCluster != null)
                {
                    var virtualApplianceDto = vaService.GetDefaultVirtualApplianceForCluster(parentCluster);
                    if (virtualApplianceDto != null)
                    {
                        replicationJobTemplate.SourceHostName = sourceHostDto.Name;
                        replicationJobTemplate.SourceVAId = virtualApplianceDto.VirtualApplianceId;
                        replicationJobTemplate.SourceVAName = virtualApplianceDto.Name;
                    }
                }
                return;
            }

            // As on the target side, SourceHostName is set only when an appliance was found.
            replicationJobTemplate.SourceHostName = sourceHostDto.Name;
            replicationJobTemplate.SourceVAId = appliances[0];
            replicationJobTemplate.SourceVAName = vaService.GetVirtualApplianceById(appliances[0]).Name;
        }
    }
}
