/*
 * Event data carrying a parent work item, set once by the constructor through a private setter.
 */
using System;
using Microsoft.Practices.CompositeUI;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    public class WorkItemEventArgs : EventArgs
    {
        public WorkItem ParentWorkItem { get; private set; }

        public WorkItemEventArgs(WorkItem theParentWorkItem)
        {
            ParentWorkItem = theParentWorkItem;
        }
    }
}
