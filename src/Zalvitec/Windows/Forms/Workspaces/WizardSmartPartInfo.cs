using Microsoft.Practices.CompositeUI.SmartParts;

namespace Zalvitec.Windows.Forms.Workspaces
{
    /// <summary>
    /// How a smart part is placed in a <see cref="WizardWorkSpace"/>: at <see cref="Index"/> when it is set (1 based
    /// callers pass CurrentPageIndex + 1 to put the page after the current one), else by <see cref="Position"/>.
    /// </summary>
    public class WizardSmartPartInfo : SmartPartInfo
    {
        public WizardSmartPartInfo()
        {
            Index = -1;
            Position = WizardPagePosition.Middle;
        }

        public int Index { get; set; }

        public WizardPagePosition Position { get; set; }
    }
}
