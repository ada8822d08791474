/*
 * Public entry point for creating connection entities. Each static method wraps the given DTO in
 * the matching internal business-entity class and returns it through its interface, so code
 * outside the assembly works only with the interfaces.
 */
namespace Zalvitec.Common.Domain.Authorization {
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.Common.DTO.Authorization.Vmware;
    using Zalvitec.Common.Domain.Authorization.Vmware;

    public class ConnectionFactory {
        public static IConnectionBE CreateConnectionEntity(ConnectionDTO dto) {
            return new ConnectionBE(dto);
        }

        public static IHostConnectionBE CreateHostConnectionEntity(HostConnectionDTO dto) {
            return new HostConnectionBE(dto);
        }

        public static IVcConnectionBE CreateVcConnectionEntity(VcConnectionDTO dto) {
            return new VcConnectionBE(dto);
        }

        public static IPhysicalMachineConnectionBE CreatePhysicalMachineConnectionEntity(PhysicalMachineConnectionDTO dto) {
            return new PhysicalMachineConnectionBE(dto);
        }
    }
}
