/*
 * Two data contracts for appliance deployment: a handle holding only the deployment's Guid, and a
 * status snapshot with last update time, status and task text, error message and integer progress.
 * IsReference makes the serializer keep object identity for both.
 */
using System;
using System.Runtime.Serialization;

namespace ixleVan.API.Services.VirtualApplianceService
{
    [DataContract(IsReference = true)]
    public class VirtualApplianceDeployment
    {
        [DataMember]
        public Guid DeploymentID { get; set; }
    }

    [DataContract(IsReference = true)]
    public class VirtualApplianceDeploymentStatus
    {
        [DataMember]
        public DateTime LastUpdate { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string Task { get; set; }

        [DataMember]
        public string ErrorMessage { get; set; }
        
        [DataMember]
        public int Progress { get; set; }
    }
}
