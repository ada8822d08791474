using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Views
{
    /// <summary>
    /// The rest of the week view's creation filter: an upcoming job's appointment shows the job template's name.
    /// </summary>
    public partial class UltraWeekViewCustomText
    {
        public void AfterCreateChildElements(UIElement parent)
        {
            foreach (UIElement element in parent.ChildElements)
            {
                Appointment appointment = element.GetContext(typeof(Appointment), false) as Appointment;
                JobTemplateDTO jobTemplate = appointment == null ? null : appointment.Tag as JobTemplateDTO;
                if (jobTemplate != null)
                    element.Text = jobTemplate.Name;
            }
        }
    }
}
