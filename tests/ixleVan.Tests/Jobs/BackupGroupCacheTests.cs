using System;
using Xunit;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Facade.Jobs;

namespace ixleVan.Tests.Jobs
{
    public class BackupGroupCacheTests
    {
        /// <summary>A saved backup group is listed whether all groups or only the client-visible ones are asked for.</summary>
        [Fact]
        public void GetAllBackupGroups_AllOrOnlyClientVisible_TheSavedGroupIsListed()
        {
            var cache = new BackupGroupCache(null);
            var group = new BackupGroupDTO(Guid.NewGuid()) { BackupGroupName = "web tier" };
            cache.SaveBackupGroup(group);

            Assert.Same(group, Assert.Single(cache.GetAllBackupGroups(false)));
            Assert.Same(group, Assert.Single(cache.GetAllBackupGroups(true)));
        }
    }
}
