/*
 * Maps rows of a RepositoryS3 result table to RepositoryS3DTOs by column position, calling MarkOld
 * on each DTO before adding it to the returned list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    /// <summary>
    /// DataAccessObject for RepositoryS3s.
    /// </summary>
    public class RepositoryS3SqlDAO : RepositoryS3SqlDAOBase
    {
        internal static List<RepositoryS3DTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            var dbRepositoryS3Dtos = new List<RepositoryS3DTO>();
            foreach (DataRow dataRow in dataRowCollection)
            {
                // Needs a Guid at column 0 and strings at columns 1 and 2; none is checked for
                // DBNull, so a null value throws InvalidCastException.
                var dbRepositoryS3Dto = new RepositoryS3DTO(
                    (Guid)dataRow[0],
                    (String)dataRow[1],
                    (String)dataRow[2]);

                dbRepositoryS3Dto.MarkOld();
                dbRepositoryS3Dtos.Add(dbRepositoryS3Dto);
            }

            return (dbRepositoryS3Dtos);
        }
    }
}
