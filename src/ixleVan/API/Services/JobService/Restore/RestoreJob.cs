/*
 * Job subtype with no members of its own, registered as a KnownType on Job.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Services.JobService.Restore
{
    [DataContract]
    public class RestoreJob : Job
    {
    }
}
