/*
 * Delegate type for handlers that get a sender and HookEventArgs.
 */
namespace Zalvitec.Win32
{
	public delegate void HookEventHandler(object sender, HookEventArgs e);
}
