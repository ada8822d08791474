// Stands in for VMware's vSphere API (the older Soap21 / VimService21 / VimService25 proxy namespaces): the callers
// (HostSystem.cs, HostConnection.cs) only import these namespaces, so each holds just its proxy class, which no caller calls.
namespace Zalvitec.Vmware.Api.Soap21
{
    [System.Web.Services.WebServiceBinding(Name = "VimBinding", Namespace = "urn:vim25")]
    public partial class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol { public VimService() { Url = "https://127.0.0.1/sdk"; } }
}
namespace Zalvitec.Vmware.Api.VimService21
{
    [System.Web.Services.WebServiceBinding(Name = "VimBinding", Namespace = "urn:vim25")]
    public partial class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol { public VimService() { Url = "https://127.0.0.1/sdk"; } }
}
namespace Zalvitec.Vmware.Api.VimService25
{
    [System.Web.Services.WebServiceBinding(Name = "VimBinding", Namespace = "urn:vim25")]
    public partial class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol { public VimService() { Url = "https://127.0.0.1/sdk"; } }
}
