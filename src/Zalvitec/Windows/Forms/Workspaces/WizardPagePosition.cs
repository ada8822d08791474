namespace Zalvitec.Windows.Forms.Workspaces
{
    /// <summary>Where a smart part shown in a <see cref="WizardWorkSpace"/> goes when no index is given.</summary>
    public enum WizardPagePosition
    {
        Middle,
        Start,
        End
    }
}
