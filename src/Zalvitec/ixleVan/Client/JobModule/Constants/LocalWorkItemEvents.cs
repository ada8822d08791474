namespace Zalvitec.ixleVan.Client.JobModule.Constants
{
    /// <summary>
    /// Topics for use inside this assembly only, since the class is internal.
    /// </summary>
    internal class LocalWorkItemEvents
    {
        internal const string AddJobTemplateEvent = "local://AddJobTemplate";
        internal const string ConfigureJobTemplateEvent = "local://ConfigureJobTemplate";
        internal const string SelectedJobTemplateChangedEvent = "local://SelectedJobTemplateChanged";
    }
}
