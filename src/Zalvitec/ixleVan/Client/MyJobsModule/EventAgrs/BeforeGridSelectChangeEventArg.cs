/*
 * Before-selection event args for a job grid that also carry the view that raised the change.
 */
using System;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.ixleVan.Client.Common.Interfaces;

namespace Zalvitec.ixleVan.Client.MyJobsModule.EventAgrs
{
    public class BeforeGridSelectChangeEventArg : BeforeSelectChangeEventArgs
    {
        private readonly IJobSummaryView _parentView;

        public IJobSummaryView ParentView
        {
            get { return this._parentView; }
        }

        public BeforeGridSelectChangeEventArg(object sender, Type type, Selected newSelections)
            : base(type, newSelections)
		{
            // ParentView stays null when the sender isn't an IJobSummaryView.
            if (sender is IJobSummaryView)
            {
                _parentView = sender as IJobSummaryView;
            }
		}
    }
}
