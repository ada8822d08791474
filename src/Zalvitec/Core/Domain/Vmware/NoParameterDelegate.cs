/*
 * Callback type for handlers that take no arguments and return nothing.
 */
namespace Zalvitec.Core.Domain.Vmware
{
    public delegate void NoParameterDelegate();
}
