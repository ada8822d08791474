/*
 * Builds a RepositorySFTPDTO from each row of an SFTP repository table and returns them in row
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class RepositorySFTPSqlDAO : RepositorySFTPSqlDAOBase
    {
        internal static List<RepositorySFTPDTO> TranslateDataRowsToDbDTOs(System.Data.DataRowCollection dataRowCollection)
        {
            List<RepositorySFTPDTO> list = new List<RepositorySFTPDTO>();
            foreach (System.Data.DataRow dataRow in dataRowCollection)
            {
                // Column 1 goes through GetValue and is cast to int?. Column 2 is cast to a plain
                // int, so DBNull or a non-Int32 value there throws InvalidCastException.
                RepositorySFTPDTO dto = new RepositorySFTPDTO((System.Guid)(dataRow[0]), (System.Int32?)(DAOBase<RepositorySFTPDTO>.GetValue(dataRow[1])), (System.Int32)(dataRow[2]));
                dto.MarkOld();
                list.Add(dto);
            }
            return list;
        }
    }
}
