/*
 * Groups baseline catalog ids with a partition index. The list stays null until it is assigned.
 */
using System;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Facade.DTO
{
    public class CatalogDescriptorDTO
    {
        public List<Guid> BaselineCatalogIds { get; set; }

        public int PartitionIndex { get; set; }
    }
}
