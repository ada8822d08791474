/*
 * Holds one retention policy's save-point count, thresholds and space-saving technology type, with
 * value equality over those four values and a matching hash.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Legacy.BackupJob
{
    [Serializable]
    public class RetentionPolicyInfoDTO : DTOBase
    {
        public int RetentionPolicySavePoints { get; set; }
        public int RetentionPolicyThresholdCount { get; set; }
        public int RetentionPolicyThresholdPercentage { get; set; }
        public SpaceSavingTechnologyTypes SpaceSavingTechnologyType { get; set; }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // An exact type match is required, so subclass instances never equal this type.
            if (obj.GetType() != typeof (RetentionPolicyInfoDTO))
                return false;

            return Equals((RetentionPolicyInfoDTO) obj);
        }
        public bool Equals(RetentionPolicyInfoDTO other)
        {
            if (ReferenceEquals(null, other))
                return false;

            if (ReferenceEquals(this, other))
                return true;

            // All four values must match. The enum goes through the static object.Equals, which
            // boxes both values.
            return other.RetentionPolicySavePoints == RetentionPolicySavePoints &&
                   other.RetentionPolicyThresholdCount == RetentionPolicyThresholdCount &&
                   other.RetentionPolicyThresholdPercentage == RetentionPolicyThresholdPercentage &&
                   Equals(other.SpaceSavingTechnologyType, SpaceSavingTechnologyType);
        }
        /// <summary>
        /// Mirrors the four fields compared in Equals. The first count seeds the result, and each
        /// later value is folded in as result*397 XOR value; for example, save points 1 and
        /// threshold count 2 give 397 ^ 2 = 399 before the next step.
        /// </summary>
        public override int GetHashCode()
        {
            int result = RetentionPolicySavePoints;
            result = (result*397) ^ RetentionPolicyThresholdCount;
            result = (result*397) ^ RetentionPolicyThresholdPercentage;
            result = (result*397) ^ SpaceSavingTechnologyType.GetHashCode();
            return result;
        }
    }
}
