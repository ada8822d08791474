/*
 * Converts each row of a restore template task table into a RestoreTemplateTaskDTO, marks it with
 * MarkOld and returns the list in row order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class RestoreTemplateTaskSqlDAO : RestoreTemplateTaskSqlDAOBase
    {
        internal static List<RestoreTemplateTaskDTO> TranslateDataRowsToDbDTOs(System.Data.DataRowCollection dataRowCollection)
        {
            List<RestoreTemplateTaskDTO> list = new List<RestoreTemplateTaskDTO>();
            foreach (System.Data.DataRow dataRow in dataRowCollection)
            {
                // Columns 0 to 3 must be Guids and 4 and 5 strings, all cast directly, so DBNull
                // there throws InvalidCastException. Columns 6 to 8 are read through GetValue
                // before the string cast, unlike the rest.
                RestoreTemplateTaskDTO dto = new RestoreTemplateTaskDTO((System.Guid)(dataRow[0]), (System.Guid)(dataRow[1]), (System.Guid)(dataRow[2]), (System.Guid)(dataRow[3]), (System.String)(dataRow[4]), (System.String)(dataRow[5]), (System.String)(DAOBase<RestoreTemplateTaskDTO>.GetValue(dataRow[6])), (System.String)(DAOBase<RestoreTemplateTaskDTO>.GetValue(dataRow[7])), (System.String)(DAOBase<RestoreTemplateTaskDTO>.GetValue(dataRow[8])));
                dto.MarkOld();
                list.Add(dto);
            }
            return list;
        }
    }
}
