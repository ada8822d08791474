/*
 * Converts query result rows into VmExclusionDTO objects from two Guid columns and two string
 * columns read by position, and calls MarkOld on each one.
 */
using System.Collections.Generic;
using System.Data;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class VmExclusionSqlDAO : VmExclusionSqlDAOBase
    {
        #region internal static methods

        internal static List<VmExclusionDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            // An empty row collection yields an empty list rather than null.
            var toReturn = new List<VmExclusionDTO>();

            foreach (DataRow dataRow in dataRowCollection)
            {
                // A DBNull in either string column makes its cast throw InvalidCastException,
                // which stops the whole conversion rather than skipping the row.
                var dto = new VmExclusionDTO(
                    (System.Guid)dataRow[0],
                    (System.Guid)dataRow[1],
                    (string)dataRow[2],
                    (string)dataRow[3]);

                dto.MarkOld();
                toReturn.Add(dto);
            }

            return toReturn;
            
        } // TranslateDataRowsToDbDTOs

        #endregion internal static methods

        public VmExclusionSqlDAO() {}

    } // VmExclusionSqlDAO

}
