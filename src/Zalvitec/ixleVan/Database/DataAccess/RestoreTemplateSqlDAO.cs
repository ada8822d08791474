/*
 * Converts each row of a restore template table into a RestoreTemplateDTO, marks it with MarkOld
 * and returns the list in row order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class RestoreTemplateSqlDAO : RestoreTemplateSqlDAOBase
    {
        internal static List<RestoreTemplateDTO> TranslateDataRowsToDbDTOs(System.Data.DataRowCollection dataRowCollection)
        {
            List<RestoreTemplateDTO> list = new List<RestoreTemplateDTO>();
            foreach (System.Data.DataRow dataRow in dataRowCollection)
            {
                // Column 0 is a Guid, columns 1 to 9 are nine booleans and column 10 is a byte,
                // all cast directly. None may be DBNull, and the row's column order must match
                // this constructor's.
                RestoreTemplateDTO dto = new RestoreTemplateDTO((System.Guid)(dataRow[0]), (System.Boolean)(dataRow[1]), (System.Boolean)(dataRow[2]), (System.Boolean)(dataRow[3]), (System.Boolean)(dataRow[4]), (System.Boolean)(dataRow[5]), (System.Boolean)(dataRow[6]), (System.Boolean)(dataRow[7]), (System.Boolean)(dataRow[8]), (System.Boolean)(dataRow[9]), (System.Byte)(dataRow[10]));
                dto.MarkOld();
                list.Add(dto);
            }
            return list;
        }
    }
}
