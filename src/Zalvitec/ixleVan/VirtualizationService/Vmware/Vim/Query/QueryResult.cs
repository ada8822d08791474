/*
 * Empty result type with only a parameterless constructor.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query
{
    public class QueryResult
    {
        public QueryResult()
        {
        }
    }
}
