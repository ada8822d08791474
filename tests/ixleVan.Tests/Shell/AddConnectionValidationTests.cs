using Xunit;
using Zalvitec.ixleVan.Client.InventoryModule;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace ixleVan.Tests.Shell
{
    /// <summary>
    /// The Add ESX host dialog (startup wizard, My Inventory) validates its fields by the rule set its presenter names
    /// with ConnectionTypes.ToString(), whichever of the type's names that gives.
    /// </summary>
    public class AddConnectionValidationTests
    {
        [Fact]
        public void AnEsxHostWithEmptyFields_IsRefused_UnderAnyNameOfItsType_AndAcceptedFilledIn()
        {
            var empty = new ConnectionInfoValidator { DnsOrIP = "", UserName = "", UserPassword = "", RootPassword = "", PortNumber = 22 };
            Assert.False(empty.Validate(ConnectionTypes.HOST.ToString()).IsValid);
            Assert.False(empty.Validate(ConnectionTypes.HostConnection + "_Root").IsValid);

            var filled = new ConnectionInfoValidator { DnsOrIP = "127.0.0.2", UserName = "ixlevan", UserPassword = "ixlevan", RootPassword = "vmware", PortNumber = 2222 };
            Assert.True(filled.Validate(ConnectionTypes.Host.ToString()).IsValid);
        }
    }
}
