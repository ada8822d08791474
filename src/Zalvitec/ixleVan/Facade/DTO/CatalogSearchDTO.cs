/*
 * Serializable search hit from a catalog. It carries the matched text, size, repository, machine,
 * location, match type, catalog id, backup date and partition index.
 */
using System;

using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class CatalogSearchDTO : DTOBase
    {
        private DateTime _localTime;

        public string Match { get; set; }

        public DateTime Modified
        {
            get { return _localTime; }
            // Converts the value on assignment, so the getter returns the local time and not what
            // was set. For example, on a UTC+2 machine, setting 10:00 UTC reads back 12:00.
            // BackupDate is not converted.
            set { _localTime = TimeZone.CurrentTimeZone.ToLocalTime(value); }
        }

        public long Size { get; set; }

        public string Repo { get; set; }

        public string Machine { get; set; }

        public string Location { get; set; }

        public CatalogMatchTypes MatchType { get; set; }
        
        public Guid CatalogId { get; set; }

        public DateTime BackupDate { get; set; }

        public int PartitionIndex { get; set; }
    }
}
