namespace Zalvitec.Windows.Forms.Workspaces
{
    /// <summary>A work item that puts its pages into a wizard workspace and takes them out again.</summary>
    public interface IWizardWorkItem
    {
        void AddSmartParts();

        void RemoveSmartParts();
    }
}
