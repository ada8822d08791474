/*
 * Event argument carrying one RepoItem; the private setter fixes the item at construction.
 */
using System;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Items;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Items
{
    class RepoChangedEventArgs : EventArgs
    {
        public RepoItem Item { get; private set; }
        public RepoChangedEventArgs(RepoItem item)
        {
            Item = item;
        }
    }
}
