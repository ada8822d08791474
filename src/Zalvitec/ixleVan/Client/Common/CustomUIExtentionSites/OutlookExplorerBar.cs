/*
 * Explorer bar styled as an Outlook navigation pane whose groups host controls, plus a group type
 * that is created with its own container control. The creation filter set during construction
 * removes the overflow quick-customize button.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;

namespace Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites
{
    public class OutlookExplorerBarGroup : UltraExplorerBarGroup
    {
        public OutlookExplorerBarGroup(string key) : base(key)
        {
            base.Settings.Style = GroupStyle.ControlContainer;
            base.Container = new UltraExplorerBarContainerControl();
        }
    }

    public class OutlookExplorerBar : UltraExplorerBar
    {
        public OutlookExplorerBar()
        {
            InitializeComponent();
        }

        public void AddGroup(OutlookExplorerBarGroup ultraExplorerBarGroup)
        {
            // The container is added to the bar's Controls before the group is added, so the
            // group's content control already has the bar as its parent.
            this.Controls.Add(ultraExplorerBarGroup.Container);
            this.Groups.Add(ultraExplorerBarGroup);
        }

        public void RemoveGroup(OutlookExplorerBarGroup ultraExplorerBarGroup)
        {
            this.Groups.Remove(ultraExplorerBarGroup);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();

            // ultraExplorerBar1
            this.CreationFilter = new OutlookExplorerBarHideOverFlowButtons();
            this.GroupSettings.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.GroupSettings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.Style = Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarStyle.OutlookNavigationPane;
            this.UseLargeGroupHeaderImages = Infragistics.Win.DefaultableBoolean.False;
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
