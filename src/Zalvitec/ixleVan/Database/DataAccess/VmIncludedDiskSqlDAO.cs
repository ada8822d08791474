/*
 * Maps query result rows to VmIncludedDiskDTO objects from three columns read by position, and
 * calls MarkOld on each before collecting them.
 */
using System.Collections.Generic;
using System.Data;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    public class VmIncludedDiskSqlDAO : VmIncludedDiskSqlDAOBase
    {
        #region internal static methods

        internal static List<VmIncludedDiskDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            var toReturn = new List<VmIncludedDiskDTO>();

            foreach (DataRow dataRow in dataRowCollection)
            {
                // Columns 0 and 1 must hold non-null Guid values and column 2 a non-null string.
                // Anything else makes the unboxing or the cast throw.
                var dto = new VmIncludedDiskDTO(
                    (System.Guid)dataRow[0],
                    (System.Guid)dataRow[1],
                    (string)dataRow[2]);

                dto.MarkOld();
                toReturn.Add(dto);
            }

            return toReturn;
            
        } // TranslateDataRowsToDbDTOs

        #endregion internal static methods

        public VmIncludedDiskSqlDAO() {}

    } // VmIncludedDiskSqlDAO

}
