using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.ReturnTypes;

namespace ixleVan.Tests.BET
{
    /// <summary>
    /// The catalog capture tool's answer as ShellCommandCatalog reads it: one result a disk partition, in disk and
    /// partition order, numbered from 0 as the capture's callers match them to their descriptors.
    /// </summary>
    public class ShellCommandCatalogTests
    {
        [Fact]
        public void SamePartitionNumberOnTwoDisks_GivesOneResultEach()
        {
            var results = (List<CatalogCommandResult>)new ShellCommandCatalog().Parse(
                "SUCCESS \"disk1/part1\" \"phys:/tmp/catalog/disk1-part1.1\"\n" +
                "SUCCESS \"disk0/part1\" \"phys:/tmp/catalog/disk0-part1.1\"\n" +
                "SUCCESS \"disk0/part10\" \"phys:/tmp/catalog/disk0-part10.1\"\n" +
                "FAILURE \"disk0/part2\"\n");

            Assert.Equal(new[] { "/tmp/catalog/disk0-part1.1", null, "/tmp/catalog/disk0-part10.1", "/tmp/catalog/disk1-part1.1" },
                results.Select(result => result.Status == CatalogCommandResult.StatusType.Success ? result.OutputFile : null));
            Assert.Equal(new[] { 0, 1, 2, 3 }, results.Select(result => result.Partition));
        }
    }
}
