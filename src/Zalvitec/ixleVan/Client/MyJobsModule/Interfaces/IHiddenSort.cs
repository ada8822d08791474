/*
 * Lets a view hand out its grid together with a sort callback taking a string and a sort
 * indicator.
 */
using Infragistics.Win.UltraWinGrid;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Interfaces
{
    public interface IHiddenSort
    {
        DoubleArgumentDelegate<string, SortIndicator> GetSortMethod();
        UltraGrid Grid { get;}
    }
}
