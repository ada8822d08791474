using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Xunit;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Scheduling;
using static ixleVan.Tests.Service.ServiceTests;

namespace ixleVan.Tests.Backup
{
    /// <summary>
    /// A backup job template saved through the ixleVan service with a daily schedule at the next whole minute
    /// (the schedule's finest step) runs at that time: the template's scheduling cache entry (JobTemplateBE.Schedule)
    /// expires and creates the template's job, as "Run now" does. The service polls that cache every 60 s
    /// (ManagerController's caching configuration), so the job starts within a minute after its time, also on the day
    /// its schedule ends by. A schedule whose one run has passed does not run (it ran at every poll).
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class ScheduledRunTests
    {
        [Fact]
        public void ScheduledTemplate_RunsAtItsTime()
        {
            WithService(service =>
            {
                var connections = Provider<IConnectionProvider>();
                var inventory = Provider<IInventoryProvider>();
                var jobs = Provider<IJobProvider>();
                WhenStarted(service, connections.GetAllVirtualConnections);
                var args = new ConnectionDTOEventArgs(NotificationTypes.Add, new VcConnectionDTO("127.0.0.1", new WebServiceCredentialsDTO("root", "vmware", 1, 443)));
                connections.ValidateAsync(args);
                connections.SaveAsync(args);
                var vc = connections.GetAllVirtualConnections().Single(c => c.Host == "127.0.0.1");
                try
                {
                    VirtualMachineNodeDTO vm = null;
                    for (DateTime until = DateTime.Now.AddMinutes(1); vm == null && DateTime.Now < until; Thread.Sleep(1000))
                        vm = inventory.GetViewAsHostsAndClusters("127.0.0.1").FirstOrDefault()?.Flatten().OfType<VirtualMachineNodeDTO>().FirstOrDefault(v => v.Name == "web01");
                    Assert.NotNull(vm);
                    var repository = RunNowTests.SaveSftpRepository();
                    DateTime now = DateTime.Now;
                    DateTime at = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0).AddMinutes(1);
                    Func<string, RecurrenceDTO, BackupJobTemplateDTO> save = (name, schedule) =>
                    {
                        var t = RunNowTests.NewTemplate(name, vm, vc, repository, JobActionTypes.RunOnSchedule);
                        t.RecurrenceSchedule = schedule;
                        jobs.SaveJobTemplate(t);
                        return t;
                    };
                    // daily, ending by that day (as the wizard's End by writes it)
                    var template = save("web01 nightly", new RecurrenceDTO
                    {
                        Frequency = ScheduleFrequencyTypes.Daily, DaysOfWeek = ScheduleDaysOfWeekTypes.All, Interval = 1, StartTime = at,
                        Type = ScheduleTypes.Explicit, RangeLimit = ScheduleRangeLimitTypes.LimitByDate, RangeStartDate = now, RangeEndDate = at.Date, RangeMaxOccurrences = 10
                    });
                    // as the wizard's schedule page writes one left without a pattern (one run at its start), whose start has passed
                    var once = save("web01 once", new RecurrenceDTO { Frequency = ScheduleFrequencyTypes.Cycle, StartTime = at.AddMinutes(-2), RangeStartDate = at.AddMinutes(-2) });

                    JobDTO job = null;
                    for (DateTime until = at.AddSeconds(70); job == null && DateTime.Now < until; Thread.Sleep(1000))
                        job = jobs.GetAllJobsByTemplateId(template.ID).FirstOrDefault();
                    Thread.Sleep(5000);
                    var onceJobs = jobs.GetAllJobsByTemplateId(once.ID);
                    jobs.RemoveJobTemplate(template.ID);
                    jobs.RemoveJobTemplate(once.ID);

                    Assert.NotNull(job);
                    Assert.InRange(job.StartedOn, at, at.AddSeconds(70));
                    Assert.Empty(onceJobs);
                }
                finally
                {
                    connections.Remove(new ConnectionDTOEventArgs(NotificationTypes.Remove, vc));
                }
            });
        }

        /// <summary>
        /// A monthly schedule on day 31 that starts in a 30-day month runs on that month's last day, then on the 31st.
        /// </summary>
        [Fact]
        public void MonthlyScheduleOnDay31_RunsOnTheLastDayOfShorterMonths()
        {
            int year = DateTime.Today.Year + 1;
            var schedule = new Zalvitec.ixleVan.Domain.Scheduling.RecurrenceBE(new RecurrenceDTO
            {
                Frequency = ScheduleFrequencyTypes.Monthly, Type = ScheduleTypes.Explicit, Interval = 1, DayOfMonth = 31,
                StartTime = new DateTime(year, 4, 10, 1, 30, 0), RangeStartDate = new DateTime(year, 4, 10), RangeLimit = ScheduleRangeLimitTypes.NoLimit
            });

            Assert.Equal(new DateTime(year, 4, 30, 1, 30, 0), schedule.NextRecurrence);
            Assert.Equal(new DateTime(year, 5, 31, 1, 30, 0), schedule.GetNextOccurrence(new DateTime(year, 5, 1)));
        }
    }
}
