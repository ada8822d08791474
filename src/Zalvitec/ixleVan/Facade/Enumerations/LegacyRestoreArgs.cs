using System;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    /// <summary>
    /// Progress of a restore from a legacy (vRanger 3.x) save point.
    /// </summary>
    [Serializable]
    public class LegacyRestoreArgs : EventArgs
    {
    }
}
