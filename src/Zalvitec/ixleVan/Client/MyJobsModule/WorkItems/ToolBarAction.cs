/*
 * Lists eleven toolbar action names, from Run and Run2 through Failover, TestFailover and Resume.
 */
namespace Zalvitec.ixleVan.Client.MyJobsModule.WorkItems
{
    public enum ToolBarAction
    {
        Run,
        Run2,
        Add,
        Enable,
        Disable,
        Cancel,
        Remove,
        Edit,
        Failover,
        TestFailover,
        Resume
    }
}
