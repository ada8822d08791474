/*
 * Two-valued result code for column handling, with Failed as zero and Ok as one.
 */
namespace Zalvitec.ixleVan.Reports.ColumnHandlers
{
    public enum ColumnResponse
    {
        Failed = 0,

        Ok = 1,
    }
}
