/*
 * Names four kinds of binding list: job, task, template and template task.
 */
namespace Zalvitec.ixleVan.Client.MyJobsModule.UIItems
{
    public enum BindingListType
    {
        Job, Task, Template, TemplateTask
    }
}
