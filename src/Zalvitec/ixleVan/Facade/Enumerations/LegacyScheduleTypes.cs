/*
 * Six schedule kinds with fixed values 0 to 5, no aliases.
 */
namespace Zalvitec.ixleVan.Facade.Enumerations
{
	public enum LegacyScheduleTypes
	{
		RunOnce = 0,
		Daily = 1,
		Weekly = 2,
		Monthly = 3,
		WhenComputerStarts = 4,
		WhenLogOn = 5
	}
}
