/*
 * Service states; with no explicit values, NotInstalled is zero and the default.
 */
namespace Zalvitec.Win32
{
	public enum ServiceStates
	{
		NotInstalled,
		Starting,
		Running,
		Stopping,
		Stopped,
		Resuming,
		Suspending,
		Suspended,
		Unknown
	}
}
