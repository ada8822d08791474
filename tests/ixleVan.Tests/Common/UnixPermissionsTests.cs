using Zalvitec.Common.FileSystem.Unix;
using Xunit;

namespace ixleVan.Tests.Common
{
    public class UnixPermissionsTests
    {
        [Fact]
        public void SymbolicAndOctalModesAgree()
        {
            var info = new UnixFileSecurityInfo();
            info.SymbolicMode = "rwsr-x--T";

            Assert.Equal(5750, info.OctalMode);
            Assert.True(info.UserPermissions.SetUserId);

            info.OctalMode = 2755;
            Assert.Equal("rwxr-sr-x", info.SymbolicMode);
        }
    }
}
