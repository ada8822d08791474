/*
 * Internal contract for the replication options page, with only parameterless InvalidSettings and
 * ValidSettings calls.
 */
#region Using Statements
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Interfaces
{
    internal interface IReplOptionsView
    {
        void InvalidSettings();

        void ValidSettings();
    }
}
