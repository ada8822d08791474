using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum JobSearchTemplateType
    {
        [ReadableDescription("JobSearchTemplateTypeHistoricFriendlyName", "JobSearchTemplateTypeHistoricDescription")]
        Historic = 1,

        [ReadableDescription("JobSearchTemplateTypeOnDemandFriendlyName", "JobSearchTemplateTypeOnDemandDescription")]
        OnDemand = 2,

        [ReadableDescription("JobSearchTemplateTypeScheduledFriendlyName", "JobSearchTemplateTypeScheduledDescription")]
        Scheduled = 3,

        [ReadableDescription("JobSearchTemplateTypeDisabledFriendlyName", "JobSearchTemplateTypeDisabledDescription")]
        Disabled = 4,
    }
}
