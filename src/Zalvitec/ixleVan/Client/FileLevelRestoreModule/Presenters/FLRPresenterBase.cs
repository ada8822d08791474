/*
 * Generic presenter base for FLR views that only passes the work item on to the shared generic
 * presenter base.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Presenters
{
    public class FLRPresenterBase<TView> : Zalvitec.ixleVan.Client.Common.GenericPresenterBase<TView> where TView : Zalvitec.Windows.Forms.Interfaces.IBaseView
	{
		public FLRPresenterBase(WorkItem workitem) : base(workitem)
		{
		}
	}
}
