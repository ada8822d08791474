/*
 * Shows a dialog for picking one file on a Windows network share. The constructor builds the
 * file-system browser and replaces the designer header text with localized strings. Initialize
 * reads the presenter's input arguments for credentials and a start location, then trims the file
 * list columns. The OK handler hands the first selected path to the presenter and closes the
 * dialog.
 */
using Infragistics.Win.UltraWinListView;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalvitec.Windows.Forms.Controls.SpecializedTree;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.EventArguments;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Views
{
	public class BrowseWindowsShareFilesDialogView : BrowseWindowsShareDialogViewDesignerSupport
	{
		RFSView rfsView;

		public BrowseWindowsShareFilesDialogView()
			: base()
		{
			// prevent the FSTreView from showing 'Computer' as top-level node (U Type 1)
			rfsView = new RFSView((FSTreeView.RootNode)1);
			
			// rfsView must exist before this call, since InitializeComponent adds it to GroupBox
			// and sets its properties.
			InitializeComponent();

			// These localized strings overwrite the literal texts assigned in InitializeComponent.
			this.Header.Description = ixleVanCommonStrings.SelectAManifestFile;
			this.Header.Title = ixleVanCommonStrings.WindowsNetworkShares;

			this.Title = ixleVanCommonStrings.BrowseForManifest;
		}

		public override void Initialize()
		{
			base.Initialize();

			// Turns off the auto-complete that InitializeComponent switched on.
			rfsView.EnableAutoComplete = false;
			BrowseWindowsShareFilesArgs args =
				(BrowseWindowsShareFilesArgs)this.Presenter.InputArgs;
			// A null user name or password is passed on as an empty string.
			rfsView.SetCredentials(args.UserName ?? string.Empty, args.Password ?? string.Empty);

			rfsView.DisplayStyle =
				Zalvitec.Windows.Forms.Controls.SpecializedTree.FSViewDisplayStyle.ExplorerBrowser;
			rfsView.SetReferencedNode(args.Location);

			// The search includes nested children; indexing [0] throws if no control named
			// listFiles exists, and the as-cast yields null for a different type.
			Zalvitec.Windows.Forms.Controls.ListView listView =
				rfsView.Controls.Find("listFiles", true)[0] as Zalvitec.Windows.Forms.Controls.ListView;
			if (listView != null)
			{
				listView.SuspendLayout();
				// The shown columns total 365 + 50 + 80 = 495 pixels, inside the 498-pixel
				// browser; Type and DateCreated are hidden by width 0 and VisibleInDetailsView
				// False.
				listView.MainColumn.Width = 365;
				listView.SubItemColumns["Size"].Width = 50;
				listView.SubItemColumns["Type"].Width = 0;
				listView.SubItemColumns["Type"].VisibleInDetailsView =
					Infragistics.Win.DefaultableBoolean.False;
				listView.SubItemColumns["DateModified"].Width = 80;
				listView.SubItemColumns["DateCreated"].Width = 0;
				listView.SubItemColumns["DateCreated"].VisibleInDetailsView =
					Infragistics.Win.DefaultableBoolean.False;
				listView.ResumeLayout();
			}
		}

		void buttonOK_Click(object sender, EventArgs e)
		{
			// With nothing selected the dialog stays open; otherwise only the first selected
			// item's path is used.
			if (rfsView.SelectedItems.Count == 0)
				return;

			Presenter.OnSelectWindowsShareFile(rfsView.SelectedItems[0].Path);
			Close(DialogResult.OK);
		}

		#region Designer generated code

		private System.ComponentModel.IContainer components = null;

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
			this.GroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// GroupBox
			// 
			this.GroupBox.Controls.Add(this.rfsView);
			this.GroupBox.Size = new System.Drawing.Size(500, 304);
			// 
			// Header
			// 
			this.Header.Description = "Select a manifest file for the savepoint.";
			this.Header.Size = new System.Drawing.Size(500, 48);
			this.Header.Title = "Windows Network Shares";
			// 
			// Buttons
			// 
			this.Buttons.Location = new System.Drawing.Point(0, 352);
			this.Buttons.Size = new System.Drawing.Size(500, 48);
			// 
			// buttonOK
			// 
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// rfsView
			// 
			this.rfsView.DisplayStyle = Zalvitec.Windows.Forms.Controls.SpecializedTree.FSViewDisplayStyle.ExplorerBrowser;
			this.rfsView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rfsView.EnableAutoComplete = true;
			this.rfsView.Location = new System.Drawing.Point(1, 0);
			this.rfsView.Name = "rfsView";
			this.rfsView.Orientation = Zalvitec.Windows.Forms.Controls.SpecializedTree.FSViewOrientation.HorizontalSplit;
			this.rfsView.Size = new System.Drawing.Size(498, 303);
			this.rfsView.SplitterHorizontalDistance = 170;
			this.rfsView.SplitterVerticalDistance = 300;
			this.rfsView.TabIndex = 0;
			// 
			// BrowseWindowsShareFilesDialogView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "BrowseWindowsShareFilesDialogView";
			this.Size = new System.Drawing.Size(500, 400);
			this.Title = "Browse for Manifest";
			((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
			this.GroupBox.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
