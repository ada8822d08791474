/*
 * Drives the file-level restore window by keeping the shared work item's restore selection,
 * destination path and task list in step with the view. InitializeView handles NVSD repositories
 * by building a tree from a manifest metadata path with no mounting. For other repositories it
 * picks a mount path and starts a thread running Mount, which turns the work item's file maps into
 * disk items and mounts them through the Linux or Windows service. Selection and destination
 * handlers rewrite RestoreBin and RestorePath, then recompute whether restore is enabled. OnClosed
 * unmounts, clears work item state, deletes folders created for Windows, cancels collected network
 * connections and calls the work item's Cleanup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common.Utilities;
using ByteConverter = Zalvitec.Common.Utilities.ByteConverter;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Constants;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items;
using Zalvitec.ixleVan.FLR;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Localization.Properties;
using System.Windows;
using System.Security.Cryptography;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.Windows.Forms.EventArguments;
using Zalvitec.Windows.Forms.Controls.SpecializedTree;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;
using CP = System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.WorkItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Common.Exceptions.Shell;
using System.Security.Principal;
using FileSystemInfo = System.IO.FileSystemInfo;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Presenters
{
	public class FLRFileSelectorPresenter : PresenterBase, IDisposable
	{
		/// <summary>
		/// Only InitializeView checks this for null; the other handlers use it directly.
		/// </summary>
		private IFLRRestoreView _view;

	    public IFLRRestoreView View
	    {
	        get { return _view; }
			set { _view = value; }
		}

        private readonly IFLRWorkItem _workItem;

	    /// <summary>
	    /// Set by InitializeView for non-NVSD repositories and left null for NVSD ones. Disk
	    /// folders are built by plain concatenation with a disk name, so the Windows value ends
	    /// with a directory separator.
	    /// </summary>
	    private string _mountPath;

	    public string MountPath
	    {
	        get { return _mountPath; }
	    }

		/// <summary>
		/// Created lazily and holding only folders this presenter created, so DeleteDirectories
		/// never removes a folder that already existed.
		/// </summary>
		private List<string> _localPaths;

	    public ArrayList ItemsToRestore
	    {
	        get { return _workItem.RestoreBin; }
	    }

		/// <summary>
		/// Creates directories for LFR to restore to.
		/// </summary>
		private void CreateDirectories()
		{

			// Each disk gets a subfolder such as the mount path followed by "Hard Disk 1". A
			// folder that already exists is not recorded, so it is not deleted on close.
			foreach (VmdkListItem vmdk in VmdkList)
			{
				string path = MountPath + vmdk.Name;
                _localPaths = _localPaths ?? new List<string>();
				if (!Directory.Exists(path))
				{
                        Directory.CreateDirectory(path);
						if (!_localPaths.Contains(path))
							_localPaths.Add(path);
				}
			}
		}

		/// <summary>
		/// For file level restore only.
		/// Deletes the mount directories.
		/// </summary>
		private void DeleteDirectories()
		{
			// Directory.Delete without recursion throws on a non-empty folder. The first failure
			// skips the remaining deletions and is only logged, so closing carries on.
			try
			{
				if (_localPaths != null)
				{
					foreach (string path in _localPaths)
					{
						if (Directory.Exists(path))
							System.IO.Directory.Delete(path);
					}
				}

				// The mount root is removed after its per-disk subfolders, because it must be
				// empty to be deleted.
				if (Directory.Exists(MountPath))
				{
					System.IO.Directory.Delete(MountPath);
				}
			}
			catch (Exception ex)
			{
				Logger.Get().WriteError("FLRFSP delete dir exception: {0}", ex.Message);
				Logger.Get().WriteError(ex);
			}
		}

	    /// <summary>
	    /// Linear search returning the first item whose display name, including any size suffix,
	    /// matches exactly; null if none. VmdkList is only assigned by Mount, so calling this
	    /// earlier throws.
	    /// </summary>
	    public Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items.VmdkListItem GetVmdkByName(string name)
		{
			foreach (VmdkListItem vmdk in VmdkList)
			{
				if(vmdk.Name == name)
				{
					return vmdk;
				}
			}

			return null;
		}

        /// <summary>
        /// Same search keyed on the disk's destination UUID.
        /// </summary>
        public Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items.VmdkListItem GetVmdkById(string uuid)
        {
            foreach (VmdkListItem vmdk in VmdkList)
            {
                if (vmdk.Uuid == uuid)
                {
                    return vmdk;
                }
            }
            return null;
        }

		/// <summary>
		/// Lower-cased network connection names reported by FSNetworkNode.ConnectionAdded; they are
		/// cancelled and the list cleared on close.
		/// </summary>
		private readonly List<string> _connections = new List<string>();

	    public bool SnapshotsExist {get;set;}

	    public List<VmdkListItem> VmdkList {get; private set;}

		private void CleanupConnections()
		{
			foreach (string conn in _connections)
			{
				// Passing false does not force the cancel.
				Win32.Networking.CancelConnection(conn, false);
			}
			_connections.Clear();
		}

		#region IDisposable Members

	    //IDisposable
		private bool _disposedValue;
		/// <summary>
		/// The flag is set even when disposing is false, so a second call does nothing. Disposing
		/// removes the presenter and its view from the work item's Items.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposedValue) 
			{
				if (disposing && _workItem != null)
				{
					_workItem.Items.Remove(this);
					_workItem.Items.Remove(_view);
				}
			}
			_disposedValue = true;
		}

		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}
		#endregion

		/// <summary>
		/// Only the injection constructor sets this. Linux mounting and unmounting reach
		/// LinuxFLRService through it.
		/// </summary>
		protected ControlledWorkItem<ModuleController> _workItemController;
		
		/// <summary>
		/// This constructor allows for constructor injection of the WorkItem.
		/// </summary>
		[InjectionConstructor]
		public FLRFileSelectorPresenter(
			[ServiceDependency] ControlledWorkItem<ModuleController> moduleController)
		{
			_workItemController = moduleController;
			// Registers itself with the controller, then looks up the FLR child work item by its
			// constant name.
			_workItemController.Items.Add(this);
			_workItem =
				moduleController.WorkItems.Get<FLRWorkItem>(
					Constants.WorkItemNames.FLR_WORK_ITEM);
		}


		/// <summary>
		/// This constructor registers with the given work item and subscribes to the static
		/// ConnectionAdded event, which CleanupConnections relies on to know which connections to
		/// cancel.
		/// </summary>
		public FLRFileSelectorPresenter(IFLRWorkItem workItem)
		{
			_workItem = workItem;
			_workItem.Items.Add(this);
			FSNetworkNode.ConnectionAdded += FsTreeViewAddConnectionHandler;
		}
		
        /// <summary>
        /// Both services are filled in by the dependency container and marked required.
        /// </summary>
        [ServiceDependency(Type= typeof(IWindowsFLRProvider), Required=true)]
		public IWindowsFLRProvider WindowsFlrService {get; set;}

	    [ServiceDependency(Type=typeof(IRepositoryProvider), Required=true)]
	    public IRepositoryProvider RepositoryService {get;set;}

		//Presenter Initializers
		public void InitializeView()
		{
		    try
		    {
		        Logger.Get().EnterMethod("FLRFileSelectorePresenter.InitializeView");
		        if (_view == null)
		        {
		            return;
		        }
		        // Nvsd doesn't need mount points as a real file system
		        if (_workItem.FLRInfo.Repository is NVSDRepositoryDTO)
		        {
		            // Builds "/<TargetDirectory>/<RelativePath>/<FileName>.Manifest.metadata". For
		            // example, "repo", "vm1/sp" and "sp1" give
		            // "/repo/vm1/sp/sp1.Manifest.metadata". No mount thread starts here, so
		            // VmdkList stays null.
		            NVSDRepositoryDTO nvsdRepo = _workItem.FLRInfo.Repository as NVSDRepositoryDTO;
		            string metadataPath = string.Format("/{0}/{1}/{2}.Manifest.metadata",
		                                                nvsdRepo.TargetDirectory,
		                                                _workItem.FLRInfo.SavePoint.ManifestFileDTO.RelativePath,
		                                                _workItem.FLRInfo.SavePoint.FileName);
		            NvsdVmNode root =
		                new NvsdVmNode(_workItem.FLRInfo.NvsdServer, metadataPath, _workItem.FLRInfo.VMName);
		            _view.SetFLRTree(root);
		            _view.SetRestoreTaskList(_workItem.RestoreTaskList);
		            _view.SetRestoreEnable(RestoreEnabled());
		        }
		        else
		        {
		            // create a unique directory to mount to
		            DateTime now = DateTime.Now;
		            if (_workItem.FLRInfo.Type == FlrType.Linux)
		            {
		                // Linux restores read from the virtual appliance's share, so the service
		                // supplies the path.
		                _mountPath = _workItemController.Controller.LinuxFLRService.GetVirtualApplianceSharePath();
		            }
		            else
		            {
		                string uniqueId = now.ToString("yyyyMMddhhmmssffff", CultureInfo.CurrentCulture);
		                // GetTempPath ends with a separator, giving
		                // "<temp>FileLevelRestore\<stamp>\". The trailing separator lets MountPath
		                // + disk name form a subfolder.
		                _mountPath = string.Format(CultureInfo.CurrentCulture, "{0}FileLevelRestore{1}{2}{1}", System.IO.Path.GetTempPath(),
		                                           Path.DirectorySeparatorChar,
		                                           uniqueId);
		            }
		            // The tree and restore state are set before mounting starts, so the window
		            // shows at once while Mount runs on its own thread.
		            _view.SetFLRTree(_mountPath, _workItem.FLRInfo.VMFileSystemStartingPath);
		            _view.SetRestoreTaskList(_workItem.RestoreTaskList);
		            _view.SetRestoreEnable(RestoreEnabled());

		            var thread = new Thread(Mount);
		            thread.Start();
		        }
				Logger.Get().LeaveMethod("FLRFileSelectorePresenter.InitializeView");
			}
			catch (Exception ex)
			{
				Logger.Get().WriteError("FLRFSP init exception: {0}", ex.Message);
				Logger.Get().WriteError(ex);
			}
		}

		private void Mount()
		{
			// Copies the thread's current culture name into its UI culture with user overrides
			// off, so resource strings used on this thread follow that culture.
			Thread.CurrentThread.CurrentUICulture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name, false);
            try
			{
				VmdkList = GetVmdkListItems(_workItem.FLRInfo.VMDKFileMaps);
                // The destination defaults to the Desktop each time disks are loaded.
                _workItem.RestorePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);

				// With no disks, nothing is mounted, but the title and tree are still refreshed.
				if (VmdkList != null && VmdkList.Count > 0)
				{
				    if (_workItem.FLRInfo.Type == FlrType.Linux)
				    {
                        MountLinuxVolumes(VmdkList);
                    }
				    else
				    {
                        CreateDirectories();
                        // Only the first disk is mounted here, through the Windows service, after
                        // its folders exist.
                        RefreshSelectedVmdkView(vmdk: VmdkList[0]);
				    }
				}
				_view.SetTitle(String.Format(CultureInfo.CurrentCulture, ixleVanCommonStrings.FLRFormText, _workItem.VMName,
				                             ixleVanCommonStrings.LocalFileSystem));
				_view.RefreshFLRTree(_workItem.VMName, false);
            }
			catch (ArgumentOutOfRangeException argex)
            {
                // An out-of-range error is reported to the user as a savepoint without files;
                // nothing is unmounted on this path.
                Logger.Get().WriteError("FLRFSP mount1 exception: {0}", argex.Message);
                Logger.Get().WriteError(argex);
				Logger.Get().WriteError(ixleVanCommonStrings.SavepointDoesntHaveAnyFiles);
                MessageBox.Show(ixleVanCommonStrings.SavepointDoesntHaveAnyFiles, ixleVanCommonStrings.FLR);
            }
            catch (CommandException cmd)
            {
                // A command failure is treated as an unsupported file system: everything is
                // unmounted and the tree shows the error text.
                Logger.Get().WriteError("FLRFSP mount2 exception: {0}", cmd.Message);
                Logger.Get().WriteError(cmd);
                UnmountAll();
				Logger.Get().WriteError(ixleVanCommonStrings.FileSystemNotSupported);
				var errorMessage = ixleVanCommonStrings.Error + " : " + ixleVanCommonStrings.FileSystemNotSupported;
				_view.RefreshFLRTree(errorMessage, true);
			}
			catch(Exception ex)
			{
				// Any other error also unmounts everything and shows the exception message in the
				// tree.
				Logger.Get().WriteError("FLRFSP mount3 generic Exception, Message: {0} Stack trace: {1}", ex.Message, ex.StackTrace);
				Logger.Get().WriteError(ex);
                UnmountAll();
                var errorMessage = ixleVanCommonStrings.Error + " : " + ex.Message;
                _view.RefreshFLRTree(errorMessage, true);
			}
		}

		/// <summary>
		/// For linux, we use virtual appliance. Just pass the uuid and mount point to service.
		/// We also need repository information so the service will authenticate against repository.
		/// </summary>
		/// <param name="vmdkList"></param>
		private void MountLinuxVolumes(List<VmdkListItem> vmdkList)
		{
		    // Parallel arrays: index i holds the UUID and relative path of the same disk.
		    string[] uuids = new string[vmdkList.Count];
            string[] relativePaths = new string[vmdkList.Count];
		    for (int i = 0; i < vmdkList.Count; i++)
		    {
		        uuids[i] = vmdkList[i].Uuid;
                relativePaths[i] = vmdkList[i].RelativeFilePath;
		    }
            _workItemController.Controller.LinuxFLRService.Mount(uuids, relativePaths, _workItem.FLRInfo.Repository, _workItem.FLRInfo.Repository.UserPassword);
		}

		private List<VmdkListItem> GetVmdkListItems(IEnumerable<FileMapEntry> source)
		{
			Logger.Get().EnterMethod("GetVmdkListItem");
			// Ordering by ScsiID makes the "Hard Disk N" numbering follow SCSI order. The query is
			// deferred, so each enumeration below re-sorts the source.
			IOrderedEnumerable<FileMapEntry> orderedMaps = source.OrderBy((filemap => filemap.ScsiID));

			var vmdkListItemCollection = new List<VmdkListItem>();

			// do we have snapshot files?
			bool hasSnapshotFiles = (orderedMaps.Where(file => file.SourceFile.ToLower(CultureInfo.CurrentCulture).EndsWith("-flat.vmdk", StringComparison.CurrentCulture)).Count()) > 0;
			if (!hasSnapshotFiles)
                hasSnapshotFiles = (orderedMaps.Where(file => file.SourceFile.ToLower(CultureInfo.CurrentCulture).EndsWith("-flat.vmdk'", StringComparison.CurrentCulture)).Count()) > 0;

			int i = 1;
			foreach (FileMapEntry map in orderedMaps)
			{
				string file = string.Empty;

				// When flat files exist, names ending "-delta.vmdk" (quoted or not) are skipped,
				// so only base disks are listed; otherwise every entry is listed.
				if(hasSnapshotFiles)
				{
					//if snapshot files add base file
					if (!map.SourceFile.ToLower(CultureInfo.CurrentCulture).EndsWith("-delta.vmdk", StringComparison.CurrentCulture) && !map.SourceFile.ToLower(CultureInfo.CurrentCulture).EndsWith("-delta.vmdk'", StringComparison.CurrentCulture))
					{
					    file = map.SourceFile;
					}
				}else
				{
					file = map.SourceFile;
				}

				if(file != string.Empty)
				{
					//  Hard Disk 1, Hard Disk 2, Hard Disk 3,
					string vmdkName = string.Format(CultureInfo.CurrentCulture, "Hard Disk {0}", i++);
					string sourceSize = ByteConverter.ConvertBytes(map.OriginalSizeInBytes.ToString(CultureInfo.CurrentCulture));
					// The converted size is appended in parentheses only when the converter
					// returns a non-empty string.
					if (!string.IsNullOrEmpty(sourceSize))
						vmdkName = String.Format("{0} ({1})", vmdkName, sourceSize);
					string sCorrespondingDiskUUID = map.DestinationFileUUID;

                    // The ordering for the path is now guaranteed due to the order by on the bag of JobFilemapEntries
					vmdkListItemCollection.Add(new VmdkListItem(vmdkName, file, sCorrespondingDiskUUID, map.RelativeFilePath));
				}
			}

			// This is true only when the unsorted source has both an unquoted "-delta.vmdk" name
			// and an unquoted "-flat.vmdk" name.
			SnapshotsExist = source.Where(file => file.SourceFile.ToLower(CultureInfo.CurrentCulture).EndsWith("-delta.vmdk", StringComparison.CurrentCulture)).Count() > 0
				&& source.Where(file => file.SourceFile.ToLower(CultureInfo.CurrentCulture).EndsWith("-flat.vmdk", StringComparison.CurrentCulture)).Count() > 0;
			Logger.Get().LeaveMethod("GetVmdkListItem");
			return vmdkListItemCollection;
		}

		public bool RestoreEnabled()
		{
			// The local actually gathers reasons to disable, and the method returns its negation.
			var enabled = true;
            // Restore is allowed only with a destination path and a non-null first selected item.
            if (_workItem.FLRInfo.Repository is NVSDRepositoryDTO)
            {
                // its simpler with NVSDNodes because of their flat structure.
                enabled = string.IsNullOrEmpty(_workItem.RestorePath)
                          || ItemsToRestore == null
                          || ItemsToRestore.Count == 0
                          || ItemsToRestore[0] == null;
            }
            else
            {
                // File-system items additionally need the first item to exist and not end with
                // "Unrecognized Volume". ArrayList.ToArray throws if any item is not a
                // FileSystemInfo.
                FileSystemInfo[] flrFilesToRestore = ItemsToRestore.ToArray(typeof(FileSystemInfo)) as FileSystemInfo[];
                enabled = string.IsNullOrEmpty(_workItem.RestorePath) 
                            || flrFilesToRestore == null || flrFilesToRestore.Length == 0
                            || flrFilesToRestore[0] == null 
                            || flrFilesToRestore[0].FullName.EndsWith("Unrecognized Volume", StringComparison.CurrentCulture)
                            || !flrFilesToRestore[0].Exists;
            }
			return !enabled;
		}

		// Presenter Event Handlers
		public void OnSelectedItemToRestoreChanged()
		{
			// The bin is rebuilt from the view's full current selection on every change instead of
			// applying deltas.
			_workItem.RestoreBin.Clear();
			ArrayList list = _view.GetSelectedItems();

			foreach(object item in list)
			{
                _workItem.RestoreBin.Add(item);
			}
			
			// Puts the Desktop default back if a destination error cleared the path.
			if ((list.Count > 0) && string.IsNullOrEmpty(_workItem.RestorePath))
            {
                _workItem.RestorePath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			}
			_view.SetRestoreEnable(RestoreEnabled());
		}

        public void RestoreItem(List<FileSystemInfo> source, FileSystemInfo destination, String[] displaySource, String[] newFileNames)
        {
            _workItem.RestoreItems(source, destination.FullName, displaySource, newFileNames);
        }

        public void OnRestore(String[] displaySource, String[] newFileNames)
        {
            _workItem.RestoreItems(displaySource, newFileNames);
        }

		public void OnSelectedDestinationChanged()
		{
			FileSystemInfo destination = _view.GetSelectedDestination();
            // A null destination empties the path, which disables restore.
            _workItem.RestorePath = destination == null ? string.Empty : destination.FullName;
		    _view.SetRestoreEnable(RestoreEnabled());
		}

		public void OnTaskAborted(FLRRestoreTask taskToAbort)
		{
			taskToAbort.Stop();
		}

		public void OnTaskViewInExplorer(FLRRestoreTask taskToAbort)
		{
			_view.ShowInExplorer(taskToAbort.DestinationFolder);
		}

		public void OnClosing(CancelEventArgs e)
		{
			//Count how many tasks
			int runningTasks = 0;
			// Counts running tasks first, so the view can ask the user with that count.
			foreach (FLRRestoreTask task in _workItem.RestoreTaskList)
			{
				if (task.IsRunning())
				{
					runningTasks++;
				}
			}

			if (runningTasks > 0)
			{
				if (_view.ShouldCancelRunningTask(runningTasks))
				{
					_view.ShowTaskCleanUp();

					foreach (FLRRestoreTask task in _workItem.RestoreTaskList)
					{
						// IsRunning is rechecked, so tasks that finished while the user was asked
						// are not stopped.
						if (task.IsRunning())
						{
							OnTaskAborted(task);
						}
					}
				}
				else
				{
					// Declining keeps the window open and leaves the tasks running.
					e.Cancel = true;
				}
			}
		}
        
        public void OnFsViewError(Exception e)
        {
            // Only access-denied errors are handled; every other exception is ignored here.
            if (e is FSTreeView.PathAccessDeniedException)
            {
                FSTreeView.PathAccessDeniedException patex = (FSTreeView.PathAccessDeniedException)e;
                
                View.ShowPathAccessDeniedException(patex);
                
                // A substring match clears the destination when it lies under the denied path,
                // which disables restore.
                if (_workItem.RestorePath.Contains(patex.PathDenied))
                {
                    _workItem.RestorePath = String.Empty;
                    View.SetRestoreEnable(RestoreEnabled());
                }
            }
        }

        public void OnClosed()
        {
            // Unmounting comes first so the mount folders are released before DeleteDirectories
            // tries to remove them.
            UnmountAll();
            _workItem.RestoreTaskList.Clear();
            _workItem.RestoreBin.Clear();
            _workItem.RestorePath = null;
			if (_workItem.FLRInfo.Type == FlrType.Windows)
                DeleteDirectories();
            CleanupConnections();
            _workItem.Cleanup();
        }

		//Accessors
		public void RefreshSelectedVmdkView(VmdkListItem vmdk)
		{
			// The disk is mounted before the work item fills its volumes. Each volume then gets a
			// mount path by its index.
			MountVmdk(vmdk);
			_workItem.FillVolumes(vmdk);

			for (int i = 0; i < vmdk.Volumes.Count; i++)
			{
				RefreshSelectedVolumeView(vmdk, i);
			}
		}

	    public void RefreshSelectedVolumeView(VmdkListItem vmdk, int volumeIndex)
		{
			Volume volume = null;

			// A negative index passes a null volume to SetMountPath along with the disk's mount
			// point.
			if (volumeIndex >= 0)
			{
				volume = vmdk.Volumes[volumeIndex];
			}

			// Every volume of a disk shares this base folder; the index tells them apart.
			String mountPoint = _mountPath + vmdk.Name;
			_workItem.SetMountPath(volume, mountPoint, volumeIndex);
		}

		private void FsTreeViewAddConnectionHandler(object sender, FsTreeViewAddConnectionEventArgs e)
		{
			// Lower-casing makes the duplicate check case-insensitive.
			if(_connections.IndexOf(e.ConnectionName.ToLower(CultureInfo.CurrentCulture)) == -1)
			_connections.Add(e.ConnectionName.ToLower(CultureInfo.CurrentCulture));
		}


		public void MountVmdk(VmdkListItem vmdk)
		{
			try
			{
				Logger.Get().EnterMethod("MountVmdk " + vmdk.Uuid);
				var path = string.Empty;

                // Keeps the text before the last "/", so "vm1/disks/a.vmdk" becomes "vm1/disks". A
                // path with no slash makes Substring throw ArgumentOutOfRangeException.
                if (!String.IsNullOrEmpty(vmdk.RelativeFilePath))
					path = vmdk.RelativeFilePath.Substring(0, vmdk.RelativeFilePath.LastIndexOf("/", StringComparison.CurrentCulture));

                String user, ddbEnvServConnect;
                RepositoryService.GetRepositoryInformation(_workItem.FLRInfo.Repository, out user, out ddbEnvServConnect);
                // The connect string is split on spaces. For example, "ddb_libdir=C:\lib host=x"
                // prepends "C:\lib" to the process PATH and leaves connectOptions as "host=x ".
                String[] envServTuple = ddbEnvServConnect.Split(' ');
                String connectOptions = String.Empty;

                for (int i = 0; i < envServTuple.Length; i++)
                {
                    if (envServTuple[i].StartsWith("ddb_libdir"))
                    {
                        Environment.SetEnvironmentVariable("PATH",
                            Environment.ExpandEnvironmentVariables(envServTuple[i].Substring(envServTuple[i].IndexOf("=") + 1) + ";%PATH%"),
                            EnvironmentVariableTarget.Process);
                    }
                    else
                    {
                        connectOptions = connectOptions + envServTuple[i] + " ";
                    }
                }

                if (!String.IsNullOrEmpty(user) && user.StartsWith("'", StringComparison.CurrentCulture))
                {
                    // Strips the first and last characters when the user starts with a quote, so
                    // "'admin'" becomes "admin".
                    user = user.Substring(1, user.Length - 2);
                }

                WindowsFlrService.Mount(vmdk.Uuid, 
                                    connectOptions,
                                    user, 
                                    path,
						 		    _workItem.FLRInfo.Repository.ID);
			}
			finally
			{
				Logger.Get().LeaveMethod("MountVmdk " + vmdk.Uuid);
			}
		}

        public void UnmountAll()
        {
			try
			{
				// Failures are logged and swallowed so the closing and error paths continue. Flr
				// types other than Windows and Linux unmount nothing.
				Logger.Get().EnterMethod("UnmountAll");

				switch (_workItem.FLRInfo.Type)
				{
					case FlrType.Windows:
						WindowsFlrService.UnmountAll();
						break;
					case FlrType.Linux:
						_workItemController.Controller.LinuxFLRService.UnmountAll();
						break;
				}
			}
			catch (Exception ex)
			{
				Logger.Get().WriteError("FLRFSP unmount all exception: {0}", ex.Message);
				Logger.Get().WriteError(ex);
			}
			finally
			{
				Logger.Get().LeaveMethod("UnmountAll");
			}
        }

		/// <summary>
		/// This event fires when a restore task has finished
		/// </summary>
		[EventSubscription("FLRTaskFinished")]
	    public void OnFlrTaskFinished(object sender, EventArgs e)
		{
			// Raised through the event broker under the topic "FLRTaskFinished"; only the task
			// list in the view is redrawn.
			View.RefreshRestoreTasks();
		}
	}
}
