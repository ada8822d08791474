/*
 * Callback type for handlers that take two strings and return nothing.
 */
namespace Zalvitec.Core.Domain.Vmware
{
    public delegate void String2Delegate(string s1, string s2);
}
