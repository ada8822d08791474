using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using System.ServiceProcess;
using System.Globalization;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Practices.ObjectBuilder;
using BET = Zalvitec.BET;
using Zalvitec.Resources;
using Zalvitec.Resources.Icons;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Interfaces;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.UI_Items;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Presenters;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;
using Zalvitec.Windows.Forms.Controls.SpecializedTree;
using Zalvitec.Windows.Forms;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.Views;
using Zalvitec.ixleVan.Localization.Properties;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinStatusBar;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using FileSystemInfo = System.IO.FileSystemInfo;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Views
{
	public partial class FLRFileSelectorView : Zalvitec.Windows.Forms.Form, IFLRRestoreView
	{
		#region Constants

		public const string FLR = "FileLevelRestore";
		public const string LOGS = "Logs"; 
		public const string USER = "User";
		public const string LOAD = "Load";
		public const string ERROR = "Error";
		public const string UNRECOGNIZED = "UNRECOGNIZED";
		public const string DISPLAY_SRC_FILE = "DisplaySourceFile";
		public const string DST_FOLDER = "DestinationFolder";
		public const string STATUS = "Status";
		public const string PER_CENT_FINISHED = "PercentFinished";
		public const string ACTION = "Action";
		public const string SRC_FOLDER = "SourceFolder";
		public const string VIEW_TOOL_STRIP_ITEM = "viewToolStripMenuItem";
		public const string PROPERTIES_TOOL_STRIP_ITEM = "propertiesToolStripMenuItem";
		public const string RESTORE_TOOL_STRIP_ITEM = "restoreToolStripMenuItem";
        public const string RESTOREAS_TOOL_STRIP_ITEM = "restoreAsToolStripMenuItem";

		#endregion
		
		#region Fields

		public SetParameterValueDelegate SetParameterValueCallback;
        public static string PathFLRLogs = LOGS + Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.Path.DirectorySeparatorChar + USER + Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.Path.DirectorySeparatorChar + FLR;

		private readonly IconManager _iconManager = new IconManager();
		private FLRFileSelectorPresenter _presenter;
		private Cursor _previousCursor;
		private ToolStripMenuItem _destinationRemoveNetworkConnection;
		private ToolStripMenuItem _destinationExplore;
		private ToolStripMenuItem _destinationCreateNewFolder;
		private ToolStripMenuItem _destinationRenameDirectory;
		private FSNode _sourceRootNode;
		private string _startLocation;
        #endregion

        #region Constructor
        static FLRFileSelectorView()
        {
            // http://support.microsoft.com/kb/930644
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name, false);
        }

		public FLRFileSelectorView()
		{
            //http://support.microsoft.com/kb/930644
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name, false);

			InitializeComponent();

			#region Setting Launch Event Handlers

			viewDestination.TreeItemDragDrop += ViewDestinationDragDrop;
			viewDestination.SelectedItemsChanged += ViewDestinationSelectedItemsChanged;
			viewDestination.TreeMouseDown += ViewDestinationTreeMouseDown;
			FSView.ExceptionOccured += RfsViewExceptionOccuredHandler;

            gridRestoreStatus.InitializeLayout += gridRestoreStatus_InitializeLayout;
            gridRestoreStatus.InitializeRow += gridRestoreStatus_InitializeRow;

			//if someone clicks within the grid then lets raise this event
			gridRestoreStatus.Click += GridRestoreStatusClick;
			gridRestoreStatus.MouseEnterElement += GridRestoreStatusMouseEnter;
			gridRestoreStatus.MouseLeaveElement += GridRestoreStatusMouseLeaveElement;

			//do not let anyone choose multiples
			gridRestoreStatus.DisplayLayout.Bands[0].Override.CellClickAction = CellClickAction.RowSelect;
			gridRestoreStatus.SuppressHeaderContextMenu = true;

			StartPosition = FormStartPosition.CenterParent;

			thumbnailsToolStripMenuItem.Click += ViewToolStripMenuItemClick;
			iconsToolStripMenuItem.Click += ViewToolStripMenuItemClick;
			listToolStripMenuItem.Click += ViewToolStripMenuItemClick;
			tilesToolStripMenuItem.Click += ViewToolStripMenuItemClick;
			detailsToolStripMenuItem.Click += ViewToolStripMenuItemClick;
            restoreAsToolStripMenuItem.Click += restoreAsToolStripMenuItem_Click;

			#endregion

			#region LocalizaitonSupport

			headerFLR.Description = ixleVanCommonStrings.FLRFileSelectorDescription;
			headerFLR.Title = ixleVanCommonStrings.FileLevelRestore;
			groupBoxSource.Text = ixleVanCommonStrings.SavepointFiles;
			groupBoxRestoreStatus.Text = ixleVanCommonStrings.RestoreStatus;
			buttonRestore.Text = ixleVanCommonStrings.Restore;
            buttonRestoreAs.Text = ixleVanCommonStrings.RestoreAs;
			groupBoxDestination.Text = ixleVanCommonStrings.Destination;
			buttonCancel.Text = ixleVanCommonStrings.Close;
			detailsToolStripMenuItem.Text = ixleVanCommonStrings.Details;
			iconsToolStripMenuItem.Text = ixleVanCommonStrings.Icons;
			tilesToolStripMenuItem.Text = ixleVanCommonStrings.Tiles;
			label2.Text = ixleVanCommonStrings.CleaningThingsUp;
			listToolStripMenuItem.Text = ixleVanCommonStrings.List;
			propertyToolStripMenuItem.Text = ixleVanCommonStrings.Properties;
			propertiesToolStripMenuItem.Text = ixleVanCommonStrings.Properties;
			restoreToolStripMenuItem.Text = ixleVanCommonStrings.Restore;
            restoreAsToolStripMenuItem.Text = ixleVanCommonStrings.RestoreAs;
			thumbnailsToolStripMenuItem.Text = ixleVanCommonStrings.Thumbnails;
			viewToolStripMenuItem.Text = ixleVanCommonStrings.View;
            labelMessage.Text = ixleVanCommonStrings.ThisBackupContainsSnapshots;

			#endregion

            //sets consistant button placement.
            buttonRestore.Size = new System.Drawing.Size(120, 26);
            buttonRestore.Left = panel2.Width - 130;
            buttonRestoreAs.Size = new System.Drawing.Size(120, 26);
            buttonRestoreAs.Left = buttonRestore.Left - 125;
		}

        private void InitFileSystemSource(FSNode rootNode, string startingLocation)
        {
            _startLocation = startingLocation;

            viewSource = new Windows.Forms.Controls.SpecializedTree.VFSView(rootNode, FSTreeView.RootNode.Categories)
                             {
                                 BorderStyle = BorderStyle.None,
                                 DisplayStyle = FSViewDisplayStyle.Tree,
                                 Size = new System.Drawing.Size(groupBoxSource.Width - 2*gridRestoreStatus.Left,
                                                                viewDestination.Height),
                                 Location = new System.Drawing.Point(gridRestoreStatus.Left, viewDestination.Top),
                                 Anchor =
                                     AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                                 Name = "viewSource",
                                 Orientation = FSViewOrientation.Vertical,
                                 ContextMenuStrip = contextMenuStripSrc
                             };

            groupBoxSource.Controls.Add(viewSource);

            viewSource.ItemListSelectedItemsChanged += ViewSourceItemListSelectedItemsChanged;
            viewSource.ItemListDoubleClick += ViewSourceItemListDoubleClick;
            viewSource.ItemsDragged += ViewSourceItemsDragged;
            viewSource.BeforeExpandNode += ViewSourceBeforeExpandNode;
            viewSource.AfterExpendNode += ViewSourceAfterExpandNode;
            viewSource.TreeMouseDown += ViewSourceTreeMouseDown;
            viewSource.ListMouseDown += ViewSourceListMouseDown;
            viewSource.SelectedItemsChanged += ViewSourceSelectedItemsChanged;
        }

        private void InitFileSystemSource(NvsdVmNode rootNode)
        {
            viewSource = new NvsdFSView(rootNode)
                             {
                                 BorderStyle = BorderStyle.None,
                                 DisplayStyle = FSViewDisplayStyle.Tree,
                                 Size = new System.Drawing.Size(groupBoxSource.Width - 2*gridRestoreStatus.Left,
                                                                viewDestination.Height),
                                 Location = new System.Drawing.Point(gridRestoreStatus.Left, viewDestination.Top),
                                 Anchor =
                                     AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                                 Name = "viewSource",
                                 Orientation = FSViewOrientation.Vertical,
                                 ContextMenuStrip = contextMenuStripSrc
                             };

            groupBoxSource.Controls.Add(viewSource);

            viewSource.ItemListSelectedItemsChanged += ViewSourceItemListSelectedItemsChanged;
            viewSource.SelectedItemsChanged += ViewSourceSelectedItemsChanged;
        }

		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
				if (_presenter != null) _presenter.Dispose();
				if (_iconManager != null) _iconManager.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion
		
		#region Methods

        private static void WarningNotification(Exception e)
        {
            MessageBox.Show(e.Message, e.InnerException == null ? "" : e.InnerException.Message, MessageBoxButtons.OK,
                            MessageBoxIcon.Exclamation);
        }

        private void InitializeRestoreAs()
        {
            RestoreAs dlg = new RestoreAs();
            SetParameterValueCallback += dlg.SetParamValueCallbackFn;
            SetParameterValueCallback(viewSource.SelectPathInTree);
            dlg.AddItemCallback = AddItemCallbackFn;
            dlg.ShowDialog();
        }

        private void AddItemCallbackFn(string[] filePaths, string[] newFileNames)
        {
            _presenter.OnRestore(filePaths, newFileNames);
        }

		#endregion

		#region Properties

		[CreateNew]
		public FLRFileSelectorPresenter Presenter
		{
			get { return _presenter; }
			set {
				_presenter = value;
                _presenter.View = this;
			}
		}

		private ToolStripMenuItem DestinationRemoveNetworkConnection
		{
			get
			{
				if (_destinationRemoveNetworkConnection == null)
				{
					_destinationRemoveNetworkConnection = new ToolStripMenuItem
					                                      	{
					                                      		Text =
					                                      			ixleVanCommonStrings.RemoveNetworkConnection
					                                      	};
					_destinationRemoveNetworkConnection.Click += (sender, e) =>
					                                               	{
					                                               		FSNode node =
					                                               			viewDestination.ReferencedNode;
					                                               		viewDestination.TreeView.RemoveRootNode(node);
					                                               	};
				}
				return _destinationRemoveNetworkConnection;
			}
		}

		private ToolStripMenuItem DestinationExplore
		{
			get
			{
				if (_destinationExplore == null)
				{
					_destinationExplore = new ToolStripMenuItem
					                      	{
					                      		Text =
					                      			ixleVanCommonStrings.ViewInExplorer
					                      	};
					_destinationExplore.Click += (sender, e) =>
					                               	{
					                               		FSNode node =
					                               			viewDestination.SelectedItems.Count > 0
					                               				? viewDestination.SelectedItems[
					                               						viewDestination.SelectedItems.Count - 1]
					                               				: null;

					                               		if (node != null)
					                               		{
					                               			Win32.WindowsExplorer.ShowInExplorer(node.Path);
					                               		}
					                               	};
				}
				return _destinationExplore;
			}
		}

		private ToolStripMenuItem DestinationCreateNewFolder
		{
			get
			{
				if (_destinationCreateNewFolder == null)
				{
					_destinationCreateNewFolder = new ToolStripMenuItem
					                              	{
					                              		Text =
					                              			ixleVanCommonStrings.CreateNewFolder
					                              	};
					_destinationCreateNewFolder.Click += (EventHandler)
					                                     ((sender, e) =>
					                                      	{
					                                            // If no destination selected use the virtual desktop as parent.
					                                      		FSNode parentNode = viewDestination.
					                                      		                    	SelectedItems.Count > 0
					                                      		                    		? viewDestination.
					                                      		                    		  	SelectedItems[
					                                      		                    		  			viewDestination
					                                      		                    		  				.
					                                      		                    		  				SelectedItems.
					                                      		                    		  				Count - 1]
                                                                : viewDestination.TreeView.Virtual;

					                                            bool cancel = false;
					                                            				do
					                                            				{
					                                            					FLRCreateNewFolder dlg =
					                                            						new FLRCreateNewFolder();
					                                            					if (dlg.ShowDialog() == DialogResult.OK)
					                                            					{
					                                            						try
					                                            						{
                                                                                        string newFolderPath = Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.Path.Combine(parentNode.Path, dlg.DirectoryName);

					                                            							viewDestination.TreeView.MkDir(newFolderPath);
					                                            							viewDestination.RefreshNode(parentNode);
					                                            							cancel = true;
					                                            						}
					                                            						catch (Exception exception)
					                                            						{
					                                            							MessageBox.Show(exception.Message,
					                                            							                ixleVanCommonStrings
					                                            							                	.DirectoryName);
					                                            						}
					                                            					}
					                                            					else
					                                            					{
					                                            						cancel = true;
					                                            					}
					                                            				}
					                                            				while (!cancel);
					                                      	});
				}
				return _destinationCreateNewFolder;
			}
		}

		private ToolStripMenuItem DestinationRenameDirectory
		{
			get
			{
				if (_destinationRenameDirectory == null)
				{
					_destinationRenameDirectory = new ToolStripMenuItem
					                              	{
					                              		Text =
					                              			ixleVanCommonStrings.RenameFolder
					                              	};
					_destinationRenameDirectory.Click += (EventHandler)
					                                     ((sender, e) =>
					                                      	{
					                                      		if (viewDestination.SelectedItems.Count > 0)
					                                      		{
					                                      			FSNode parentNode =
					                                      				viewDestination.
					                                      					SelectedItems[
					                                      					viewDestination.SelectedItems.Count - 1
					                                      					];
					                                      			bool cancel = false;
					                                      			Exception error = null;
					                                      			do
					                                      			{
					                                      				FLRCreateNewFolder dlg =
					                                      					new FLRCreateNewFolder(
					                                      						System.IO.Path.GetFileName(parentNode.Path),
					                                      						ixleVanCommonStrings.RenameFolder);

					                                      				if (error != null)
					                                      				{
					                                      					dlg.ErrorMessage = error.ToString();
					                                      					error = null;
					                                      				}

					                                      				if (dlg.ShowDialog() == DialogResult.OK)
					                                      				{
					                                      					string rootDirectory =
					                                      						parentNode.Path.Substring(
					                                      							0,
					                                      							parentNode.Path.Length -
					                                      							parentNode.Caption.Length -
					                                      							1);
						                                      				string newDirectory = Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.Path.Combine(rootDirectory, dlg.DirectoryName);

					                                      					try
					                                      					{
					                                      						viewDestination.TreeView.MvDir(parentNode,
					                                      						                               newDirectory);
					                                      						parentNode.Path = newDirectory;
					                                      						viewDestination.TreeView.RefreshTree();
					                                      						viewDestination.ReferencedNode = parentNode;
					                                      						cancel = true;
					                                      					}
					                                      					catch (Exception exception)
					                                      					{
					                                      						error = exception;
					                                      						MessageBox.Show(exception.Message,
					                                      						                ixleVanCommonStrings.
					                                      						                	DirectoryName);
					                                      					}
					                                      				}
					                                      				else
					                                      				{
					                                      					cancel = true;
					                                      				}
					                                      			}
					                                      			while (!cancel);
					                                      		}
					                                      	});
				}
				return _destinationRenameDirectory;
			}
		}

		#endregion

		#region Event Handlers

		protected override void OnClosing(CancelEventArgs e)
		{
            if (viewSource != null && viewSource.RootNodes[0].Caption.StartsWith(LOAD, StringComparison.CurrentCulture))
			{
                MessageBox.Show(ixleVanCommonStrings.PleaseWaitUntilLoadingCompletes,
                                ixleVanCommonStrings.CloseDialog, MessageBoxButtons.OK);
				e.Cancel = true;
			}
			else
			{
                if (_presenter != null)
                {
                    _presenter.OnClosing(e);
                }
				base.OnClosing(e);
			}
		}

		protected override void OnLoad(EventArgs e)
		{
			try
			{
                if (_presenter != null)
                {
                    _presenter.InitializeView();
                    messagePanel.Visible = false;
                }

                base.OnLoad(e);
			}
			catch (Exception ex)
			{
				Logging.Logger.Get().WriteError("FLRFSV load exception: {0}", ex.Message);
				Logging.Logger.Get().WriteError(ex);
			}
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);

			_presenter.OnClosed();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void buttonRestore_Click(object sender, EventArgs e)
		{
            _presenter.OnRestore(viewSource.SelectPathInTree, null);
        }

        private void buttonRestoreAs_Click(object sender, EventArgs e)
        {
            InitializeRestoreAs();
		}

		private void ViewSourceItemsDragged(object sender, FSTreeView.DraggedFileSystemInfoEventArgs e)
		{
			viewDestination.DoDragDrop(e.Items, DragDropEffects.Copy);
		}

		private void ViewSourceItemListDoubleClick(object sender, FSListView.HandledFileSystemItemEventArgs e)
        {
		    var fsFolderNode = e.Item as FSDirectoryNode;
		    if (fsFolderNode != null)
		    {
		        e.Handled = false;
				return;
		    }

            e.Handled = true;
            _presenter.OnRestore(viewSource.SelectPathInTree, null);
		}

		private void ViewSourceItemListSelectedItemsChanged(object sender, EventArgs e)
		{
			_presenter.OnSelectedItemToRestoreChanged();
		}

        private void ViewSourceTreeMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                if (viewSource.SelectedItems == null || viewSource.SelectedItems.Count == 0)
                {
                    contextMenuStripSrc.Enabled = false;
                }
                else
                {
                    contextMenuStripSrc.Enabled = true; 
                    contextMenuStripSrc.Items[VIEW_TOOL_STRIP_ITEM].Enabled = false;
                    var fsvmNode = viewSource.SelectedItems[viewSource.SelectedItems.Count - 1] as FSVirtualMachineNode;
                    contextMenuStripSrc.Items[PROPERTIES_TOOL_STRIP_ITEM].Enabled = (fsvmNode == null);
                }
            }
        }


        private void ViewSourceListMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {

                    contextMenuStripSrc.Items[VIEW_TOOL_STRIP_ITEM].Enabled = true;

                    if (viewSource.IsListItemsSelected)
                    {
                        contextMenuStripSrc.Items[PROPERTIES_TOOL_STRIP_ITEM].Enabled = true;
                        contextMenuStripSrc.Items[RESTORE_TOOL_STRIP_ITEM].Enabled = true;
                        contextMenuStripSrc.Items[RESTOREAS_TOOL_STRIP_ITEM].Enabled = true;
                    }
                    else
                    {
                        contextMenuStripSrc.Items[PROPERTIES_TOOL_STRIP_ITEM].Enabled = false;
                        contextMenuStripSrc.Items[RESTORE_TOOL_STRIP_ITEM].Enabled = false;
                        contextMenuStripSrc.Items[RESTOREAS_TOOL_STRIP_ITEM].Enabled = false;
                    }
            }
        }


        private void ViewSourceSelectedItemsChanged(object sender, EventArgs e)
		{
			_presenter.OnSelectedItemToRestoreChanged();
		}

        private void ViewSourceAfterExpandNode(object sender, FSTreeView.ExpandNodeEventArgs e)
        {
            FSVirtualMachineNode vm = e.NodeToExpand as FSVirtualMachineNode;
            if (vm != null)
            {
                vm.Mount -= ExpandNodeMountVmdk;
                vm.Mount -= ExpandNodeMountVolume;
            }

            viewSource.EnableFileSystemWatcher(false);
        }

        private void ViewSourceBeforeExpandNode(object sender, FSTreeView.ExpandNodeEventArgs e)
        {
            if (e.NodeToExpand.Caption.StartsWith(LOAD, StringComparison.CurrentCulture) ||
                e.NodeToExpand.Caption.StartsWith(ERROR, StringComparison.CurrentCulture))
            {
                e.Cancel = true;
                return;
            }

            _previousCursor = Cursor;
            if (e.Children.Count > 0)
            {
                return;
            }
            FSVirtualMachineNode fsMachineNode = e.NodeToExpand is FSVirtualMachineNode
                                                     ? (FSVirtualMachineNode)e.NodeToExpand
                                                     : new FSVirtualMachineNode(e.NodeToExpand.Path);

            string lastSubStr = e.NodeToExpand.Path.EndsWith("\\", StringComparison.CurrentCulture)
                                    ? e.NodeToExpand.Path.Substring(0, e.NodeToExpand.Path.Length - 1)
                                    : e.NodeToExpand.Path;

            string[] lastSubStrs = lastSubStr.Split('\\');
            if (lastSubStrs.Length - 3 > 0)
            {
                if (lastSubStrs[lastSubStrs.Length - 3] == FLR)
                {
                    fsMachineNode.ChildImage = Properties.Resources.LocalDisc.ToBitmap();
                    fsMachineNode.Mount += ExpandNodeMountVmdk;
                    e.NodeToExpand = fsMachineNode;
                }
            }

            if (lastSubStrs.Length - 2 > 0)
            {
                if (lastSubStrs[lastSubStrs.Length - 2] == FLR)
                {
                    fsMachineNode.ChildImage = Properties.Resources.MyComputer.ToBitmap();
                }
            }

            if (lastSubStrs.Length - 4 > 0)
            {
                if (lastSubStrs[lastSubStrs.Length - 4] == FLR)
                {
                    if (fsMachineNode.Caption.ToUpper(CultureInfo.CurrentCulture).StartsWith(UNRECOGNIZED))
                    {
                        e.Cancel = true;
                        Cursor = _previousCursor;
                    }
                    else
                    {
                        fsMachineNode.Mount += ExpandNodeMountVolume;
                        e.NodeToExpand = fsMachineNode;
                    }
                }
            }
        }

		private void ExpandNodeMountVolume(object sender, EventArgs e)
        {
            FSVirtualMachineNode vm = (FSVirtualMachineNode)sender;

				//parse the partition number, for whatever reason, we use 0 for partiion 1
		        int partitionNumber = Int32.Parse(vm.Caption.Substring(vm.Caption.Length - 1, 1), CultureInfo.CurrentCulture) - 1;
            if (partitionNumber < 0) return;
		        //double check if the root node has been filled
		        //just in case wait up to five times half a second
		        for (int i = 0; i < 5; ++i)
		        {
		            if (vm.Parent == null)
		            {
                        System.Threading.Thread.Sleep(500);
		            }
		        }
		        if (vm.Parent == null)
		        {
		            return;
		        }			

			//we already know that the parent is vmdk so find it
            VmdkListItem vmdk = _presenter.GetVmdkByName(vm.Parent.Caption);
			_presenter.RefreshSelectedVolumeView(vmdk, partitionNumber);
		}

		private void ExpandNodeMountVmdk(object sender, EventArgs e)
		{
			FSVirtualMachineNode vm = (FSVirtualMachineNode) sender;		

			//the vmdk is named by the last part of the path, so find it
            string[] fsVmTokens = vm.Path.Split('\\');
            string vmdkName = fsVmTokens[fsVmTokens.Length - 1];
            VmdkListItem vmdk = _presenter.GetVmdkByName(vmdkName);

			//we now know which vm is selected so let's go to town
			_presenter.RefreshSelectedVmdkView(vmdk);

			//attempt to refresh it's volumes if none exist
			if (vmdk.Volumes.Count == 0)
			{
				_presenter.RefreshSelectedVolumeView(vmdk, -1);
			}
		}

		#region File Source Right Button On Click Events

		private void propertiesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Win32.Library.ShowFileProperties(viewSource.SelectedItems[viewSource.SelectedItems.Count - 1].Path);
		}

        private void restoreToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _presenter.OnRestore(viewSource.SelectPathInTree, null);
        }

        private void restoreAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InitializeRestoreAs();
		}

		#endregion

		#region File Destination Drag Drop events

		private void ViewDestinationDragDrop(object sender, DragEventArgs e)
		{
            var fsInfo = viewDestination.GetFSNodeFromPoint(new System.Drawing.Point(e.X, e.Y)).ToFileSystemInfo();
			if (fsInfo != null)
			{
				List<FileSystemInfo> items = new List<FileSystemInfo>();
				Type type = typeof (FileSystemInfo[]);
				if (e.Data.GetDataPresent(type))
				{
					items.AddRange(e.Data.GetData(type) as FileSystemInfo[]);
				}
				if (items != null)
				{
                    _presenter.RestoreItem(items, fsInfo, viewSource.SelectPathInTree, null);
				}				
			}
		}

		#endregion

		#region File Destination Selected Items Changed

		private void ViewDestinationSelectedItemsChanged(object sender, EventArgs e)
		{
			_presenter.OnSelectedDestinationChanged();
		}

		#endregion

		#region File Destination contextMenuStripDesination Click Events

		private void propertyToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Win32.Library.ShowFileProperties(viewDestination.SelectedItems[viewDestination.SelectedItems.Count - 1].Path);
		}

        private void ViewDestinationTreeMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                FSNode selected = viewDestination.SelectedItems.Count > 0
                                      ? viewDestination.SelectedItems[0]
                                      : null;
                if (selected == null)
                {
                    contextMenuStripDes.Enabled = false;
                }
                else
                {
                    contextMenuStripDes.Enabled = true;

                    contextMenuStripDes.Items.Clear();
                    if (selected is FSNetworkNode)
                    {
                        contextMenuStripDes.Items.Add(DestinationRemoveNetworkConnection);
                    }
                    contextMenuStripDes.Items.Add(DestinationExplore);
                    contextMenuStripDes.Items.Add(DestinationCreateNewFolder);
                    contextMenuStripDes.Items.Add(DestinationRenameDirectory);
                    contextMenuStripDes.Items.Add(propertyToolStripMenuItem);

                    // are they locked and writablle?
                    bool isUnwritable = RFSTreeView.LocationIsUnwritable(selected);
                    bool isUnmodifiable = RFSTreeView.LocationIsUnmodifiable(selected);

                    DestinationCreateNewFolder.Enabled = !isUnwritable;
                    DestinationRenameDirectory.Enabled = !isUnmodifiable;

                    //disable the properties option if its selecting my comptuer
                    propertyToolStripMenuItem.Enabled = (!(selected is FSDesktopNode));
                }
            }
        }

        #endregion

        #region Restore Status Gird Handlers

        private void gridRestoreStatus_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            if (e.Layout.Bands[0].Columns.Exists("NewFileName"))
            {
                e.Layout.Bands[0].Columns["NewFileName"].Hidden = true;
                e.Layout.Bands[0].Columns["NewFileName"].Header.Caption = "New File Name";
            }
        }

        private void gridRestoreStatus_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (e.Row.Band.Columns.Exists(DST_FOLDER) && e.Row.Band.Columns.Exists("NewFileName"))
            {
                e.Row.Band.Columns["NewFileName"].Hidden = false;
                e.Row.Band.Columns["NewFileName"].Header.VisiblePosition = 2;
            }
        }

		private void GridRestoreStatusClick(object sender, EventArgs e)
		{
			MouseEventArgs args = e as MouseEventArgs;
			if(args == null)
			{
				return;
			}
			
			UIElement uiElement = gridRestoreStatus.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(args.X,args.Y));
			UltraGridRow gridRow = uiElement.SelectableItem as UltraGridRow;
			
			if(gridRow == null)
			{
				return;
			}

			FLRRestoreTask task = gridRow.ListObject as FLRRestoreTask;
			if(task == null)
			{
				return;
			}
			
			UltraGridCell gridCell = uiElement.GetContext(typeof (UltraGridCell)) as UltraGridCell;
			if(gridCell == null)
			{
				return;
			}
			
			if(!(gridCell.Column.EditorComponent is Zalvitec.Windows.Forms.Controls.LinkLabel))
			{
				return;
			}

            if (gridCell.Column.Key == STATUS)
            {
                string flrLogPath = Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.Path.Combine(Application.StartupPath, PathFLRLogs);
                if (Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.Directory.Exists(flrLogPath))
                {
                    ShowInExplorer(flrLogPath);
                }
            }
            else
			{
				FLRRestoreTask task1 = gridCell.Row.ListObject as FLRRestoreTask;
				if(task1 == null)
				{
					return;
				}
				
				if(task1.IsRunning()) //aborted
				{
					_presenter.OnTaskAborted(task1);
				}
                else if (task1.IsFinished() || task1.IsStopped()) //show in explorer
				{
					_presenter.OnTaskViewInExplorer(task1);
				}       
			}			
		}

		private void GridRestoreStatusMouseLeaveElement(object sender, UIElementEventArgs e)
		{
			toolTipManager1.HideToolTip();
			toolTipManager1.SetUltraToolTip(gridRestoreStatus, null);
		}

		#endregion

		private void ViewToolStripMenuItemClick(object sender, EventArgs e)
		{
			viewSource.SetListViewView(((ToolStripMenuItem) sender).Text);
		}

		#endregion

		#region Form.Call.Invoke suport methods

		delegate void SetTitleDelegate(string text);

		public void SetTitle(string text)
		{
			if (InvokeRequired)
			{
				Invoke(new SetTitleDelegate(SetTitle), new object[] {text});
				return;
			}
			Text = text;
		}

        public void SetFLRTree(string mountPath, string startingLocation)
        {
            _sourceRootNode = new FSVirtualMachineNode(mountPath)
            {
                Caption = ixleVanCommonStrings.Loading
            };
            InitFileSystemSource(_sourceRootNode, startingLocation);
            buttonCancel.Enabled = false;
        }

        public void SetFLRTree(NvsdVmNode rootNode)
        {
            InitFileSystemSource(rootNode);
        }

		public void ExpandNodes()
		{
			viewSource.TreeView.ExpandNodes();
			viewDestination.TreeView.ExpandNodes();
		}
		
		delegate void RefreshFLRTreeDelegate(string newCaption, bool mountFailed);
        public void RefreshFLRTree( string newCaption, bool mountFailed)
		{
			if (viewSource.InvokeRequired)
			{
				viewSource.BeginInvoke(new RefreshFLRTreeDelegate(RefreshFLRTree), newCaption, mountFailed);
			}
			else
			{
				this.buttonCancel.Enabled = true;

				_sourceRootNode.Caption = newCaption;
				
				if (!mountFailed)
				{
					viewSource.TreeView.RefreshTree();
					ExpandNodes();

					//let the tree know what item to highlight: vmdkId+partition+path
					string[] locations = _startLocation.Split('+');
					if (locations.Length == 3)
					{
						string locationString = locations[2];
						VmdkListItem vmdk = Presenter.GetVmdkById(locations[0]);
						_presenter.RefreshSelectedVmdkView(vmdk);
						int partitionNumber = locations[1] == string.Empty ? 0 : int.Parse(locations[1]);
						if(vmdk.Volumes != null && vmdk.Volumes.Count > partitionNumber )
						{
							locationString = vmdk.Volumes[partitionNumber].MountPath + locationString;
						}
						viewSource.ReferencedNode = new FSNode {Path = locationString};
	                }
		        }
				else
				{
					viewSource.TreeView.UpdateRootNodeCaption(_sourceRootNode);
					_sourceRootNode.Path = null;
				}

                if (messagePanel.InvokeRequired)
                {
                    messagePanel.Invoke(new MethodInvoker(delegate{
                         messagePanel.Visible = _presenter.SnapshotsExist;                                   
                    }));
                }
                else
                {
                    messagePanel.Visible = _presenter.SnapshotsExist;
                }

                SetRestoreEnable(Presenter.RestoreEnabled());
			}
		}
		
        public void SetRestoreEnable(bool setToEnable)
        {
            if (buttonRestore.InvokeRequired)
            {
                Invoke(new MethodInvoker(delegate {
                    buttonRestore.Enabled = setToEnable;
                }));

                Invoke(new MethodInvoker(delegate
                {
                    buttonRestoreAs.Enabled = setToEnable;
                }));
            }
            else
            {
                buttonRestore.Enabled = setToEnable;
                buttonRestoreAs.Enabled = setToEnable;
                restoreToolStripMenuItem.Enabled = setToEnable;
                restoreAsToolStripMenuItem.Enabled = setToEnable;
            }
        }

		public FileSystemInfo GetSelectedDestination()
		{
			if (viewDestination.SelectedItems.Count == 0)
			{
				return null;
			}
			return viewDestination.SelectedItems[0].ToFileSystemInfo();
		}

        public ArrayList GetSelectedItems()
		{
		    ArrayList selectedItems = new ArrayList();
            if (viewSource is NvsdFSView)
            {
                selectedItems.AddRange(viewSource.SelectedItems);
                return selectedItems;
            }

			//add files
			foreach (FSNode node in viewSource.SelectedItems)
			{
                if (node.Caption != ixleVanCommonStrings.Loading)
                {
                    selectedItems.Add(node.ToFileSystemInfo());
                }
			}
			return selectedItems;
		}

		public void ShowFLRReport()
		{
			MessageBox.Show(ixleVanCommonStrings.RestoreCompleted,ixleVanCommonStrings.FileLevelRestore);
		}

        public void SetRestoreTaskList(BindingList<FLRRestoreTask> list)
        {
            // Assign the data source to the grid
            gridRestoreStatus.DataSource = list;
            
            int order = 0;
            gridRestoreStatus.SetupColumn(DISPLAY_SRC_FILE, ixleVanCommonStrings.Source, Convert.ToInt32(gridRestoreStatus.Width * 0.3), order++, HAlign.Left);
            gridRestoreStatus.SetupColumn(DST_FOLDER, ixleVanCommonStrings.Destination, Convert.ToInt32(gridRestoreStatus.Width * 0.3), order++, HAlign.Left);
            gridRestoreStatus.SetupColumnWithEditor(0, STATUS, ixleVanCommonStrings.Status, Convert.ToInt32(gridRestoreStatus.Width * 0.1), order++, HAlign.Center, Zalvitec.Windows.Forms.Controls.ColumnEditorType.LinkLabel);
            gridRestoreStatus.SetupColumnWithEditor(0, PER_CENT_FINISHED, ixleVanCommonStrings.Finished, Convert.ToInt32(gridRestoreStatus.Width * 0.15), order++, HAlign.Center, Zalvitec.Windows.Forms.Controls.ColumnEditorType.ProgressBar);

            gridRestoreStatus.SetupColumnWithEditor(0, ACTION, "", Convert.ToInt32(gridRestoreStatus.Width * 0.12), order, HAlign.Center, Zalvitec.Windows.Forms.Controls.ColumnEditorType.LinkLabel);
            gridRestoreStatus.HideColumnInBand(SRC_FOLDER, 0);
            gridRestoreStatus.Refresh();
        }

        public bool ShouldCancelRunningTask(int runningTasksCount)
        {
            string message = ixleVanCommonStrings.CancelRunningTask;
            if (runningTasksCount > 1)
            {
                message = string.Format(CultureInfo.CurrentCulture, ixleVanCommonStrings.CancelRunningTasks,
                                        runningTasksCount);
            }

            bool value = MessageBox.Show(message, ixleVanCommonStrings.CloseDialog, 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.ServiceNotification)
                == DialogResult.Yes;
            Refresh();
            Focus();
            return value;
        }

        public void ShowTaskCleanUp()
        {
            panelCleanUp.Visible = true;
        }

        public void UpdateTaskCleanUp()
        {
            panelCleanUp.Refresh();
        }

        public void CloseTaskCleanUp()
        {
            panelCleanUp.Visible = false;
        }

        public void ShowInExplorer(string path)
        {
            Win32.WindowsExplorer.ShowInExplorer(path);
        }

        public void ShowPathAccessDeniedException(FSTreeView.PathAccessDeniedException exception)
        {
            if (exception != null)
            {
                MessageBox.Show(this, exception.Message, ixleVanCommonStrings.AccessDenied, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void RefreshRestoreTasks()
        {
            gridRestoreStatus.Refresh();
        }

		protected void RfsViewExceptionOccuredHandler(object sender, FSView.FSViewExceptionEventArgs e)
		{
			_presenter.OnFsViewError(e.InnerException);
		}

		#endregion

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
            this.viewDestination = new Zalvitec.Windows.Forms.Controls.SpecializedTree.RFSView(FSTreeView.RootNode.Categories);
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FLRFileSelectorView));
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            this.contextMenuStripDes = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.propertyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FLRFileSelectorView_Fill_Panel = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.headerFLR = new Zalvitec.Windows.Forms.Wizard.Header();
            this.splitterFilesStatus = new System.Windows.Forms.SplitContainer();
            this.splitterSrcDst = new System.Windows.Forms.SplitContainer();
            this.groupBoxSource = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.groupBoxDestination = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.groupBoxRestoreStatus = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.gridRestoreStatus = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.panel2 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.buttonRestoreAs = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.buttonRestore = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.buttonCancel = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.ultraToolbarsManager1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelCleanUp = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.label2 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.ultraToolbarsDockArea1 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsManagerVolumes = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
            this.ultraToolbarsDockArea2 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsDockArea3 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ultraToolbarsDockArea4 = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FLRFileSelectorView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FLRFileSelectorView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FLRFileSelectorView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._FLRFileSelectorView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolTipManager1 = new Zalvitec.Windows.Forms.Controls.ToolTipManager(this.components);
            this.contextMenuStripSrc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.propertiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.thumbnailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.iconsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.listToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.detailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.restoreAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.messagePanel = new System.Windows.Forms.Panel();
            this.labelMessage = new System.Windows.Forms.Label();
            this.pictureBoxWarning = new System.Windows.Forms.PictureBox();
            this.contextMenuStripDes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FLRFileSelectorView_Fill_Panel)).BeginInit();
            this.FLRFileSelectorView_Fill_Panel.SuspendLayout();
            this.splitterFilesStatus.Panel1.SuspendLayout();
            this.splitterFilesStatus.Panel2.SuspendLayout();
            this.splitterFilesStatus.SuspendLayout();
            this.splitterSrcDst.Panel1.SuspendLayout();
            this.splitterSrcDst.Panel2.SuspendLayout();
            this.splitterSrcDst.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDestination)).BeginInit();
            this.groupBoxDestination.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxRestoreStatus)).BeginInit();
            this.groupBoxRestoreStatus.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridRestoreStatus)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelCleanUp)).BeginInit();
            this.panelCleanUp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManagerVolumes)).BeginInit();
            this.contextMenuStripSrc.SuspendLayout();
            this.messagePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).BeginInit();
            this.SuspendLayout();
            // 
            // viewDestination
            // 
            resources.ApplyResources(this.viewDestination, "viewDestination");
            this.viewDestination.ContextMenuStrip = this.contextMenuStripDes;
            this.viewDestination.DisplayStyle = Zalvitec.Windows.Forms.Controls.SpecializedTree.FSViewDisplayStyle.List;
            this.viewDestination.EnableAutoComplete = true;
            this.viewDestination.Name = "viewDestination";
            this.viewDestination.Orientation = Zalvitec.Windows.Forms.Controls.SpecializedTree.FSViewOrientation.Horizontal;
            this.viewDestination.SplitterHorizontalDistance = 150;
            this.viewDestination.SplitterVerticalDistance = 300;
            // 
            // contextMenuStripDes
            // 
            this.contextMenuStripDes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertyToolStripMenuItem});
            this.contextMenuStripDes.Name = "contextMenuStripDes";
            this.contextMenuStripDes.ShowImageMargin = false;
            resources.ApplyResources(this.contextMenuStripDes, "contextMenuStripDes");
            // 
            // propertyToolStripMenuItem
            // 
            this.propertyToolStripMenuItem.Name = "propertyToolStripMenuItem";
            resources.ApplyResources(this.propertyToolStripMenuItem, "propertyToolStripMenuItem");
            this.propertyToolStripMenuItem.Click += new System.EventHandler(this.propertyToolStripMenuItem_Click);
            // 
            // FLRFileSelectorView_Fill_Panel
            // 
            resources.ApplyResources(this.FLRFileSelectorView_Fill_Panel, "FLRFileSelectorView_Fill_Panel");
            this.FLRFileSelectorView_Fill_Panel.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.FLRFileSelectorView_Fill_Panel.Controls.Add(this.headerFLR);
            this.FLRFileSelectorView_Fill_Panel.Controls.Add(this.splitterFilesStatus);
            this.FLRFileSelectorView_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.FLRFileSelectorView_Fill_Panel.Name = "FLRFileSelectorView_Fill_Panel";
            // 
            // headerFLR
            // 
            this.headerFLR.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.headerFLR, "headerFLR");
            this.headerFLR.CausesValidation = false;
            this.headerFLR.Description = "You can restore files from the virtual machine by selecting the files on the lef" +
    "t hand side, selecting the destination, and clicking on the \'Restore\' button.";
            this.headerFLR.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.headerFLR.Image = Properties.Resources.VmFolder64x64;
            this.headerFLR.MaximumSize = new System.Drawing.Size(10000, 64);
            this.headerFLR.MinimumSize = new System.Drawing.Size(0, 64);
            this.headerFLR.Name = "headerFLR";
            this.headerFLR.PageCount = "Page Count";
            this.headerFLR.Title = "File Level Restore";
            // 
            // splitterFilesStatus
            // 
            resources.ApplyResources(this.splitterFilesStatus, "splitterFilesStatus");
            this.splitterFilesStatus.Name = "splitterFilesStatus";
            // 
            // splitterFilesStatus.Panel1
            // 
            this.splitterFilesStatus.Panel1.Controls.Add(this.splitterSrcDst);
            // 
            // splitterFilesStatus.Panel2
            // 
            this.splitterFilesStatus.Panel2.Controls.Add(this.groupBoxRestoreStatus);
            this.splitterFilesStatus.Panel2.Controls.Add(this.panel2);
            // 
            // splitterSrcDst
            // 
            resources.ApplyResources(this.splitterSrcDst, "splitterSrcDst");
            this.splitterSrcDst.Name = "splitterSrcDst";
            // 
            // splitterSrcDst.Panel1
            // 
            this.splitterSrcDst.Panel1.Controls.Add(this.groupBoxSource);
            // 
            // splitterSrcDst.Panel2
            // 
            this.splitterSrcDst.Panel2.Controls.Add(this.groupBoxDestination);
            // 
            // groupBoxSource
            // 
            resources.ApplyResources(this.groupBoxSource, "groupBoxSource");
            this.groupBoxSource.Name = "groupBoxSource";
            // 
            // groupBoxDestination
            // 
            this.groupBoxDestination.Controls.Add(this.viewDestination);
            resources.ApplyResources(this.groupBoxDestination, "groupBoxDestination");
            this.groupBoxDestination.Name = "groupBoxDestination";
            // 
            // groupBoxRestoreStatus
            // 
            this.groupBoxRestoreStatus.Controls.Add(this.gridRestoreStatus);
            resources.ApplyResources(this.groupBoxRestoreStatus, "groupBoxRestoreStatus");
            this.groupBoxRestoreStatus.Name = "groupBoxRestoreStatus";
            // 
            // gridRestoreStatus
            // 
            resources.ApplyResources(this.gridRestoreStatus, "gridRestoreStatus");
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.Color.Silver;
            this.gridRestoreStatus.DisplayLayout.Appearance = appearance1;
            this.gridRestoreStatus.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridRestoreStatus.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.gridRestoreStatus.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridRestoreStatus.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridRestoreStatus.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridRestoreStatus.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridRestoreStatus.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridRestoreStatus.DisplayLayout.InterBandSpacing = 0;
            this.gridRestoreStatus.DisplayLayout.MaxColScrollRegions = 1;
            this.gridRestoreStatus.DisplayLayout.MaxRowScrollRegions = 1;
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridRestoreStatus.DisplayLayout.Override.ActiveCellAppearance = appearance14;
            appearance15.BackColor = System.Drawing.Color.Transparent;
            appearance15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridRestoreStatus.DisplayLayout.Override.ActiveRowAppearance = appearance15;
            this.gridRestoreStatus.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridRestoreStatus.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridRestoreStatus.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            this.gridRestoreStatus.DisplayLayout.Override.CardAreaAppearance = appearance16;
            appearance17.BorderColor = System.Drawing.Color.Silver;
            appearance17.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridRestoreStatus.DisplayLayout.Override.CellAppearance = appearance17;
            this.gridRestoreStatus.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridRestoreStatus.DisplayLayout.Override.CellPadding = 0;
            appearance18.BackColor = System.Drawing.SystemColors.Control;
            appearance18.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance18.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance18.BorderColor = System.Drawing.SystemColors.Window;
            this.gridRestoreStatus.DisplayLayout.Override.GroupByRowAppearance = appearance18;
            resources.ApplyResources(appearance10, "appearance10");
            appearance10.ForceApplyResources = "";
            this.gridRestoreStatus.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.gridRestoreStatus.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridRestoreStatus.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance19.BackColor = System.Drawing.SystemColors.Window;
            appearance19.BorderColor = System.Drawing.Color.Silver;
            this.gridRestoreStatus.DisplayLayout.Override.RowAppearance = appearance19;
            this.gridRestoreStatus.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridRestoreStatus.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridRestoreStatus.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.gridRestoreStatus.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            appearance20.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridRestoreStatus.DisplayLayout.Override.TemplateAddRowAppearance = appearance20;
            this.gridRestoreStatus.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridRestoreStatus.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridRestoreStatus.DisplayLayout.ViewStyle = Infragistics.Win.UltraWinGrid.ViewStyle.SingleBand;
            this.gridRestoreStatus.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridRestoreStatus.Name = "gridRestoreStatus";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonRestoreAs);
            this.panel2.Controls.Add(this.buttonRestore);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // buttonRestoreAs
            // 
            resources.ApplyResources(this.buttonRestoreAs, "buttonRestoreAs");
            this.buttonRestoreAs.Name = "buttonRestoreAs";
            this.buttonRestoreAs.Click += new System.EventHandler(this.buttonRestoreAs_Click);
            // 
            // buttonRestore
            // 
            resources.ApplyResources(this.buttonRestore, "buttonRestore");
            this.buttonRestore.Name = "buttonRestore";
            this.buttonRestore.Click += new System.EventHandler(this.buttonRestore_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.MinimumSize = new System.Drawing.Size(96, 28);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // ultraToolbarsManager1
            // 
            this.ultraToolbarsManager1.DesignerFlags = 1;
            this.ultraToolbarsManager1.ShowFullMenusDelay = 500;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "arrow_up.ico");
            // 
            // panelCleanUp
            // 
            resources.ApplyResources(this.panelCleanUp, "panelCleanUp");
            this.panelCleanUp.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.None;
            this.panelCleanUp.Controls.Add(this.label2);
            this.panelCleanUp.Name = "panelCleanUp";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // ultraToolbarsDockArea1
            // 
            this.ultraToolbarsDockArea1.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraToolbarsDockArea1.BackColor = System.Drawing.SystemColors.Control;
            this.ultraToolbarsDockArea1.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this.ultraToolbarsDockArea1.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ultraToolbarsDockArea1, "ultraToolbarsDockArea1");
            this.ultraToolbarsDockArea1.Name = "ultraToolbarsDockArea1";
            this.ultraToolbarsDockArea1.ToolbarsManager = this.ultraToolbarsManagerVolumes;
            // 
            // ultraToolbarsManagerVolumes
            // 
            this.ultraToolbarsManagerVolumes.DesignerFlags = 1;
            this.ultraToolbarsManagerVolumes.DockWithinContainer = this;
            this.ultraToolbarsManagerVolumes.DockWithinContainerBaseType = typeof(System.Windows.Forms.Form);
            this.ultraToolbarsManagerVolumes.ShowFullMenusDelay = 500;
            // 
            // ultraToolbarsDockArea2
            // 
            this.ultraToolbarsDockArea2.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraToolbarsDockArea2.BackColor = System.Drawing.SystemColors.Control;
            this.ultraToolbarsDockArea2.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this.ultraToolbarsDockArea2.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ultraToolbarsDockArea2, "ultraToolbarsDockArea2");
            this.ultraToolbarsDockArea2.Name = "ultraToolbarsDockArea2";
            this.ultraToolbarsDockArea2.ToolbarsManager = this.ultraToolbarsManagerVolumes;
            // 
            // ultraToolbarsDockArea3
            // 
            this.ultraToolbarsDockArea3.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraToolbarsDockArea3.BackColor = System.Drawing.SystemColors.Control;
            this.ultraToolbarsDockArea3.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this.ultraToolbarsDockArea3.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ultraToolbarsDockArea3, "ultraToolbarsDockArea3");
            this.ultraToolbarsDockArea3.Name = "ultraToolbarsDockArea3";
            this.ultraToolbarsDockArea3.ToolbarsManager = this.ultraToolbarsManagerVolumes;
            // 
            // ultraToolbarsDockArea4
            // 
            this.ultraToolbarsDockArea4.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.ultraToolbarsDockArea4.BackColor = System.Drawing.SystemColors.Control;
            this.ultraToolbarsDockArea4.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this.ultraToolbarsDockArea4.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this.ultraToolbarsDockArea4, "ultraToolbarsDockArea4");
            this.ultraToolbarsDockArea4.Name = "ultraToolbarsDockArea4";
            this.ultraToolbarsDockArea4.ToolbarsManager = this.ultraToolbarsManagerVolumes;
            // 
            // _FLRFileSelectorView_Toolbars_Dock_Area_Left
            // 
            this._FLRFileSelectorView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FLRFileSelectorView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._FLRFileSelectorView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._FLRFileSelectorView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._FLRFileSelectorView_Toolbars_Dock_Area_Left, "_FLRFileSelectorView_Toolbars_Dock_Area_Left");
            this._FLRFileSelectorView_Toolbars_Dock_Area_Left.Name = "_FLRFileSelectorView_Toolbars_Dock_Area_Left";
            this._FLRFileSelectorView_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManagerVolumes;
            // 
            // _FLRFileSelectorView_Toolbars_Dock_Area_Right
            // 
            this._FLRFileSelectorView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FLRFileSelectorView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._FLRFileSelectorView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._FLRFileSelectorView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._FLRFileSelectorView_Toolbars_Dock_Area_Right, "_FLRFileSelectorView_Toolbars_Dock_Area_Right");
            this._FLRFileSelectorView_Toolbars_Dock_Area_Right.Name = "_FLRFileSelectorView_Toolbars_Dock_Area_Right";
            this._FLRFileSelectorView_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManagerVolumes;
            // 
            // _FLRFileSelectorView_Toolbars_Dock_Area_Top
            // 
            this._FLRFileSelectorView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FLRFileSelectorView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._FLRFileSelectorView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._FLRFileSelectorView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._FLRFileSelectorView_Toolbars_Dock_Area_Top, "_FLRFileSelectorView_Toolbars_Dock_Area_Top");
            this._FLRFileSelectorView_Toolbars_Dock_Area_Top.Name = "_FLRFileSelectorView_Toolbars_Dock_Area_Top";
            this._FLRFileSelectorView_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManagerVolumes;
            // 
            // _FLRFileSelectorView_Toolbars_Dock_Area_Bottom
            // 
            this._FLRFileSelectorView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._FLRFileSelectorView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._FLRFileSelectorView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._FLRFileSelectorView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            resources.ApplyResources(this._FLRFileSelectorView_Toolbars_Dock_Area_Bottom, "_FLRFileSelectorView_Toolbars_Dock_Area_Bottom");
            this._FLRFileSelectorView_Toolbars_Dock_Area_Bottom.Name = "_FLRFileSelectorView_Toolbars_Dock_Area_Bottom";
            this._FLRFileSelectorView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManagerVolumes;
            // 
            // toolTipManager1
            // 
            this.toolTipManager1.ContainingControl = this;
            // 
            // contextMenuStripSrc
            // 
            this.contextMenuStripSrc.AllowItemReorder = true;
            resources.ApplyResources(this.contextMenuStripSrc, "contextMenuStripSrc");
            this.contextMenuStripSrc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertiesToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.restoreToolStripMenuItem,
            this.restoreAsToolStripMenuItem});
            this.contextMenuStripSrc.Name = "contextMenuStripSrc";
            this.contextMenuStripSrc.ShowImageMargin = false;
            // 
            // propertiesToolStripMenuItem
            // 
            this.propertiesToolStripMenuItem.Name = "propertiesToolStripMenuItem";
            resources.ApplyResources(this.propertiesToolStripMenuItem, "propertiesToolStripMenuItem");
            this.propertiesToolStripMenuItem.Click += new System.EventHandler(this.propertiesToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.thumbnailsToolStripMenuItem,
            this.iconsToolStripMenuItem,
            this.listToolStripMenuItem,
            this.detailsToolStripMenuItem,
            this.tilesToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            resources.ApplyResources(this.viewToolStripMenuItem, "viewToolStripMenuItem");
            // 
            // thumbnailsToolStripMenuItem
            // 
            this.thumbnailsToolStripMenuItem.Name = "thumbnailsToolStripMenuItem";
            resources.ApplyResources(this.thumbnailsToolStripMenuItem, "thumbnailsToolStripMenuItem");
            // 
            // iconsToolStripMenuItem
            // 
            this.iconsToolStripMenuItem.Name = "iconsToolStripMenuItem";
            resources.ApplyResources(this.iconsToolStripMenuItem, "iconsToolStripMenuItem");
            // 
            // listToolStripMenuItem
            // 
            this.listToolStripMenuItem.Name = "listToolStripMenuItem";
            resources.ApplyResources(this.listToolStripMenuItem, "listToolStripMenuItem");
            // 
            // detailsToolStripMenuItem
            // 
            this.detailsToolStripMenuItem.Name = "detailsToolStripMenuItem";
            resources.ApplyResources(this.detailsToolStripMenuItem, "detailsToolStripMenuItem");
            // 
            // tilesToolStripMenuItem
            // 
            this.tilesToolStripMenuItem.Name = "tilesToolStripMenuItem";
            resources.ApplyResources(this.tilesToolStripMenuItem, "tilesToolStripMenuItem");
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            resources.ApplyResources(this.restoreToolStripMenuItem, "restoreToolStripMenuItem");
            this.restoreToolStripMenuItem.Click += new System.EventHandler(this.restoreToolStripMenuItem_Click);
            // 
            // restoreAsToolStripMenuItem
            // 
            this.restoreAsToolStripMenuItem.Name = "restoreAsToolStripMenuItem";
            resources.ApplyResources(this.restoreAsToolStripMenuItem, "restoreAsToolStripMenuItem");
            // 
            // messagePanel
            // 
            this.messagePanel.Controls.Add(this.labelMessage);
            this.messagePanel.Controls.Add(this.pictureBoxWarning);
            resources.ApplyResources(this.messagePanel, "messagePanel");
            this.messagePanel.Name = "messagePanel";
            // 
            // labelMessage
            // 
            resources.ApplyResources(this.labelMessage, "labelMessage");
            this.labelMessage.Name = "labelMessage";
            // 
            // pictureBoxWarning
            // 
            resources.ApplyResources(this.pictureBoxWarning, "pictureBoxWarning");
            this.pictureBoxWarning.Name = "pictureBoxWarning";
            this.pictureBoxWarning.TabStop = false;
            // 
            // FLRFileSelectorView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.messagePanel);
            this.Controls.Add(this.FLRFileSelectorView_Fill_Panel);
            this.Controls.Add(this.panelCleanUp);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.ultraToolbarsDockArea3);
            this.Controls.Add(this.ultraToolbarsDockArea4);
            this.Controls.Add(this._FLRFileSelectorView_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._FLRFileSelectorView_Toolbars_Dock_Area_Right);
            this.Controls.Add(this.ultraToolbarsDockArea1);
            this.Controls.Add(this.ultraToolbarsDockArea2);
            this.Controls.Add(this._FLRFileSelectorView_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._FLRFileSelectorView_Toolbars_Dock_Area_Bottom);
            this.MinimizeBox = false;
            this.Name = "FLRFileSelectorView";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.contextMenuStripDes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FLRFileSelectorView_Fill_Panel)).EndInit();
            this.FLRFileSelectorView_Fill_Panel.ResumeLayout(false);
            this.splitterFilesStatus.Panel1.ResumeLayout(false);
            this.splitterFilesStatus.Panel2.ResumeLayout(false);
            this.splitterFilesStatus.ResumeLayout(false);
            this.splitterSrcDst.Panel1.ResumeLayout(false);
            this.splitterSrcDst.Panel2.ResumeLayout(false);
            this.splitterSrcDst.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxDestination)).EndInit();
            this.groupBoxDestination.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxRestoreStatus)).EndInit();
            this.groupBoxRestoreStatus.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridRestoreStatus)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelCleanUp)).EndInit();
            this.panelCleanUp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManagerVolumes)).EndInit();
            this.contextMenuStripSrc.ResumeLayout(false);
            this.messagePanel.ResumeLayout(false);
            this.messagePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

		#region Controls

		private System.ComponentModel.IContainer components;
		private Zalvitec.Windows.Forms.Controls.Button buttonRestore;
		private Zalvitec.Windows.Forms.Controls.Button buttonCancel;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxSource;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManager1;
		private Zalvitec.Windows.Forms.Controls.GroupBox FLRFileSelectorView_Fill_Panel;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.SplitContainer splitterSrcDst;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxDestination;
		private System.Windows.Forms.SplitContainer splitterFilesStatus;
		private Zalvitec.Windows.Forms.Controls.GroupBox panelCleanUp;
		private Zalvitec.Windows.Forms.Controls.Label label2;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea3;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsManager ultraToolbarsManagerVolumes;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea4;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea1;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea ultraToolbarsDockArea2;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxRestoreStatus;
		private Zalvitec.Windows.Forms.Controls.Grid gridRestoreStatus;
		private Zalvitec.Windows.Forms.Controls.Panel panel2;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FLRFileSelectorView_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FLRFileSelectorView_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FLRFileSelectorView_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _FLRFileSelectorView_Toolbars_Dock_Area_Bottom;
		private Zalvitec.Windows.Forms.Wizard.Header headerFLR;
		private Zalvitec.Windows.Forms.Controls.ToolTipManager toolTipManager1;
		private Zalvitec.Windows.Forms.Controls.SpecializedTree.FSView viewSource;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripDes;
		private System.Windows.Forms.ToolStripMenuItem propertyToolStripMenuItem;
		private System.Windows.Forms.ContextMenuStrip contextMenuStripSrc;
		private System.Windows.Forms.ToolStripMenuItem propertiesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem thumbnailsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem listToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem iconsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem detailsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tilesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
		private Zalvitec.Windows.Forms.Controls.SpecializedTree.RFSView viewDestination;
		private System.Windows.Forms.Panel messagePanel;
		private System.Windows.Forms.PictureBox pictureBoxWarning;
		private System.Windows.Forms.Label labelMessage;
		private Zalvitec.Windows.Forms.Controls.Button buttonRestoreAs;
		private System.Windows.Forms.ToolStripMenuItem restoreAsToolStripMenuItem;

		#endregion

        private void MessageUpdateSnapshotWarning() 
        {
            messagePanel.Visible = _presenter.SnapshotsExist;
        }
	}
}
