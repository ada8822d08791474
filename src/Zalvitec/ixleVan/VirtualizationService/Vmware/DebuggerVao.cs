/*
 * Tests a VMware connection by building a connector from the inherited connection details and
 * disposing it immediately.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;


namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    internal class DebuggerVao : VaoBase, IDebuggerVao
    {

        public DebuggerVao(WebServiceConnectionDTO info)
            : base(info)
        {
        }

        public void TestConnection()
        {
            // Nothing inside the block is checked; the test passes if this statement completes
            // without an exception.
            using (new VimConnector(ConnectionDTO))
            { }
        }
    }
}
