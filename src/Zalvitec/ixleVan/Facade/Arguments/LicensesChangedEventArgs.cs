/*
 * Signals that licenses changed without carrying any data.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class LicensesChangedEventArgs : EventArgs
    {
    }
}
