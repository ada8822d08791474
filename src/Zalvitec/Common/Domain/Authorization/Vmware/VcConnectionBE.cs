/*
 * Connection entity whose GetDTOCopy returns a deep serialization clone of the active DTO typed as
 * VcConnectionDTO.
 */
namespace Zalvitec.Common.Domain.Authorization.Vmware {
    using Zalvitec.Common.DTO.Authorization.Vmware;

    internal class VcConnectionBE : ConnectionBE, IVcConnectionBE {
        #region Constructors

        protected internal VcConnectionBE(VcConnectionDTO dto)
            : base(dto) {
        }

        #endregion

        #region IVcConnectionBE Members

        public VcConnectionDTO GetDTOCopy() {
            return GetActiveDTOBaseCopy() as VcConnectionDTO;
        }

        #endregion
    }
}
