/*
 * Runs file-level restore for one selected save point and queues the restore jobs the user picks.
 * A launch starts from a toolbar command, a global event or a prebuilt config. It re-checks the
 * save point, picks Windows, Linux or NVSD handling, checks licensing and the needed service or
 * appliance, then shows the file selector view modally until it closes. While the view is open it
 * calls back into this work item to list volumes, set mount paths and turn selections into restore
 * tasks. Each task's events are re-published to event-broker subscribers, and each task is unwired
 * when it stops or finishes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.ServiceProcess;
using System.Windows.Forms;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinToolbars;

using Zalvitec.Logging;
using Zalvitec.Win32;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.ConfigOptionsModule;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Views;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.FLR;
using Zalvitec.ixleVan.FileLevelRestore;
using Zalvitec.ixleVan.Facade.Repositories;

using Apps = Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants.NodeNames;
using Strings = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.WorkItems
{
    /// <summary>
    /// Composite UI work item that also supplies the FLR toolbar button. FLRInfo, RestoreBin and
    /// RestorePath hold the state of the current launch, and the restore methods depend on them.
    /// </summary>
    public class FLRWorkItem : WorkItem, IToolbarController, IFLRWorkItem
    {
        /// <summary>
        /// Service properties are injected by the Composite UI builder when the work item is built.
        /// Required = true makes the build fail if a service is not registered.
        /// </summary>
        [ServiceDependency(Required = true)]
        public IWindowsFLRProvider WindowsFlrService { get; set; }
        [ServiceDependency(Required = true)]
        public ILinuxFLRProvider LinuxFlrService { get; set; }
        [ServiceDependency(Required = true)]
        public IVirtualApplianceProvider VirtualApplianceService { get; set; }
        [ServiceDependency(Required = true)]
        public IRepositoryProvider RepositoryService { private get; set; }
        [ServiceDependency(Required = true)]
        public IActiveSavePointService ActiveSavePointService { private get; set; }
        [ServiceDependency(Required = true)]
        public IConfigurationOptionsProvider ConfigurationOptionsProvider { private get; set; }
        [ServiceDependency(Required = true)]
        public ILicensingProvider LicenseProvider { private get; set; }

        /// <summary>
        /// Set at the start of LaunchFLR. Its Type is filled in there too, and the restore methods,
        /// Cleanup and VMName read it, so they only work after a launch.
        /// </summary>
        public FileLevelRestoreConfigDTO FLRInfo { get; private set; }

        /// <summary>
        /// Selected items waiting to be restored. They are NvsdNode objects for NVSD repositories
        /// and FileSystemInfo objects otherwise, and RestoreItems casts them the same way.
        /// </summary>
        private ArrayList _restoreBin;
        private RestoreTaskQueue _restoreTaskQueue;

        /// <summary>
        /// Created lazily on first read, so the same queue is kept for the life of the work item.
        /// </summary>
        public RestoreTaskQueue RestoreTaskList
        {
            get { return _restoreTaskQueue ?? (_restoreTaskQueue = new RestoreTaskQueue()); }
        }

        /// <summary>
        /// Throws if read before LaunchFLR has set FLRInfo.
        /// </summary>
        public string VMName
        {
            get { return FLRInfo.VMName; }
        }

        public ArrayList RestoreBin
        {
            get
            {
                if (_restoreBin == null)
                    _restoreBin = new ArrayList();
                return _restoreBin;
            }
        }

        public string RestorePath { get; set; }

        public bool SnapshotsExist { get; set; }

        #region Methods
        /// <summary>
        /// Named delegate types give the lambdas a concrete type, so they can be passed as a
        /// Delegate to WaitForm.Show.
        /// </summary>
        private delegate FLRFileSelectorView CreateView();

        private delegate string VerifySavepointIntegrityDelegate();

        /// <summary>
        /// Each read returns a new delegate that builds the selector view through Items, under the
        /// fixed id "FLRSelectorView". LaunchFLR later looks the view up and removes it by that id.
        /// </summary>
        private CreateView LaunchingFlrMethod
        {
            get
            {
                return delegate
                {
                    var v = Items.AddNew<FLRFileSelectorView>("FLRSelectorView");
                    return v;
                };
            }
        }

        /// <summary>
        /// Sets FLRInfo and stamps info.Type. It rejects NVSD and DataDomain repositories without a
        /// Pro license. Linux work is wrapped in a delegate. For every other type, including
        /// Unknown, the local FLR Windows service must exist and be running. The chosen delegate
        /// runs under a wait form, and the view it returns is shown modally. Any exception is
        /// logged and shown in a message box.
        /// </summary>
        public void LaunchFLR(FileLevelRestoreConfigDTO info)
        {
            Logger.Get().EnterMethod("LaunchFLR");

            FLRInfo = info;
            FLRFileSelectorView v = null;

            try
            {
                // FLRInfo and info are the same object, so this assignment is what later makes
                // FLRInfo.Type usable.
                info.Type = DetermineFlrType(info.Repository, info.SavePoint);

                if ((info.Type == FlrType.NVSD) && (LicenseProvider.IsLicensePro() == false))
                {
                    MessageBox.Show(Strings.NVSDRepoTypeNotSuppoted, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                if ((info.Repository.Type == RepositoryTypes.DataDomain) && (LicenseProvider.IsLicensePro() == false))
                {
                    MessageBox.Show(Strings.DDBRepoTypeNotSuppoted, Strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Delegate launchingFlrDelegate;

                if (info.Type == FlrType.Linux)
                {
                    // Order matters here. The appliance info must be set before the appliance is
                    // fetched, and the tools are injected and the share mapped only after the ping
                    // succeeds. Any failed check returns null instead of a view.
                    launchingFlrDelegate = new CreateView(() =>
                                                              {
                                                                  // Only licensed Linux appliances can be used as a Linux FLR appliance
                                                                  if (!CheckLinuxFlrLicensing()) return null;

                                                                  // Check if we know what Linux virtual appliance to target for FLR
                                                                  if (!CheckLinuxFlrConfiguration()) return null;

                                                                  // Make sure we have info to talk to the Linux virtual appliance
                                                                  var flrOptions = ConfigurationOptionsProvider.GetConfigOptionsDTO(ConfigOptionsTypes.LinuxFLR) as ConfigOptionsLinuxFLRDTO;
                                                                  LinuxFlrService.SetLinuxVirtualApplianceInfo(flrOptions);

                                                                  // Check if the Linux virtual appliance is reachable over the network
                                                                  var app = LinuxFlrService.GetLinuxFLRVirtualAppliance();
                                                                  // The appliance address is resolved from the host of
                                                                  // its first connection.
                                                                  var appIP = VirtualApplianceService.GetVAIPAddress(app.VirtualApplianceUUID,
                                                                                                                          app.VAConnections[0].HostName);
                                                                  if (!PingLinuxFlrVirtualAppliance(appIP))
                                                                  {
                                                                      // Nope... so give error message and bail.
                                                                      InvokeShowMessageBox(string.Format(Strings.LinuxFLRVaNotReachable, app.Name),
                                                                                                         Strings.LinuxFLR,
                                                                                                         MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                                      return null;
                                                                  }

                                                                  LinuxFlrService.InjectToolsToVirtualAppliance(flrOptions);

                                                                  AddConnectionToLinuxMountPath(appIP);

                                                                  var v = LaunchingFlrMethod();

                                                                  return v;
                                                              });
                    
                }
                else
                {
                    // Looks up the Windows service whose name matches the localized service-name
                    // string. A null result means the service is not installed.
                    var serv = ServiceController.GetServices().Where(s => s.ServiceName == Strings.FLRServiceName).FirstOrDefault();
                    if (serv == null)
                    {
                        MessageBox.Show(Strings.FLRServiceNotInstalledMessage, Strings.FLRServiceErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    if (!serv.Status.Equals(ServiceControllerStatus.Running))
                    {
                        MessageBox.Show(Strings.FLRServiceErrorMessage, Strings.FLRServiceErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    launchingFlrDelegate = LaunchingFlrMethod;
                }

                // WaitForm.Show returns whatever the delegate returns: the view, or null when a
                // Linux check failed.
                var result = WaitForm.Show(Strings.OpeningManifest, launchingFlrDelegate);

                if (result != null)
                {
                    v = result as FLRFileSelectorView;
                }
                else
                {
                    // On a null result this falls back to whatever view is stored under the same
                    // id. If none exists, v stays null and nothing is shown.
                    v = Items.Get<FLRFileSelectorView>("FLRSelectorView");
                }

                if (v != null)
                {
                    v.ShowDialog();
                }
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("FLRWI launch exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                MessageBox.Show(e.Message, Strings.FLRServiceErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Removing the view from Items and disposing it keeps one launch's view from
                // lingering in the collection after ShowDialog returns or after an error.
                if (v != null)
                {
                    Items.Remove(v);
                    v.Dispose();
                }
                
                Logger.Get().LeaveMethod("LaunchFLR");
            }
        }

        /// <summary>
        /// Fetches a disk's volumes from the Windows provider only once. A non-null Volumes list is
        /// treated as already loaded and left alone.
        /// </summary>
        public void FillVolumes(VmdkListItem vmdk)
        {
            Logger.Get().EnterMethod(vmdk.Name);
            try
            {
                if (vmdk.Volumes != null) 
                    return;

                vmdk.Volumes = WindowsFlrService.GetVolumes(vmdk.Uuid);
            }
            finally
            {
                Logger.Get().LeaveMethod(vmdk.Name);
            }
        }

        /// <summary>
        /// Skips the call when the volume already has a mount path. A null volume is still passed
        /// on to the provider.
        /// </summary>
        public void SetMountPath(Volume selectedVolume, string diskName, int volumeIndex)
        {
            if (selectedVolume != null && !string.IsNullOrEmpty(selectedVolume.MountPath)) 
                return;

            WindowsFlrService.SetMountPath(selectedVolume, diskName, volumeIndex);
        }

        /// <summary>
        /// Cancels the network share connection mapped by AddConnectionToLinuxMountPath. Only
        /// Windows FLR returns early, so NVSD also reaches the cancel call.
        /// </summary>
        public void Cleanup()
        {
            // Windows FLR has no Linux share connection, nothing to do
            if (FLRInfo.Type == FlrType.Windows) 
                return;

            Logger.Get().EnterMethod("CancelConnectionToLinuxMountPath");
            try
            {
                Networking.CancelConnection(LinuxFlrService.GetVirtualApplianceSharePath(), true);
                Logger.Get().WriteDebug("CancelConnection.  Location: {0}", LinuxFlrService.GetVirtualApplianceSharePath());
            }
            finally
            {
                Logger.Get().LeaveMethod("CancelConnectionToLinuxMountPath");
            }
        }

        /// <summary>
        /// source, displaySource and newFileNames are read by the same index. A null newFileNames
        /// gives an empty name, which makes RestoreItem use the source file name.
        /// </summary>
        public void RestoreItems(List<System.IO.FileSystemInfo> source, string theRestorePath, string[] displaySource, string[] newFileNames)
        {
            var i = 0;
            foreach (System.IO.FileSystemInfo src in source)
            {
                RestoreItem(src, theRestorePath, displaySource[i], newFileNames == null ? string.Empty : newFileNames[i]);
                i++;
            }
        }

        /// <summary>
        /// Builds a restore task for a Windows or Linux item and adds it to the queue. Any other
        /// FLR type throws. A task is dropped without notice when an equal one is still running or
        /// not started.
        /// </summary>
        public void RestoreItem(System.IO.FileSystemInfo source, string restorePath, string displaySource, string newFileName)
        {
            try
            {
                Logger.Get().EnterMethod("FLRWorkItem.RestoreItem");

                if (FLRInfo.Type != FlrType.Windows && FLRInfo.Type != FlrType.Linux)
                    throw new Exception("Invalid FLR type");

                // An empty newFileName means the item keeps its own name, so the file name is
                // appended to the display path unless it is already there. For example,
                // "C:\a\b.txt" gives "b.txt". A displaySource of "Disk1\a" becomes
                // "Disk1\a\b.txt", while "Disk1\a\b.txt" is left as it is.
                if (newFileName.Equals(string.Empty))
                {
                    var fileName = source.FullName.Substring(source.FullName.LastIndexOf("\\", StringComparison.CurrentCulture) + 1);
                    if (displaySource.IndexOf(fileName) < 0 || displaySource.Substring(displaySource.IndexOf(fileName)) != fileName)
                    {
                        displaySource = displaySource + "\\" + fileName;
                    }
                }

                var task = new FLRRestoreTask(source.FullName, restorePath, displaySource, newFileName, FLRInfo.Type);
                
                // Two tasks count as duplicates only when both their source and destination match.
                // A duplicate whose status is neither Running nor NotStarted does not block a new
                // task.
                foreach (FLRRestoreTask randomTask in RestoreTaskList)
                {
                    //checking both the source file path and the destination folder
                    //if either path is different, allow the restore to queue

                    //Restore the same file multiple times, once it has completed.
                    if (randomTask.SourceFolder == task.SourceFolder
                        && randomTask.DestinationFolder == task.DestinationFolder)
                    {
                        if (randomTask.Status == Strings.Running || randomTask.Status == Strings.NotStarted)
                        {
                            return;
                        }
                    }
                }

                // Handlers are attached before the task joins the queue, so events the task raises
                // once queued are forwarded to the event broker.
                WireTask(task);

                RestoreTaskList.Add(task);
            }
            finally
            {
                Logger.Get().LeaveMethod("FLRWorkItem.RestoreItem");
            }
        }

        /// <summary>
        /// The NVSD form of RestoreItem. It accepts only the NVSD FLR type, builds its paths with
        /// "/" separators, and applies the same duplicate check against the shared queue.
        /// </summary>
        public void RestoreNvsdItem(NvsdNode nvsdNode, string restorePath, string displaySource, string newFileName)
        {
            try
            {
                Logger.Get().EnterMethod("FLRWorkItem.RestoreItem");

                if (FLRInfo.Type != FlrType.NVSD)
                    throw new Exception("Invalid FLR type");

                var path = nvsdNode.Path;
                if (newFileName.Equals(string.Empty))
                {
                    // For example, the node path "/vol/dir/f.dat" gives the file name "f.dat".
                    // That name is appended to displaySource unless displaySource already ends
                    // with it.
                    var fileName = path.Substring(path.LastIndexOf("/", StringComparison.CurrentCulture) + 1);
                    if (displaySource.IndexOf(fileName) < 0 || displaySource.Substring(displaySource.IndexOf(fileName)) != fileName)
                    {
                        displaySource = displaySource + "/" + fileName;
                    }
                }

                // The NVSD task is stored and compared as an FLRRestoreTask, so it shares one
                // queue and one wiring path with the file-system tasks.
                var task = new FLRRestoreTaskNvsd(nvsdNode, restorePath, displaySource, newFileName);

                foreach (FLRRestoreTask randomTask in RestoreTaskList)
                {
                    //checking both the source file path and the destination folder
                    //if either path is different, allow the restore to queue

                    //Restore the same file multiple times, once it has completed.
                    if (randomTask.SourceFolder == task.SourceFolder
                        && randomTask.DestinationFolder == task.DestinationFolder)
                    {
                        if (randomTask.Status == Strings.Running || randomTask.Status == Strings.NotStarted)
                        {
                            return;
                        }
                    }
                }

                WireTask(task);

                RestoreTaskList.Add(task);
            }
            finally
            {
                Logger.Get().LeaveMethod("FLRWorkItem.RestoreItem");
            }
        }

        /// <summary>
        /// Restores every item in RestoreBin into RestorePath. The repository type decides whether
        /// each item is cast to NvsdNode or to FileSystemInfo. displaySource and newFileNames must
        /// line up with RestoreBin by index.
        /// </summary>
        public void RestoreItems(string[] displaySource, string[] newFileNames)
        {
            Logger.Get().EnterMethod("FLRWorkItem.RestoreItems");

            for (int i = 0; i < RestoreBin.Count; i++)
            {
                if (FLRInfo.Repository.Type == RepositoryTypes.NVSD)
                {
                    RestoreNvsdItem((NvsdNode)RestoreBin[i], RestorePath, displaySource[i],
                                    newFileNames == null ? string.Empty : newFileNames[i]);

                }
                else
                {
                    RestoreItem((System.IO.FileSystemInfo)RestoreBin[i], RestorePath, displaySource[i], newFileNames == null ? string.Empty : newFileNames[i]);
                }
            }

            Logger.Get().LeaveMethod("FLRWorkItem.RestoreItems");
        }

        /// <summary>
        /// Forwards a task's progress update to the FLRTaskUpdate publication.
        /// </summary>
        private void FlrTaskUpdateHandler(object sender, EventArgs e)
        {
            Logger.Get().EnterMethod("task_FLRTaskUpdate");
            FLRTaskUpdate(sender, e);
            Logger.Get().LeaveMethod("task_FLRTaskUpdate");
        }

        private void FlrTaskStartHandler(object sender, EventArgs e)
        {
            Logger.Get().EnterMethod("task_FLRTaskStart");
            FLRTaskStart(sender, e);
            Logger.Get().LeaveMethod("task_FLRTaskStart");
        }

        /// <summary>
        /// Detaches from the task before re-publishing. After this the finished task no longer
        /// holds this work item's handlers.
        /// </summary>
        private void FlrTaskFinishedHandler(object sender, EventArgs e)
        {
            Logger.Get().EnterMethod("task_FLRTaskFinished");
            UnwireTask((FLRRestoreTask)sender);
            FLRTaskFinished(sender, e);
            Logger.Get().LeaveMethod("task_FLRTaskFinished");
        }

        /// <summary>
        /// Re-publishes first and then detaches. Like the finished handler, this frees the task
        /// from the work item once it is stopped.
        /// </summary>
        private void FlrTaskStoppedHandler(object sender, EventArgs e)
        {
            Logger.Get().EnterMethod("task_FLRTaskStopped");
            FLRTaskStopped(sender, e);
            UnwireTask((FLRRestoreTask)sender);
            Logger.Get().LeaveMethod("task_FLRTaskStopped");
        }

        /// <summary>
        /// Every handler attached here is removed in UnwireTask. Both methods must change together,
        /// or a task will keep a stale subscription.
        /// </summary>
        private void WireTask(FLRRestoreTask task)
        {
            task.FLRTaskStopped += FlrTaskStoppedHandler;
            task.FLRTaskFinished += FlrTaskFinishedHandler;
            task.FLRTaskStart += FlrTaskStartHandler;
            task.FLRTaskUpdate += FlrTaskUpdateHandler;
        }

        private void UnwireTask(FLRRestoreTask task)
        {
            task.FLRTaskStart -= FlrTaskStartHandler;
            task.FLRTaskFinished -= FlrTaskFinishedHandler;
            task.FLRTaskStopped -= FlrTaskStoppedHandler;
            task.FLRTaskUpdate -= FlrTaskUpdateHandler;
        }

        /// <summary>
        /// An NVSD repository always gives NVSD. Otherwise a physical save point gives Windows. A
        /// virtual save point gives Windows when its guest name contains "windows" or "microsoft"
        /// in any case, and Linux otherwise. For example, "Microsoft Windows Server" maps to
        /// Windows and "Ubuntu Linux (64-bit)" maps to Linux. Any other save point gives Unknown,
        /// which RestoreItem rejects.
        /// </summary>
        private static FlrType DetermineFlrType(RepositoryDTO repo, SavePointDTO sp)
        {
            switch (repo.Type)
            {
                case RepositoryTypes.NVSD:
                    return FlrType.NVSD;

                default:
                    if (sp is PhysicalSavePointDTO)
                        return FlrType.Windows;

                    if (sp is VirtualSavePointDTO)
                    {
                        var vsp = sp as VirtualSavePointDTO;
                        if (vsp.VirtualMachineConfig.GuestFullName.ToLower().Contains("windows")
                            || vsp.VirtualMachineConfig.GuestFullName.ToLower().Contains("microsoft"))
                            return FlrType.Windows;

                        return FlrType.Linux;
                    }
                    break;
            }

            return FlrType.Unknown;
        }

        /// <summary>
        /// Returns true only if the Linux appliance is configured, either already or after the user
        /// chooses OK and the configuration view is requested. The setting is read again after the
        /// global navigation event is raised.
        /// </summary>
        private bool CheckLinuxFlrConfiguration()
        {
            // Is FLR Linux appliance not yet configured?
            if (!ConfigurationOptionsProvider.IsLinuxFlrConfigured())
            {
                // OK... let's give the user the opportunity to do so.
                var result = InvokeShowMessageBox(Strings.LinuxFlrNotConfigured,
                                                  Strings.LinuxFlrNotConfiguredCaption,
                                                  MessageBoxButtons.OKCancel, MessageBoxIcon.Error);

                // Bail if no configuration is wanted at this point
                if (DialogResult.Cancel == result) 
                    return false;

                // Wants to configure... open configuration page
                if (ShowLinuxFLRConfig != null)
                    ShowLinuxFLRConfig(this, new DataEventArgs<string>(Apps.CONFIGURATION));

                // Check if configuration is done
                if (!ConfigurationOptionsProvider.IsLinuxFlrConfigured()) 
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Asks the Linux provider whether the appliance is licensed. If not, it reports through
        /// the message-box event, and the caller then stops the launch.
        /// </summary>
        private bool CheckLinuxFlrLicensing()
        {
            // Is Linux appliance licensed for FLR? 
            if (!LinuxFlrService.IsLicensed())
            {
                // Oops... and wants to do FLR. Give message to apply valid license and back out.
                InvokeShowMessageBox(Strings.LinuxFlrNotLicensed,
                                     Strings.LinuxFlrNotLicensedCaption,
                                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns false both for a reply other than Success and for any exception Ping.Send
        /// throws, such as an unresolvable host. Exceptions are logged and never rethrown.
        /// </summary>
        private static bool PingLinuxFlrVirtualAppliance(string virtualAppliance)
        {
            try
            {
                var reply = new Ping().Send(virtualAppliance);
                return reply != null && reply.Status == IPStatus.Success;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("FLRWI ping exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Maps the appliance share path with a user name formed from the appliance address and
        /// "\root". A return code of 0 is success. Any other code is logged and thrown, and the
        /// wait-form delegate in LaunchFLR then aborts.
        /// </summary>
        private void AddConnectionToLinuxMountPath(string virtualApplianceName)
        {
            Logger.Get().EnterMethod("AddConnectionToLinuxMountPath");
            try
            {
                var result = Networking.AddConnection(LinuxFlrService.GetVirtualApplianceSharePath(),
                                                      @"APPLIANCE_PASSWORD_PLACEHOLDER",
                                                      virtualApplianceName + @"\root");
                
                if (result == 0)
                {
                    Logger.Get().WriteDebug("AddConnection succeeded.  Location: {0}", LinuxFlrService.GetVirtualApplianceSharePath());
                }
                else
                {
                    var errorText = string.Format("AddConnection failed. Error: {0} Location: '{1}' Username: '{2}'",
                                                  result, LinuxFlrService.GetVirtualApplianceSharePath(),
                                                  virtualApplianceName + @"\root");
                    Logger.Get().WriteError(errorText);
                    throw new Exception(errorText);
                }
            }
            finally
            {
                Logger.Get().LeaveMethod("AddConnectionToLinuxMountPath");
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Broker topic that re-publishes a queued task's start event. The task itself is the
        /// sender.
        /// </summary>
        [EventPublication("FLRTaskStart")]
        public event EventHandler FLRTaskStart;

        [EventPublication("FLRTaskStopped")]
        public event EventHandler FLRTaskStopped;

        [EventPublication("FLRTaskFinished")]
        public event EventHandler FLRTaskFinished;

        [EventPublication("FLRTaskUpdate")]
        public event EventHandler FLRTaskUpdate;

        /// <summary>
        /// Global topic used to open the configuration options view at the node named in the event
        /// data.
        /// </summary>
        [EventPublication("Global::ixleVan//GotoConfigOptionsView", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> ShowLinuxFLRConfig;

        /// <summary>
        /// Global topic that lets a subscriber show a message box and write back the chosen
        /// DialogResult.
        /// </summary>
        [EventPublication("Global::ixleVan//ShowMessageBox", PublicationScope.Global)]
        public event EventHandler<ShowMessageBoxEventArgs> ShowMessageBox;

        /// <summary>
        /// Raises ShowMessageBox synchronously and returns eventArgs.Result as the subscriber left
        /// it. With no subscriber, the result is whatever the args object starts with.
        /// </summary>
        public DialogResult InvokeShowMessageBox(string text,
                                                 string title,
                                                 MessageBoxButtons buttons,
                                                 MessageBoxIcon icon
            )
        {
            var eventArgs = new ShowMessageBoxEventArgs
                                {
                                    Text = text,
                                    Title = title,
                                    Buttons = buttons,
                                    Icon = icon
                                };

            // Copying the event to a local first means the null check and the call use the same
            // invocation list, even if handlers change in between.
            var events = ShowMessageBox;
            if (events != null)
                events(this, eventArgs);

            return eventArgs.Result;
        }
        #endregion

        #region EventSubscriptions

        /// <summary>
        /// The FLR toolbar tool is enabled only when exactly one save point is selected. Zero or
        /// several selections disable it.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//SavePointListSelectedItemChanged", ThreadOption.UserInterface)]
        public void SelectedSavePointChangedHandler(object sender, DataEventArgs<List<SavePointDTO>> e)
        {
            Logger.Get().EnterMethod(e.Data.ToString());

            var toolbar = Workspaces[WorkspaceNames.ToolbarMainWorkspace] as UltraToolbarsManagerWorkspace;
            if (toolbar != null && toolbar.Tools.Exists("FLRCommand"))
            {
                toolbar.Tools["FLRCommand"].SharedProps.Enabled = (e.Data.Count == 1);
            }

            Logger.Get().LeaveMethod(e.Data.ToString());
        }

        /// <summary>
        /// Used when the config is already built. It skips the save-point checks in
        /// LaunchFLREventHandler and goes straight to LaunchFLR.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//RunFLREvent", ThreadOption.UserInterface)]
        public void RunFLREventHandler(object sender, RunFLREventArgs e)
        {
            Logger.Get().EnterMethod(e.FLRConfiguration.VMName);

            LaunchFLR(e.FLRConfiguration);

            Logger.Get().LeaveMethod(e.FLRConfiguration.VMName);
        }

        /// <summary>
        /// Reached both from the toolbar command and from the ShowFLRSavePoint event. Exactly one
        /// active save point is required. It is reloaded from the repository and checked for a
        /// manifest and for integrity under a wait form, then its repository is looked up and
        /// LaunchFLR is called. Exceptions are only logged.
        /// </summary>
        [CommandHandler("FLRCommand")]
        [EventSubscription("Global::ixleVan//ShowFLRSavePoint", ThreadOption.UserInterface)]
        public void LaunchFLREventHandler(object sender, EventArgs e)
        {
            Logger.Get().EnterMethod();
            try
            {
                var savePoints = ActiveSavePointService.ActiveSavePoints;

                if (savePoints.Count != 1)
                {
                    Logger.Get().WriteMessage(Strings.SelectMoreThanOneSavepoint);
                    MessageBox.Show(Strings.SelectMoreThanOneSavepoint, Strings.FLRWarning);
                    return;
                }

                var savePoint = savePoints[0];

                SavePointDTO savePointFromDb = null;
                // The delegate returns an error text, or null when the save point passed. A failed
                // integrity check becomes its exception message instead of propagating.
                var result = WaitForm.Show(Strings.VerifyingSavepointIntegrity,
                                           (VerifySavepointIntegrityDelegate)(
                                               () =>
                                                   {
                                                       savePointFromDb = RepositoryService.GetSavePoint(savePoint.ID);
                                                       if (savePointFromDb == null || savePointFromDb.ManifestFileDTO == null)
                                                       {
                                                           return Strings.SavepointDoesntHaveManifest;
                                                       }

                                                       try
                                                       {
                                                           RepositoryService.VerifySavepointIntegrity(savePointFromDb.RepositoryID, savePointFromDb.ID);
                                                       }
                                                       catch (Exception ex)
                                                       {
                                                           return ex.Message;
                                                       }

                                                       return null;
                                                   }));

                if (!string.IsNullOrEmpty(result as string))
                {
                    MessageBox.Show(result as string, Strings.FLRWarning, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // savePointFromDb is non-null here, because the delegate only returns null after
                // loading a save point that has a manifest.
                var modManifest = savePointFromDb.ManifestFileDTO;
                var mapEntries = modManifest.FileMaps;
                // The file map is copied into a new list, so the config gets its own list object.
                var files = new List<FileMapEntry>(mapEntries);

                var repo = RepositoryService.GetByID(savePointFromDb.RepositoryID);
                if (repo != null)
                {
                    string configurationName = null;
                    // Only the event path can carry a configuration name in DataEventArgs<string>.
                    // A plain command invocation leaves the name null.
                    if (e is DataEventArgs<string>)
                        configurationName = ((DataEventArgs<string>)e).Data;

                    var config = new FileLevelRestoreConfigDTO(savePoint.MachineName,
                                                                configurationName,
                                                                repo,
                                                                savePointFromDb,
                                                                files, 
                                                                false);
                    LaunchFLR(config);
                }
                else
                {
                    MessageBox.Show(Strings.RepositoryCouldNotBeFound, Strings.FLRWarning);
                    Logger.Get().WriteError("Requested Repository ({0}) is not in the active list.", savePoint.RepositoryID);
                    return;
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError(ex);
            }
            finally
            {
                Logger.Get().LeaveMethod();
            }
        }
        #endregion

        #region IToolbarController Members

        /// <summary>
        /// Only the "Repositories" group gets a button. It is bound to "FLRCommand", which routes
        /// clicks to LaunchFLREventHandler. Any other group gets an empty list.
        /// </summary>
        public List<TbButton> GetToolbarButtons(string group)
        {
            var buttons = new List<TbButton>();

            if (group == "Repositories")
            {
                var menu = new TbButton(Strings.FileLevelRestore,
                                        "FLRCommand",
                                        Shortcut.None,
                                        Properties.Resources.FileLevelRestore16x16,
                                        false, TbButton.ButtonType.PushbuttonDefault, 30);

                buttons.Add(menu);
            }

            return buttons;
        }

        #endregion
    }
}
