/*
 * Host connection entity whose GetDTOCopy returns a deep serialization clone of the active DTO
 * typed as HostConnectionDTO.
 */
namespace Zalvitec.Common.Domain.Authorization.Vmware {
    using Zalvitec.Common.DTO.Authorization.Vmware;

    internal class HostConnectionBE : ConnectionBE, IHostConnectionBE {
        #region Constructors

        protected internal HostConnectionBE(HostConnectionDTO dto)
            : base(dto) {
        }

        #endregion

        #region IHostConnectionBE Members

        public HostConnectionDTO GetDTOCopy() {
            return GetActiveDTOBaseCopy() as HostConnectionDTO;
        }

        #endregion
    }
}
