/*
 * Client-side wrapper for the legacy restore provider. The constructor builds a .NET Remoting
 * proxy to ILegacyRestoreProvider, and each method then forwards its arguments unchanged to that
 * proxy and returns its result. Activator.GetObject only creates the proxy without contacting the
 * server, so an unreachable service shows up on the first forwarded call, not at construction.
 * Every forwarding method must run before Dispose, because Dispose nulls the proxy field.
 */
#region Using Statements
using System;
using Zalvitec.Common;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Services
{
    public class LegacyRestoreService : ILegacyRestoreProvider
    {
        private ILegacyRestoreProvider _remoteLegacyRestoreService;

        /// <summary>
        /// Constructor
        /// </summary>
        public LegacyRestoreService()
        {
            // The same interface type is used twice: once to request the proxy and once to derive
            // its URI.
            Type serviceType = typeof(ILegacyRestoreProvider);

            // The endpoint is LocalSettings.ServiceLocation concatenated directly with
            // URICreator's URI for the type, so any separator between the two must already be part
            // of one of those strings.
            _remoteLegacyRestoreService = (ILegacyRestoreProvider)Activator.GetObject(
                serviceType,
                LocalSettings.ServiceLocation + URICreator.GetURI(serviceType)
                );
        }


        #region IDisposeable
        /// <summary>
        /// Simple Dispose
        /// </summary>
        public void Dispose()
        {
            // Dispose only drops the reference; it makes no remote cleanup call, and a forwarding
            // method called afterwards dereferences null.
            _remoteLegacyRestoreService = null;
        }
        #endregion

        /// <summary>
        /// Run Legacy Restore
        /// </summary>
        /// <param name="restoreSavePointDTO"></param>
        /// <param name="powerOn"></param>
        /// <param name="overWrite"></param>
        /// <param name="taskProgress"></param>
        /// <param name="subTaskProgress"></param>
        /// <param name="taskFailed"></param>
        /// <param name="taskExecuting"></param>
        public void RunLegacyRestore(RestoreSavePointDTO restoreSavePointDTO, bool powerOn, bool overWrite, EventHandler<ixleVan.Facade.Enumerations.LegacyRestoreArgs> taskProgress, EventHandler<LegacyRestoreArgs> subTaskProgress, EventHandler<LegacyRestoreArgs> taskFailed, EventHandler<LegacyRestoreArgs> taskExecuting)
        {
            // The four event handler delegates are passed to the remote provider exactly as the
            // caller supplied them.
            _remoteLegacyRestoreService.RunLegacyRestore(restoreSavePointDTO, powerOn, overWrite, taskProgress, subTaskProgress, taskFailed, taskExecuting);
        }

        /// <summary>
        /// The user name, password and domain are forwarded as plain strings alongside the info
        /// file path.
        /// </summary>
        public SavePointDTO UpdateLegacySavePoint(string infoFile, string userName, string passWord, string domain)
        {
            return _remoteLegacyRestoreService.UpdateLegacySavePoint(infoFile, userName, passWord, domain);
        }

        /// <summary>
        /// The legacy file DTO goes straight to the remote provider, which returns the virtual
        /// machine configuration.
        /// </summary>
        public IVirtualMachineConfig GetLegacyConfigFromConfigFile(LegacyFileDTO legacyFileDTO)
        {
            return _remoteLegacyRestoreService.GetLegacyConfigFromConfigFile(legacyFileDTO);
        }

        /// <summary>
        /// Uses the same argument shape as UpdateLegacySavePoint but returns a LegacyFileDTO, which
        /// GetLegacyConfigFromConfigFile accepts.
        /// </summary>
        public LegacyFileDTO GetLegacyFileDTO(string infoFile, string userName, string passWord, string domain)
        {
            return _remoteLegacyRestoreService.GetLegacyFileDTO(infoFile, userName, passWord, domain);
        }
    }
}
