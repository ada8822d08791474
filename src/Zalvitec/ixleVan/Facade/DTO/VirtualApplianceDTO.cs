/*
 * Three related DTOs. VirtualApplianceDTO describes an appliance together with its per-host
 * connection records. VirtualApplianceConnectionDTO describes one host link.
 * VirtualApplianceConfigDTO wraps an appliance for configuration and pairs it with a fresh
 * VADeploymentDTO. Each ToString reports only whether a password is supplied, never its text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Common.DTO;

namespace Zalvitec.ixleVan.Facade.DTO
{
	[Serializable()]
	public class VirtualApplianceDTO : DTOBase
	{
        public Guid VirtualApplianceId { get; set; }
        public string VirtualApplianceUUID { get; set; }
        public string Name { get; set; }
        public string ShellUser { get; set; }
        public string ShellPassword { get; set; }
        public string RootPassword { get; set; }
        public List<VirtualApplianceConnectionDTO> VAConnections { get; set; }
        public bool IsDeleted { get; set; }
        public string IPAddressOverride { get; set; }
        public bool ClusterDefault { get; set; }

		public override string ToString()
		{
			// A null connection list prints as empty. Each connection is shown through its own
			// ToString inside brackets and joined with commas, as in [[a],[b]]. IPAddressOverride
			// and ClusterDefault are not included.
			return base.ToString() + " " + String.Format("VirtualApplianceId: {0} VirtualApplianceUUID: {1} Name: {2} ShellUser: {3} ShellPasswordSupplied: {4} RootPasswordSupplied: {5} VAConnections: [{6}] IsDeleted: {7}", VirtualApplianceId, VirtualApplianceUUID, Name, ShellUser, !String.IsNullOrEmpty(ShellPassword), !String.IsNullOrEmpty(RootPassword), String.Join(",",(VAConnections ?? new List<VirtualApplianceConnectionDTO>()).Select(each=>String.Format("[{0}]", each)).ToArray()), IsDeleted);
		}
	}

    [Serializable()]
    public class VirtualApplianceConnectionDTO : DTOBase
    {
        public Guid VirtualApplianceId { get; set; }
        public string HostName { get; set; }
        public string HostMorefId { get; set; }
        public bool IsDeleted { get; set; }

		public override string ToString()
		{
			return base.ToString() + " " + String.Format("VirtualApplianceId: {0} HostName: {1} IsDeleted: {2}", VirtualApplianceId, HostName, IsDeleted);
		}
    }

    [Serializable()]
    public class VirtualApplianceConfigDTO : DTOBase
    {
        /// <summary>
        /// Set only by the one-argument constructor. After the parameterless constructor it stays
        /// null, so VirtualApplianceConfigID throws and ToString prints an empty appliance part.
        /// </summary>
        private VirtualApplianceDTO _dto;

        public string VirtualApplianceConfigID
        {
            get { return _dto.ID.ToString(); }
        }

        public string VAName { get; set; }
        public string IPAdress { get; set; }
        public string HostName { get; set; }
        public string HostType { get; set; }
        public string RootPassword { get; set; }
        public VirtualApplianceDTO VirtualApplianceDTO
        {
            get { return _dto; }
        }

        public bool IPAddressOverriden { get; set; }
        public bool ClusterDefault { get; set; }

        public VADeploymentDTO VADeploymentDTO { get; set; }

        /// <summary>
        /// vaDTO must be non-null. VAName is copied once, so later changes to vaDTO.Name are not
        /// reflected.
        /// </summary>
        public VirtualApplianceConfigDTO(VirtualApplianceDTO vaDTO)
        {
            _dto = vaDTO;
            VAName = _dto.Name;
            VADeploymentDTO = new VADeploymentDTO();
        }

        public VirtualApplianceConfigDTO()
        {
        }

		public override string ToString()
		{
            // Includes the wrapped appliance's ToString, so its connections appear as well.
            return base.ToString() + " " + String.Format("VAName: {0} IPAdress: {1} HostName: {2} HostType: {3} RootPasswordSupplied: {4} VirtualApplianceDTO: [{5}]", VAName, IPAdress, HostName, HostType, !String.IsNullOrEmpty(RootPassword), VirtualApplianceDTO);
        }
    }
}
