/*
 * Maps rows of a RepositoryFTP result table to RepositoryFTPDTOs by column position, calling
 * MarkOld on each DTO before adding it to the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    /// <summary>
    /// DataAccessObject for RepositoryFTPs.
    /// </summary>
    public class RepositoryFTPSqlDAO : RepositoryFTPSqlDAOBase
    {
        internal static List<RepositoryFTPDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            var dbRepositoryFTPDtos = new List<RepositoryFTPDTO>();
            foreach (DataRow dataRow in dataRowCollection)
            {
                // Column 1 goes through the GetValue helper and is cast to Int32?, unlike column
                // 2, which is unboxed directly as Int32 and throws on DBNull.
                var dbRepositoryFTPDto = new RepositoryFTPDTO(
                    (Guid)dataRow[0],
                    (Int32?)GetValue(dataRow[1]),
                    (Int32)dataRow[2]);

                dbRepositoryFTPDto.MarkOld();
                dbRepositoryFTPDtos.Add(dbRepositoryFTPDto);
            }

            return (dbRepositoryFTPDtos);
        }
    }
}
