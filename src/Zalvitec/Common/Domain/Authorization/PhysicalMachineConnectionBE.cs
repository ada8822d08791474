/*
 * Connection entity for physical machines; it adds a GetDTOCopy typed as
 * PhysicalMachineConnectionDTO, built from the base class's serialization clone of the active DTO.
 */
namespace Zalvitec.Common.Domain.Authorization {
    using Zalvitec.Common.DTO.Authorization;

    internal class PhysicalMachineConnectionBE : ConnectionBE, IPhysicalMachineConnectionBE {
        #region Constructors

        protected internal PhysicalMachineConnectionBE(PhysicalMachineConnectionDTO dto)
            : base(dto) {
        }

        #endregion

        #region IPhysicalMachineConnectionBE Members

        public PhysicalMachineConnectionDTO GetDTOCopy() {
            return GetActiveDTOBaseCopy() as PhysicalMachineConnectionDTO;
        }

        #endregion
    }
}
