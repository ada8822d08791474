/*
 * Delegate type for handlers that get a sender and CbtEventArgs.
 */
namespace Zalvitec.Win32
{
	public delegate void CbtEventHandler(object sender, CbtEventArgs e);
}
