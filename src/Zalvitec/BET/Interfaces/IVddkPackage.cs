/*
 * Internal interface exposing two read-only path strings, a current and a legacy one.
 */
namespace Zalvitec.BET.Interfaces
{
    interface IVddkPackage
    {
        string VddkPath { get; }

        string LegacyVddkPath { get; }
    }
}
