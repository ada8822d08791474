/*
 * Builds a RepositoryCIFSDTO from each row of a CIFS repository table and returns them in row
 * order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class RepositoryCIFSSqlDAO : RepositoryCIFSSqlDAOBase
    {
        internal static List<RepositoryCIFSDTO> TranslateDataRowsToDbDTOs(System.Data.DataRowCollection dataRowCollection)
        {
            List<RepositoryCIFSDTO> list = new List<RepositoryCIFSDTO>();
            foreach (System.Data.DataRow dataRow in dataRowCollection)
            {
                // Only column 2 is read through GetValue before its string cast. Columns 0 and 1
                // are cast directly and must be a non-null Guid and string.
                RepositoryCIFSDTO dto = new RepositoryCIFSDTO((System.Guid)(dataRow[0]), (System.String)(dataRow[1]), (System.String)(DAOBase<RepositoryCIFSDTO>.GetValue(dataRow[2])));
                dto.MarkOld();
                list.Add(dto);
            }
            return list;
        }
    }
}
