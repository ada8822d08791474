/*
 * Reports that the datastore for a disk being restored was not found on a host, inserting the host
 * and then the short path into a localized template.
 */
using System;
using System.Runtime.Serialization;

using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Exceptions.Domain
{
    [Serializable]
    public class RestoreDiskDatastoreNotFoundException : Exception
    {
        /// <summary>
        /// Shared by both public constructors so their messages stay identical; static because it
        /// runs inside the base constructor call, before the instance exists.
        /// </summary>
        private static string __BuildMessage(string host, string shortPath)
        {
            return string.Format(ixleVanCommonStrings.ErrorRestoreDiskDatastoreNotFound,
                                                        host,
                                                        shortPath);
        }

        public RestoreDiskDatastoreNotFoundException(string host, string shortPath)
            : base(
                __BuildMessage(host, shortPath))
        {
        }

        public RestoreDiskDatastoreNotFoundException(string host, string shortPath, Exception inner)
            : base(__BuildMessage(host, shortPath),
                   inner)
        {
        }

        protected RestoreDiskDatastoreNotFoundException(SerializationInfo info, StreamingContext context)
            : base(
                info, context)
        {
        }
    }
}
