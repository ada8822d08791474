namespace Zalvitec.ixleVan.Facade.Enumerations
{
	public enum TargetTypes
	{
		Local,
		Linux24,
		Linux26_64bit,
		VirtualAppliance

	}
}
