/*
 * Provides a dialog where the user picks a location from a file system tree rooted at the network.
 * The constructor builds the controls, then replaces the designer's literal header and title text
 * with localized strings. Initialize runs later: it reads the presenter's input arguments to set
 * the tree's credentials and starting node, and shows a wait cursor while it works. On OK, the
 * path of the first selected item goes to the presenter and the dialog closes with an OK result.
 */
using System;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.Windows.Forms.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{ 
/// <summary>
/// Closes the generic base view over the share-browsing presenter and view interface, so the dialog
/// below can derive from a concrete class.
/// </summary>
public class BrowseWindowsShareDialogViewDesignerSupport : Zalvitec.ixleVan.Client.Common.GenericBaseView<BrowseWindowsSharePresenter, IBrowseWindowsShareView>
{
	public BrowseWindowsShareDialogViewDesignerSupport()
	{
	}
}



	
public class BrowseWindowsShareDialogView : BrowseWindowsShareDialogViewDesignerSupport, IBrowseWindowsShareView
{
	private System.ComponentModel.IContainer components = null;
    private Zalvitec.Windows.Forms.Controls.SpecializedTree.RFSView rfsView;

    public BrowseWindowsShareDialogView()
	{
		InitializeComponent();
        // These assignments run after InitializeComponent so the localized text replaces the
        // English literals it sets.
        this.Header.Description = ixleVanCommonStrings.SelectRepoLocation;
        this.Header.Title = ixleVanCommonStrings.WindowsNetworkShares;
        this.Title = ixleVanCommonStrings.WindowsNetworkShares;
	}

    #region IBaseForm Members
    public override void Initialize()
    {
        // DoEvents pumps pending messages so the wait cursor is drawn before the tree setup below
        // starts.
        System.Windows.Forms.Application.UseWaitCursor = true;
        System.Windows.Forms.Application.DoEvents();

        base.Initialize();
        
        // Turns off the auto-complete that InitializeComponent switched on.
        this.rfsView.EnableAutoComplete = false;

        // The cast throws unless the presenter's InputArgs is a BrowseWindowsShareArgs.
        BrowseWindowsShareArgs args = (BrowseWindowsShareArgs)this.Presenter.InputArgs;
        // A null user name or password is passed as an empty string.
        this.rfsView.SetCredentials(args.UserName ?? String.Empty , args.Password ?? String.Empty );
        this.rfsView.SetReferencedNode( args.Location);

        System.Windows.Forms.Application.UseWaitCursor = false;
        System.Windows.Forms.Application.DoEvents();
    }
    #endregion


	private void buttonOK_Click(object sender, System.EventArgs e)
	{
		// With nothing selected the click is ignored: the presenter is not called and the dialog
		// stays open.
		if(this.rfsView.SelectedItems.Count == 0) return;
		
        // Only the first selected item is used, even when several are selected.
        this.Presenter.OnSelectWindowsShare(this.rfsView.SelectedItems[0].Path);

	    this.Close(System.Windows.Forms.DialogResult.OK);
	
	}

	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	private void InitializeComponent()
	{
            this.rfsView = new Zalvitec.Windows.Forms.Controls.SpecializedTree.RFSView(Zalvitec.Windows.Forms.Controls.SpecializedTree.FSTreeView.RootNode.Network);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.rfsView);
            this.GroupBox.Size = new System.Drawing.Size(387, 245);
            // 
            // Header
            // 
            this.Header.Description = "Select a location for the repository.";
            this.Header.Size = new System.Drawing.Size(387, 48);
            this.Header.Title = "Windows Network Shares";
            // 
            // Buttons
            // 
            this.Buttons.Location = new System.Drawing.Point(0, 293);
            this.Buttons.Size = new System.Drawing.Size(387, 48);
            // 
            // buttonOK
            // 
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // rfsView
            // 
            this.rfsView.DisplayStyle = Zalvitec.Windows.Forms.Controls.SpecializedTree.FSViewDisplayStyle.ShowFilesAndFolders;
            this.rfsView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rfsView.EnableAutoComplete = true;
            this.rfsView.Location = new System.Drawing.Point(1, 0);
            this.rfsView.Name = "rfsView";
            this.rfsView.Orientation = Zalvitec.Windows.Forms.Controls.SpecializedTree.FSViewOrientation.Horizontal;
            this.rfsView.Size = new System.Drawing.Size(385, 244);
            this.rfsView.SplitterHorizontalDistance = 150;
            this.rfsView.SplitterVerticalDistance = 300;
            this.rfsView.TabIndex = 0;
            // 
            // BrowseWindowsShareDialogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "BrowseWindowsShareDialogView";
            this.Size = new System.Drawing.Size(387, 341);
            this.Title = "Windows Network Shares";
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.ResumeLayout(false);

	}
	#endregion


    }
}
