/*
 * Handles the OpenManifest command by showing the manifest selection dialog. While a wait form is
 * up, it builds an FLRHelper from the entered location, credentials and key by creating a CIFS
 * repository and loading its save point. A non-null helper becomes a FileLevelRestoreConfigDTO
 * passed to the parent's FLR work item through LaunchFLR, and a null one produces an error box.
 * GetToolbarButtons adds the button that raises this command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.Commands;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.RepositoryHelpers;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Common;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Constants;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Views;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;
using Microsoft.Practices.CompositeUI;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.WorkItems
{
    public class ManifestSelectWorkItem : WorkItem, IToolbarController, IManifestSelectWorkItem
    {
        IRepositoryProvider _repositoryService;

        /// <summary>
        /// Marked required, so the container must supply a provider; the setter-only property just
        /// stores it for the helper delegate.
        /// </summary>
        [ServiceDependency(Required = true)]
        public IRepositoryProvider RepositoryService
        {
            set { _repositoryService = value; }
        }

        /// <summary>
        /// Returns a deferred job instead of doing the work: accessInfo is captured, and nothing is
        /// opened until the delegate is invoked. Each of the three steps has its own try block, and
        /// any failure yields null instead of throwing.
        /// </summary>
        private FLRHelperDelegate CreateFLRHelper(FileAccessInfo accessInfo)
        {
            FLRHelperDelegate FLRHelperWithArgs = delegate
            {
                FLRHelper helper;
                try
                {
                    helper = new FLRHelper();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ixleVanCommonStrings.ErrorAccessingMemory,
                        ixleVanCommonStrings.MEMORY_ACCESS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Get().WriteError("Error creating flr helper used to launch flr");
                    Logger.Get().WriteError(ex);
                    return null;
                }
                CIFSRepositoryDTO repository;
                string manifestPath;
                try
                {
                    // The account is the domain and user joined by a backslash, e.g. Domain "CORP"
                    // and Username "admin" give CORP\admin; manifestPath comes back through the
                    // out parameter for the save point lookup below.
                    repository = ManifestRepositoryFactory.CreateRepository(accessInfo.OriginalPath, accessInfo.Domain + "\\" + accessInfo.Username, accessInfo.Password, out manifestPath);
                    repository.EncryptionKey = accessInfo.Key;
                }
                catch (Exception ex)
                {
                    // A failure here or in the helper constructor shows a memory error box and
                    // returns null, so the handler then shows its manifest error as well.
                    MessageBox.Show(ixleVanCommonStrings.ErrorAccessingMemory,
                        ixleVanCommonStrings.MEMORY_ACCESS_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Logger.Get().WriteError("Error creating cifs repository used to launch flr");
                    Logger.Get().WriteError(ex);
                    return null;
                }

                try
                {
                    helper.Repository = repository;
                    SavePointDTO savePoint = _repositoryService.GetSavePointFromManifestRepository(manifestPath, repository);
                    helper.SavePoint = savePoint;
                    helper.VmName = savePoint.MachineName;

                    // this sets relative path to blank since the save point is in a different area, which would cause file excludes in flr to work incorrectly
                    var fileMapList = new List<FileMapEntry>();
                    // Entries are changed through the foreach variable, so these are the same
                    // objects the save point holds, and its own file map is blanked too.
                    foreach (FileMapEntry entry in savePoint.ManifestFileDTO.FileMaps)
                    {
                        entry.RelativeFilePath = "";
                        fileMapList.Add(entry);
                    }
                    helper.FileMapList = fileMapList;
                }
                catch (Exception ex)
                {
                    // No box is shown here; the null return makes the handler report the error.
                    // repository is always assigned by now because its own catch returns.
                    helper = null;
                    string error = ixleVanCommonStrings.ixleVanCannotAccessTheManifestFile + " " + repository.FormattedPath;
                    Logger.Get().WriteError(error);
                    Logger.Get().WriteError(ex);
                }
                return helper;
            };
            return FLRHelperWithArgs;
        }

        /// <summary>
        /// Result carried back from the delegate; all four members are set together, or the whole
        /// helper is null.
        /// </summary>
        private class FLRHelper
        {
            public CIFSRepositoryDTO Repository { get; set; }
            public string VmName { get; set; }
            public List<FileMapEntry> FileMapList { get; set; }
            public SavePointDTO SavePoint { get; set; }
        }

        /// <summary>
        /// Parameterless; its inputs reach it through the closure built in CreateFLRHelper.
        /// </summary>
        private delegate FLRHelper FLRHelperDelegate();

        [CommandHandler("OpenManifest")]
        public void OpenManifestEventHandler(object sender, EventArgs e)
        {
            Logger.Get().EnterMethod("OpenManifestEventHandler");

            try
            {
                IManifestSelectView manifestSelectView;
                // Reuses the view registered under this key if one exists, otherwise creates and
                // registers it, so later opens get the same instance.
                manifestSelectView = Items.Get<IManifestSelectView>("ManifestSelectView") ??
                                     Items.AddNew<ManifestSelectorView>("ManifestSelectView");

                DialogResult dlgResult;
                if (manifestSelectView != null)
                {
                    dlgResult = manifestSelectView.ShowDialog();
                }
                else
                {
                    throw new ApplicationException("Unable to open view to select manifest");
                }

                // Only Cancel stops here; any other dialog result goes on to read AccessInfo.
                if (dlgResult == DialogResult.Cancel)
                    return;

                FileAccessInfo accessInfo = manifestSelectView.AccessInfo;
                FLRHelper toPorcess = null;
                // The wait form's result is cast back with as, so anything that is not an
                // FLRHelper, including null, counts as failure.
                object waitResult = WaitForm.Show(ixleVanCommonStrings.ixleVanIsOpeningTheSavePoint, CreateFLRHelper(accessInfo));
                if (waitResult != null)
                {
                    toPorcess = waitResult as FLRHelper;
                }
                if (toPorcess != null)
                {
                    var flrInfo = new FileLevelRestoreConfigDTO(
                        toPorcess.VmName, toPorcess.Repository, toPorcess.SavePoint, toPorcess.FileMapList, true);

                    //Selects VM and runs FLR
                    IFLRWorkItem flrWorkItem = Parent.WorkItems.Get<FLRWorkItem>(WorkItemNames.FLR_WORK_ITEM);
                    flrWorkItem.LaunchFLR(flrInfo);
                }
                else
                {
                    string error = ixleVanCommonStrings.ixleVanCannotAccessTheManifestFile;
                    Logger.Get().WriteError(error);
                    MessageBox.Show(error,
                        ixleVanCommonStrings.ErrorAccessingManifestFile, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // Exceptions, including the one thrown when no view is available, are only logged
                // by message, so the user sees no dialog for them.
                Logger.Get().WriteError(ex.Message);
            }
            Logger.Get().LeaveMethod("OpenManifestEventHandler");
        }

        /// <summary>
        /// Any group other than Repositories gets an empty list; the button's command name must
        /// match the CommandHandler attribute on OpenManifestEventHandler.
        /// </summary>
        public System.Collections.Generic.List<Zalvitec.ixleVan.Client.Common.TbButton> GetToolbarButtons(string group)
        {
            var original = new List<TbButton>();
            if (group == "Repositories")
            {
                var openManifest = new TbButton(ixleVanCommonStrings.FLRFromManifest,
                                                            "OpenManifest",
                                                            Shortcut.None,
                                                            Client.FileLevelRestoreModule.Properties.Resources.FileLevelRestoreFromManifest16x16,
                                                            true, TbButton.ButtonType.Button, 20);
                original.Add(openManifest);
            }
            return original;
        }
    }
}
