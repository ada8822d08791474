// Stands in for VMware's vSphere API (Zalvitec.Vmware.Vim21): the callers only import this namespace (their types come from Vim20),
// so it holds just the proxy class, which no caller calls.
namespace Zalvitec.Vmware.Vim21
{
    [System.Web.Services.WebServiceBinding(Name = "VimBinding", Namespace = "urn:vim25")]
    public partial class VimService : System.Web.Services.Protocols.SoapHttpClientProtocol
    {
        public VimService() { Url = "https://127.0.0.1/sdk"; }
    }
}
