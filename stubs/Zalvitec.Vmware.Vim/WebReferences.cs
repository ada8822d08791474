// Stands in for VMware's vSphere API (the bare web-reference namespaces Vim25Api and Vmware.Vim that some VirtualizationService query builders import):
// the callers take nothing from them, so each holds just its proxy class, which no caller calls.
// (A bare 'VimService' namespace is left out on purpose: it would hide the VimService class that VimConnector.cs names.)
namespace Vim25Api
{
    [System.Web.Services.WebServiceBinding(Name = "VimBinding", Namespace = "urn:vim25")]
    public partial class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol { public VimService() { Url = "https://127.0.0.1/sdk"; } }
}
namespace Vmware.Vim
{
    [System.Web.Services.WebServiceBinding(Name = "VimBinding", Namespace = "urn:vim25")]
    public partial class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol { public VimService() { Url = "https://127.0.0.1/sdk"; } }
}
