using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Infragistics.Win;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.CatalogModule.Items
{
    /// <summary>
    /// One catalog search result (a matching VM, folder or file) in the search results grid.
    /// </summary>
    public class CatalogListItem
    {
        private readonly CatalogSearchDTO _dto;

        public CatalogListItem(CatalogSearchDTO dto)
        {
            _dto = dto;
        }

        [ColumnHeader("Match", 1, 200)]
        public string Match
        {
            get { return _dto.Match; }
        }

        [ColumnHeader("Location", 2, 250)]
        public string Location
        {
            get { return _dto.Location; }
        }

        [ColumnHeader("Modified", 3, ColumnFormatType.DateTime)]
        public DateTime Modified
        {
            get { return _dto.Modified; }
        }

        [ColumnHeader("Size", 4, 80, HAlign.Right)]
        public long Size
        {
            get { return _dto.Size; }
        }

        [ColumnHeader("Machine", 5, 120)]
        public string Machine
        {
            get { return _dto.Machine; }
        }

        [ColumnHeader("Repository", 6, 120)]
        public string Repo
        {
            get { return _dto.Repo; }
        }

        [ColumnHeader("BackupDate", 7, ColumnFormatType.DateTime)]
        public DateTime BackupDate
        {
            get { return _dto.BackupDate; }
        }

        [ColumnHeader("DiskPartition", 8, 80, HAlign.Right)]
        public int DiskPartition
        {
            get { return _dto.PartitionIndex; }
        }

        public CatalogMatchTypes MatchType
        {
            get { return _dto.MatchType; }
        }

        public Guid CatalogId
        {
            get { return _dto.CatalogId; }
        }
    }
}
