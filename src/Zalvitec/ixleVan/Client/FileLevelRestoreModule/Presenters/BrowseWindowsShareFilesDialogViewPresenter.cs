/*
 * OnSelectWindowsShareFile wraps the chosen file name in BrowseWindowsShareFilesEventArgs and
 * raises WindowsShareFileSelected. The event broker publishes that event globally under the
 * BrowseWindowsShareFilesEvent topic.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.FileLevelRestoreModule.EventArguments;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Presenters
{
	public class BrowseWindowsShareFilesDialogViewPresenter : GenericPresenterBase<Zalvitec.Windows.Forms.Interfaces.IBaseView>
	{
		public BrowseWindowsShareFilesDialogViewPresenter([ServiceDependency] WorkItem workItem)
			: base(workItem)
		{
		}

		[EventPublication(Constants.LocalWorkItemEvents.BrowseWindowsShareFilesEvent, PublicationScope.Global)]
		public event EventHandler<EventArgs>  WindowsShareFileSelected;
		
		public void OnSelectWindowsShareFile(string fileName)
		{
			// The args are typed as plain EventArgs, so a subscriber must cast them to
			// BrowseWindowsShareFilesEventArgs to read SelectedFile.
			WindowsShareFileSelected(this, new BrowseWindowsShareFilesEventArgs(fileName));
		}
	}
}
