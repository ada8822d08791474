/*
 * Internal contract for inventory node selection, with validity calls only.
 */
#region using

#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces
{
    internal interface IInventoryNodeSelView
    {
        void InvalidSettings();

        void ValidSettings();
    }
}
