/*
 * Converts each row of a recurrence table into a RecurrenceDTO, marks it with MarkOld and returns
 * the list in row order.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class RecurrenceSqlDAO : RecurrenceSqlDAOBase
    {
        internal static List<RecurrenceDTO> TranslateDataRowsToDbDTOs(System.Data.DataRowCollection dataRowCollection)
        {
            List<RecurrenceDTO> list = new List<RecurrenceDTO>();
            foreach (System.Data.DataRow dataRow in dataRowCollection)
            {
                // Sixteen columns are taken by ordinal in constructor order and cast directly,
                // with no null handling. The rows must therefore hold these types in this order,
                // and any DBNull or mismatched type throws InvalidCastException and stops the
                // whole conversion.
                RecurrenceDTO dto = new RecurrenceDTO((System.Guid)(dataRow[0]), (System.DateTime)(dataRow[1]), (System.Byte)(dataRow[2]), (System.Byte)(dataRow[3]), (System.Byte)(dataRow[4]), (System.Int32)(dataRow[5]), (System.Byte)(dataRow[6]), (System.Byte)(dataRow[7]), (System.Boolean)(dataRow[8]), (System.DateTime)(dataRow[9]), (System.Byte)(dataRow[10]), (System.Int32)(dataRow[11]), (System.DateTime)(dataRow[12]), (System.Int32)(dataRow[13]), (System.Int32)(dataRow[14]), (System.Int32)(dataRow[15]));
                dto.MarkOld();
                list.Add(dto);
            }
            return list;
        }
    }
}
