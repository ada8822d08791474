using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Services;
using Xunit;
using Zalvitec.ixleVan.Client.VirtualAppliance;

namespace ixleVan.Tests.Shell
{
    /// <summary>
    /// The appliance module, loaded as the shell loads it, joins the deployment progress window: the deploy
    /// wizard's Finish and a reconfigure publish "StartVaDeploymentStatus", which its status controller opens.
    /// </summary>
    public class VirtualApplianceModuleTests
    {
        [Fact]
        public void ModuleLoad_SubscribesTheProgressWindowToStartVaDeploymentStatus()
        {
            var root = new WorkItem();
            root.InitializeRootWorkItem();

            new ModuleLoaderService().Load(root, new TypeListModuleEnumerator(typeof(VirtualApplianceModuleInit)).EnumerateModules());

            Assert.Equal(1, root.EventTopics["StartVaDeploymentStatus"].SubscriptionCount);
        }
    }
}
