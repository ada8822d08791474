/*
 * Turns each row of a notification table into a NotificationDTO and returns them in row order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class NotificationSqlDAO : NotificationSqlDAOBase
    {
        internal static List<NotificationDTO> TranslateDataRowsToDbDTOs(System.Data.DataRowCollection dataRowCollection)
        {
            List<NotificationDTO> list = new List<NotificationDTO>();
            foreach (System.Data.DataRow dataRow in dataRowCollection)
            {
                // Columns are read by ordinal and cast directly: 0 and 1 must be Guids and 2 a
                // string. A DBNull in any of them throws InvalidCastException.
                NotificationDTO dto = new NotificationDTO((System.Guid)(dataRow[0]), (System.Guid)(dataRow[1]), (System.String)(dataRow[2]));
                dto.MarkOld();
                list.Add(dto);
            }
            return list;
        }
    }
}
