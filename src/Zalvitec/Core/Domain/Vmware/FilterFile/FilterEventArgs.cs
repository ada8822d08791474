/*
 * Event data holding a filter type name and a used flag, both set once in the constructor and
 * read-only afterwards.
 */
using System;

namespace Zalvitec.Core.Domain.Vmware.FilterFile
{
    public class FilterEventArgs : EventArgs
    {
        public FilterEventArgs(string filterType, bool isUsed)
        {
            FilterType = filterType;
            IsUsed = isUsed;
        }

        public string FilterType { get; private set; }
        public bool IsUsed { get; private set; }

    }
}
