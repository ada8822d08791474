/*
 * Target kinds numbered 0 to 10; no two members share a value.
 */
namespace Zalvitec.ixleVan.Facade.Enumerations
{
	public enum TargetTypes
	{
		Local,
		Linux24,
		Linux26_64bit,
		VirtualAppliance,
		Client = 4,
		Console = 5,
		Service = 6,
		Unknown = 7,
		ESX = 8,
		ROBO = 9,
		VMA = 10

	}
}
