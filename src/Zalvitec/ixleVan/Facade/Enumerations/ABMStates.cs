/*
 * State codes 0 to 5. Active is an alias of Enabled (1), and FileLevel and OpenSavePoint are
 * pinned to 4 and 5.
 */
namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum ABMStates
    {
        Unknown,
        Enabled,
        Disabled,
        Unsupported,
        Active = Enabled,
        FileLevel = 4,
        OpenSavePoint = 5
    }
}
