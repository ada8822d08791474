/*
 * Event arguments that carry the list of replication target host items after that list changes.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Items
{
    public class TargetHostListChangedEventArgs : EventArgs
    {
        private readonly List<ReplSelectTargetHostListItem> _replSelectTargetHostListItem;

        public TargetHostListChangedEventArgs(List<ReplSelectTargetHostListItem> replSelectTargetHostListItem)
        {
            _replSelectTargetHostListItem = replSelectTargetHostListItem;
        }

        public List<ReplSelectTargetHostListItem> ReplSelectTargetHostListItems
        {
            get { return _replSelectTargetHostListItem; }
        }
    }
}
