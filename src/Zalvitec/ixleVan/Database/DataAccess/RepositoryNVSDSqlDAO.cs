/*
 * Maps rows of a RepositoryNVSD result table to RepositoryNVSDDTOs by column position, calling
 * MarkOld on each DTO before adding it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    /// <summary>
    /// DataAccessObject for RepositoryNVSD.
    /// </summary>
    public class RepositoryNVSDSqlDAO : RepositoryNVSDSqlDAOBase
    {
        internal static List<RepositoryNVSDDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            var dbRepositoryNVSDDtos = new List<RepositoryNVSDDTO>();
            foreach (DataRow dataRow in dataRowCollection)
            {
                // Column 1 passes through GetValue and is cast to Int32?, while column 2 is
                // unboxed as Int16. Column 2 must therefore hold exactly a 16-bit integer; an
                // Int32 value or DBNull there throws InvalidCastException.
                var dbRepositoryNVSDDto = new RepositoryNVSDDTO(
                    (Guid)dataRow[0],
                    (Int32?)GetValue(dataRow[1]),
                    (Int16)dataRow[2]);

                dbRepositoryNVSDDto.MarkOld();
                dbRepositoryNVSDDtos.Add(dbRepositoryNVSDDto);
            }

            return (dbRepositoryNVSDDtos);
        }
    }
}
