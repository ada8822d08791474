/*
 * Job subtype with no members of its own, registered as a KnownType on Job.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Services.JobService.Backup
{
    [DataContract]
    public class BackupJob : Job
    {
    }
}
