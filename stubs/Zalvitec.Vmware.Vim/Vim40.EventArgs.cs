// Stands in for VMware's vSphere API (Zalvitec.Vmware.Vim40): the event-argument classes of the generated proxy's asynchronous calls
// whose delegates ship in the program's VimService40 sources (the stand-in's calls are synchronous, so nothing raises them).
namespace Zalvitec.Vmware.Vim40
{
    public partial class XmlToCustomizationSpecItemCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal XmlToCustomizationSpecItemCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
    public partial class ZeroFillVirtualDisk_TaskCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal ZeroFillVirtualDisk_TaskCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
    public partial class unregisterVApp_TaskCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs
    {
        internal unregisterVApp_TaskCompletedEventArgs(System.Exception exception, bool cancelled, object userState) : base(exception, cancelled, userState) { }
    }
}
