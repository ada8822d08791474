namespace Zalvitec.ixleVan.Client.Common
{

    /// <summary>
    /// Common workitem name constants
    /// </summary>
    public static class GlobalWorkItemNames
    {
        #region Fields (1)

        /// <summary>
        /// static readonly, so callers pick up the value at run time instead of compiling it in.
        /// </summary>
        public static readonly string JobWizardModuleWorkItem ="JobWizardModuleWorkItem";

        #endregion Fields
    }
}
