/*
 * Lists host flavors where Esx350 and Esx3xx share 3; All is the bitwise OR 0|1|2|3|4, which
 * evaluates to 7.
 */
namespace Zalvitec.Shell.DependencyManagement
{
	public enum EsxHostFlavors
		: int
	{
		Esx2xx,
		Esx300,
		Esx301,
		Esx350 = 3,
		Esx3xx = 3,
		Esx4xx = 4,
		All = Esx2xx | Esx300 | Esx301 | Esx350 | Esx4xx
	}
}
