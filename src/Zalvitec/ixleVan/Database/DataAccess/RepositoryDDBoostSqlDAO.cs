/*
 * Maps rows of a RepositoryDDBoost result table to RepositoryDDBoostDTOs by column position,
 * calling MarkOld on each DTO; an empty collection gives an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    /// <summary>
    /// DataAccessObject for RepositoryDDBoosts.
    /// </summary>
    public class RepositoryDDBoostSqlDAO : RepositoryDDBoostSqlDAOBase
    {
        internal static List<RepositoryDDBoostDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            var dbRepositoryDDBoostDtos = new List<RepositoryDDBoostDTO>();
            foreach (DataRow dataRow in dataRowCollection)
            {
                // Column 0 must be a Guid and column 1 a string; casting DBNull to String throws
                // InvalidCastException, so neither column may be null.
                var dbRepositoryDDBoostDto = new RepositoryDDBoostDTO(
                    (Guid)dataRow[0],
                    (String)dataRow[1]);

                dbRepositoryDDBoostDto.MarkOld();
                dbRepositoryDDBoostDtos.Add(dbRepositoryDDBoostDto);
            }

            return (dbRepositoryDDBoostDtos);
        }
    }
}
