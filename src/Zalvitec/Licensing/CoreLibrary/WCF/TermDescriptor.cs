/*
 * Holds the expiration date of a term-limited feature, written as the IsTerm element.
 */
using System;
using System.Runtime.Serialization;

namespace Zalvitec.Licensing.CoreLibrary.WCF
{
    [DataContract]
    public class TermDescriptor
    {
        [DataMember]
        public DateTime ExpirationDate { get; set; }
    }
}
