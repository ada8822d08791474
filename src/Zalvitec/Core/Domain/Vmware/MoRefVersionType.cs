/*
 * Records which VIM API version a managed object reference came from.
 */
using System;

namespace Zalvitec.Core.Domain.Vmware
{
    [Serializable]
    public enum MoRefVersionType
    {
        Vim20,
        Vim25,
        Vim40
    }
}
