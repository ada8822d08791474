using System;

namespace Zalvitec.ixleVan.Facade.Legacy.BackupJob
{
    /// <summary>
    /// Pairs job info with its schedule; equality and hash use both.
    /// </summary>
    [Serializable]
    public class LegacyScheduledJobInfoDTO : Common.DTO.DTOBase
    {
        public LegacyJobInfoDTO JobInfo { get; set; }
        public LegacyScheduleDTO Schedule { get; set; }
        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <returns>
        /// true if the specified object  is equal to the current object; otherwise, false.
        /// </returns>
        /// <param name="obj">The object to compare with the current object. </param><filterpriority>2</filterpriority>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            if (obj.GetType() != typeof (LegacyScheduledJobInfoDTO))
                return false;
            return Equals((LegacyScheduledJobInfoDTO) obj);
        }
        public bool Equals(LegacyScheduledJobInfoDTO other)
        {
            if (ReferenceEquals(null, other))
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Static Equals treats two nulls as equal and otherwise defers to each value's own
            // Equals.
            return Equals(other.JobInfo, JobInfo) && Equals(other.Schedule, Schedule);
        }
        public override int GetHashCode()
        {
            // A null part contributes 0, so with both JobInfo and Schedule null the hash is 0.
            return ((JobInfo != null ? JobInfo.GetHashCode() : 0)*397) ^ (Schedule != null ? Schedule.GetHashCode() : 0);
        }
    }
}
