using System;
using ixleVan.API.Services.Mapping;
using ixleVan.API.Types.Job;
using Xunit;
using Zalvitec.ixleVan.Facade.Scheduling;

namespace ixleVan.Tests.API
{
    public class ScheduleMappingTests
    {
        /// <summary>
        /// A job template's schedule as the vAPI hands it to the cmdlets and back (ScheduleDTOMapper): the mapper
        /// goes by the enum names, so each range limit must come out under the name the other side knows.
        /// </summary>
        [Fact]
        public void Schedule_ToTheApiAndBack_KeepsItsRangeLimit()
        {
            var mapper = new ScheduleDTOMapper();
            var recurrence = new RecurrenceDTO { RangeLimit = ScheduleRangeLimitTypes.NoLimit, RangeMaxOccurrences = 3 };

            var schedule = mapper.FromDTO<Schedule>(recurrence, false);
            var back = mapper.ToDTO<RecurrenceDTO>(schedule);

            Assert.Equal(ScheduleRangeLimitType.NoLimit, schedule.RangeLimit);
            Assert.Equal(ScheduleRangeLimitTypes.NoLimit, back.RangeLimit);
            Assert.Equal(3, back.RangeMaxOccurrences);
        }
    }
}
