/*
 * Holds a feature's trial period, extension and expiration date, which LicenseDescriptor writes as
 * the IsTrial attributes.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Licensing.CoreLibrary.WCF
{
    [DataContract]
    public class TrialDescriptor
    {
        [DataMember]
        public int TrialPeriod { get; set; }

        [DataMember]
        public int Extension { get; set; }

        [DataMember]
        public DateTime ExpirationDate { get; set; }
    }
}
