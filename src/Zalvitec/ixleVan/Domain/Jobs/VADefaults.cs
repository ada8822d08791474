/*
 * Holds constant default unit and bus numbers used by jobs.
 */
namespace Zalvitec.ixleVan.Domain.Jobs
{
    public sealed class VADefaults
    {
        public const int DefaultUnitNumber = 1;
        public const int DefaultBusNumber = 0;
    }
}
