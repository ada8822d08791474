/*
 * Maps rows of a RepositoryNFS result table to RepositoryNFSDTOs by column position, calling
 * MarkOld on each DTO before adding it; an empty collection yields an empty list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    /// <summary>
    /// DataAccessObject for RepositoryNFSs.
    /// </summary>
    public class RepositoryNFSSqlDAO : RepositoryNFSSqlDAOBase
    {
        internal static List<RepositoryNFSDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            var dbRepositoryNFSDtos = new List<RepositoryNFSDTO>();
            foreach (DataRow dataRow in dataRowCollection)
            {
                // Expects a Guid at column 0 and a string at column 1; a DBNull in either throws
                // InvalidCastException.
                var dbRepositoryNFSDto = new RepositoryNFSDTO(
                    (Guid)dataRow[0],
                    (String)dataRow[1]);

                dbRepositoryNFSDto.MarkOld();
                dbRepositoryNFSDtos.Add(dbRepositoryNFSDto);
            }

            return (dbRepositoryNFSDtos);
        }
    }
}
