/*
 * Internal interface, as it has no access modifier, exposing a single read-only path string.
 */
namespace Zalvitec.BET.Interfaces
{
    interface IDdBoostPackage
    {
        string DdbPath { get; }
    }
}
