/*
 * Callback type for handlers that take one string and return nothing.
 */
namespace Zalvitec.Core.Domain.Vmware
{
    public delegate void StringDelegate(string s);
}
