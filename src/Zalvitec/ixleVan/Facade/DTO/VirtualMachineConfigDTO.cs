using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class VirtualMachineConfigDTO : VirtualizationDTO
    {
        public string VirtualMachineIdentifier { get; set; }

        public string Description { get; set; }

        public int NumberOfCpus { get; set; }

        public string GuestFullName { get; set; }

        public DateTime LastModified { get; set; }

        public bool IsTemplate { get; set; }
    }
}
