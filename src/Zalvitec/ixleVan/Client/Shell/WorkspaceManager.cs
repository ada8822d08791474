using System;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Practices.CompositeUI.WinForms;
using System.IO;
using System.Windows.Forms;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.Shell
{
	/// <summary>
	/// Manages the workspace layout and settings for the ixleVan client.
	/// </summary>
	public class WorkspaceManager
	{
	    #region Static Fields

	    private const int    MAX_DISPLAYED_WORKSPACES = 10;
		private const string DEFAULT_EXT              = ".vzw";
		private const string DEFAULT_WORKSPACE_DIR    = "/Zalvitec/ixleVan/Workspaces/";
		private const string DEFAULT_WORKSPACE_NAME   = "default.vzw"; 

	    #endregion

	    
        #region Fields (7) 

        UltraDockWorkspace      _Workspace;
		UltraToolbar            _Toolbar;
		MemoryStream           _DefaultLayout;
		string           _RootDirectory;
		bool             _EnableMenuProcessing;
		readonly       bool             _LoadDefault;
		readonly       Form             _Shell;

        #endregion 

        #region Constructors (1) 

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="toolbar">The toolbar on which to show the workspace menu items.</param>
		/// <param name="workspace">The workspace object that will be controlled by this object.</param>
		/// <param name="loadDefault">Whether to load the default workspace at start up.</param>
		/// <param name="enableMenuProcessing">Whether to enable the processing of the workspace menu.</param>
		/// <param name="shell">The form that holds the workspace controls (typically, the main window form).</param>
		public WorkspaceManager(UltraToolbar toolbar, UltraDockWorkspace workspace, bool loadDefault, bool enableMenuProcessing, Form shell)
		{
			this._Toolbar = toolbar;
			this._Workspace = workspace;
			this._Shell = shell;

			this._EnableMenuProcessing = enableMenuProcessing;
			this._LoadDefault = loadDefault;

			this._RootDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
			this._RootDirectory += DEFAULT_WORKSPACE_DIR;

			shell.Load += new EventHandler(Shell_Load);
		}

        #endregion 

        #region Methods (10) 

        // Private Methods (9) 

        /// <summary>
		/// Once the shell is loaded, save the default workspace (before loading anything else),
		/// then load a user specified default (if it exists), and finally load the workspace menu
		/// options (if associated to this workspace manager).
		/// </summary>
		private void Shell_Load(object sender, EventArgs e)
		{
			//save the default workspace first (so we can recover)
			SaveDefaultWorkSpace();

			//load a default
			if (this._LoadDefault)
			{
				string defaultPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
				defaultPath += DEFAULT_WORKSPACE_DIR;

				LoadWorkspace(defaultPath + DEFAULT_WORKSPACE_NAME);
			}

			//initialize the workspace menu (if request)
			if (this._EnableMenuProcessing)
			{
				InitializeMenu();
			}
		}

		///	<summary>
		///	When the reset tool is clicked, load the default layout.
		///	</summary>
		private void resetTool_ToolClick(object sender, ToolClickEventArgs e)
		{
		    try
		    {
		        if (_DefaultLayout != null && _DefaultLayout.Length > 0)
		        {
		            _DefaultLayout.Position = 0;

		            _Workspace.LoadFromXML(_DefaultLayout);
		            SaveWorkspace(_RootDirectory + DEFAULT_WORKSPACE_NAME);
		        }
		    }
		    catch (Exception tt)
		    {
		        MessageBox.Show(ixleVanCommonStrings.UableToRestoreWkSpace + tt.Message,
                                ixleVanCommonStrings.UnknownError,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
		    }
		}

		///	<summary>
		///	When the save tool is clicked, show the save file dialog, obtain a filename and save the workspace.
		///	</summary>
		///	<remarks>
		///	This method may throw an InvalidOperationException that is not caught since there should be no
		///	reason that a save call would fail.
		///	</remarks>
		private void saveTool_ToolClick(object sender, ToolClickEventArgs e)
		{
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.OverwritePrompt = true;
				dialog.InitialDirectory = this._RootDirectory;
				dialog.Filter = "Workspace|*" + DEFAULT_EXT;

				if (dialog.ShowDialog() == DialogResult.OK)
				{
					SaveWorkspace(dialog.FileName);
				}
			}

			LoadWorkspaceMenu();
		}

		/// <summary>
		///	When the load tool is clicked, show the open file dialog, obtain a filename and load the workspace.
		/// </summary>
		///	<remarks>
		///	This method may throw a FileNotFoundException which is not caught since the IO OpenFileDialog
		///	would have to be in error to throw such an exception.
		///	</remarks>
		private void loadTool_ToolClick(object sender, ToolClickEventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.InitialDirectory = this._RootDirectory;
				dialog.Filter = "Workspaces|*" + DEFAULT_EXT;

				if (dialog.ShowDialog() == DialogResult.OK)
				{
					LoadWorkspace(dialog.FileName);
				}
			}

			LoadWorkspaceMenu();
		}

		/// <summary>
		///	When a workspace menu entryIS clicked, load that workspace.
		/// </summary>
		private void workSpaceEntry_ToolClick(object sender, ToolClickEventArgs e)
		{
			LoadWorkspace(_RootDirectory + e.Tool.InstanceProps.Caption);
		}

		/// <summary>
		/// Generates the default workspace menu.
		/// </summary>
		public void InitializeMenu()
		{
			//make the menu tool buttons
			ToolBase loadTool = new ButtonTool("LoadWorkspace");
			ToolBase saveTool = new ButtonTool("SaveWorkspace");
			ToolBase workSpaceEntry = new ButtonTool("WorkspaceEntry");
			ToolBase resetTool = new ButtonTool("ResetWorkspace");
			
			//Make the menu tool
			PopupMenuTool workSpaceMenu = new PopupMenuTool("Workspace");

			//set the menu caption
			workSpaceMenu.SharedProps.Caption = "&Workspace";
			loadTool.SharedProps.Caption = "Load Workspace";
			saveTool.SharedProps.Caption = "Save Workspace";
			resetTool.SharedProps.Caption = "Reset";

			//add the top-level menu tool
			this._Toolbar.ToolbarsManager.Tools.Add(workSpaceMenu);
            this._Toolbar.Tools.InsertTool((this._Toolbar.Tools.Count - 1), "Workspace");
            
			//add the sub-menu
			this._Toolbar.ToolbarsManager.Tools.Add(loadTool);
			this._Toolbar.ToolbarsManager.Tools.Add(saveTool);
			this._Toolbar.ToolbarsManager.Tools.Add(workSpaceEntry);
			this._Toolbar.ToolbarsManager.Tools.Add(resetTool);

			//insert each sub-menu item into the top-level menu
			loadTool = ((PopupMenuTool)this._Toolbar.Tools["Workspace"]).Tools.InsertTool(
				((PopupMenuTool)this._Toolbar.Tools["Workspace"]).Tools.Count, "LoadWorkspace");

			saveTool = ((PopupMenuTool)this._Toolbar.Tools["Workspace"]).Tools.InsertTool(
				((PopupMenuTool)this._Toolbar.Tools["Workspace"]).Tools.Count, "SaveWorkspace");

			resetTool = ((PopupMenuTool)this._Toolbar.Tools["Workspace"]).Tools.InsertTool(
				((PopupMenuTool)this._Toolbar.Tools["Workspace"]).Tools.Count, "ResetWorkspace");

			LoadWorkspaceMenu();

			loadTool.InstanceProps.IsFirstInGroup = true;

			loadTool.ToolClick += new ToolClickEventHandler(loadTool_ToolClick);
			saveTool.ToolClick += new ToolClickEventHandler(saveTool_ToolClick);
			resetTool.ToolClick += new ToolClickEventHandler(resetTool_ToolClick);
		}

		private void LoadWorkspaceMenu()
		{
			//clear all but three items
			while (((PopupMenuTool) _Toolbar.Tools["Workspace"]).Tools.Count > 3)
			{
				((PopupMenuTool) _Toolbar.Tools["Workspace"]).Tools.RemoveAt(0);
			}

			//for each workspace in the workspace directory, add a workspace menu entry
			string[] files = Directory.GetFiles(_RootDirectory, "*" + DEFAULT_EXT);
			ToolBase toolBase = null;
			int len = files.Length <= MAX_DISPLAYED_WORKSPACES ? files.Length : MAX_DISPLAYED_WORKSPACES;
			
			for (int i = 0; i < len; i++)
			{
				toolBase = ((PopupMenuTool) _Toolbar.Tools["Workspace"]).Tools.InsertTool(0, "WorkspaceEntry");
				toolBase.InstanceProps.Caption = Path.GetFileNameWithoutExtension(files[i]);
			}

			if (toolBase != null)
			{
				toolBase.ToolClick -= workSpaceEntry_ToolClick;
				toolBase.ToolClick += workSpaceEntry_ToolClick;
			}
		}

		/// <summary>
		/// Save the workspace to the specified file.
		/// </summary>
		private void SaveWorkspace(string fileName)
		{
			if (!fileName.EndsWith(DEFAULT_EXT))
			{
				fileName += DEFAULT_EXT;
			}

			try
			{
				if (File.Exists(fileName))
				{
					File.Delete(fileName);
				}

				_Workspace.SaveAsXML(fileName);
			}
			catch (Exception exception)
			{
				string message = string.Format(ixleVanCommonStrings.UnableToSaveLayout, fileName, exception.Message);

				MessageBox.Show(message, ixleVanCommonStrings.CannotSaveFile,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);

				Logger.Get().WriteError(exception.Message + " " + message);
				Logger.Get().WriteError(exception);
			}
		}

		/// <summary>
		/// Loads the workspace from the specified file.
		/// </summary>
		private void LoadWorkspace(string fileName)
		{
			if (!fileName.EndsWith(DEFAULT_EXT))
			{
				fileName += DEFAULT_EXT;
			}

			if (File.Exists(fileName))
			{
				try
				{
					_Workspace.LoadFromXML(fileName);
					SaveWorkspace(_RootDirectory + DEFAULT_WORKSPACE_NAME);
				}
				catch (Exception exception)
				{
					string message = string.Format(ixleVanCommonStrings.UnableToLoadLayout, fileName, exception.Message);

					MessageBox.Show(message, ixleVanCommonStrings.CannotLoadFile,
					                  MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			}
		}

		/// <summary>
		/// Save the default workspace settings
		/// </summary>
		private void SaveDefaultWorkSpace()
		{
			try
			{
				_DefaultLayout = new MemoryStream();
				_Workspace.SaveAsXML(_DefaultLayout);

				// If the directory doesn't exist, then create it
				if (!Directory.Exists(_RootDirectory))
				{
					Directory.CreateDirectory(_RootDirectory);
				}
			}
			catch (Exception e)
			{
                string message = string.Format(ixleVanCommonStrings.UnableToCreateWkSpaceDir, _RootDirectory, e.Message);
                Logger.Get().WriteError("Cannot create directory " + message);
                Logger.Get().WriteError(e);

                MessageBox.Show(message, ixleVanCommonStrings.CannotCreateDir,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
			}
		}
	    #endregion
	}
}
