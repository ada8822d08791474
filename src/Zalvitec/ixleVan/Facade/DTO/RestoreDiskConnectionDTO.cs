/*
 * Carries an ID, an IP address, a version string and an SSH shell command context. It has no
 * behaviour and, unlike the other records here, does not derive from DTOBase.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class RestoreDiskConnectionDTO
    {
        public Guid ID { get; set; }
        public string IpAddress { get; set; }
        public string Version { get; set; }
        public SshShellCommandContext AdapterContext { get; set; }
    }
}
