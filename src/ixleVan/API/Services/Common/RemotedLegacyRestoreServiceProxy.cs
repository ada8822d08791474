/*
 * Forwards legacy-restore requests from the API to the ILegacyRestoreProvider service through a
 * .NET Remoting proxy created once in the constructor. Progress and failures of a restore run come
 * back only through the four event handlers passed to RunLegacyRestore; the proxy neither
 * subscribes to them nor wraps them. Credentials for reading a legacy info file are passed as
 * plain strings straight to the remote side.
 */
using System;
using ixleVan.API.Services.Common;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces;
using Gurock.SmartInspect;

namespace ixleVan.API.Services.Common
{
    public class RemotedLegacyRestoreServiceProxy : ILegacyRestoreProvider
    {
        private readonly ILegacyRestoreProvider remoteService;

        public RemotedLegacyRestoreServiceProxy()
        {
            try
            {
                // EnterMethod and LeaveMethod are paired through try/finally, so the log nesting
                // stays balanced if the remote lookup throws.
                SiAuto.Main.EnterMethod("RemotedLegacyRestoreServiceProxy");

                SiAuto.Main.LogDebug("Getting Remote Legacy Restore Service Instance.");
                var type = typeof(ILegacyRestoreProvider);
                // No connection is made here; Activator.GetObject only builds the proxy, so a bad
                // service location surfaces on the first call.
                remoteService = (ILegacyRestoreProvider)Activator.GetObject(type, LocalSettings.ServiceLocation + URICreator.GetURI(type));
                SiAuto.Main.LogDebug("OK.");
            }
            finally
            {
                SiAuto.Main.LeaveMethod("RemotedLegacyRestoreServiceProxy");
            }
        }


        #region ILegacyRestoreProvider Members

        public void RunLegacyRestore(RestoreSavePointDTO restoreSavePointDTO, bool powerOn, bool overWrite, EventHandler<LegacyRestoreArgs> taskProgress, EventHandler<LegacyRestoreArgs> subTaskProgress, EventHandler<LegacyRestoreArgs> taskFailed, EventHandler<LegacyRestoreArgs> taskExecuting)
        {
            // Arguments and handlers go through unchanged and in the same order; whether and when
            // each handler fires depends on the remote provider.
            remoteService.RunLegacyRestore(restoreSavePointDTO, powerOn, overWrite, taskProgress, subTaskProgress, taskFailed, taskExecuting);
        }

        public IVirtualMachineConfig GetLegacyConfigFromConfigFile(LegacyFileDTO legacyFileDTO)
        {
            return remoteService.GetLegacyConfigFromConfigFile(legacyFileDTO);
        }

        public LegacyFileDTO GetLegacyFileDTO(string infoFile, string userName, string passWord, string domain)
        {
            return remoteService.GetLegacyFileDTO(infoFile, userName, passWord, domain);
        }

        public SavePointDTO UpdateLegacySavePoint(string infoFile, string userName, string passWord, string domain)
        {
            return remoteService.UpdateLegacySavePoint(infoFile, userName, passWord, domain);
        }

        #endregion
    }
}
