/*
 * Supplies an IComparer that orders RepositoryDTO objects by comparing their DisplayName values.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataFacade
{ 
    public class RepositoryDTOComparer : System.Collections.Generic.IComparer<RepositoryDTO>
    {
        #region IComparer<RepositoryDTO> Members

        public int Compare(RepositoryDTO x, RepositoryDTO y)
        {
            // Reads DisplayName on both arguments directly, so a null x or y throws
            // NullReferenceException.
            return x.DisplayName.CompareTo(y.DisplayName);
        }

        #endregion
    }
}
