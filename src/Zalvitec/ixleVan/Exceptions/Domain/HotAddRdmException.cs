/*
 * Carries a caller-supplied message for a failed hot add of an RDM.
 */
using System;


namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class HotAddRdmException : Exception
    {
        public HotAddRdmException(string message) : base(message) { }
    }
}
