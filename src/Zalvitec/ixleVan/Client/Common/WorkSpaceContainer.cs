/*
 * A docking user control whose DockingWorkspace fills the control, with unpinned tab areas on all
 * four edges and an auto-hide area. It republishes a closed pane as a global ActivePaneClosed
 * event carrying the pane's tab text.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.Windows.Forms;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Microsoft.Practices.CompositeUI.EventBroker;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win;

namespace Zalvitec.ixleVan.Client.Common
{
    [SmartPart]
    public class WorkSpaceContainer : Zalvitec.Windows.Forms.UserControl
    {
        private IContainer components;
        public Zalvitec.ixleVan.Client.Common.CustomWorkspaces.DockingWorkspace DockingWorkspace;
        public AutoHideControl _WorkSpaceContainerAutoHideControl;
        public UnpinnedTabArea _WorkSpaceContainerUnpinnedTabAreaTop;
        public UnpinnedTabArea _WorkSpaceContainerUnpinnedTabAreaBottom;
        public UnpinnedTabArea _WorkSpaceContainerUnpinnedTabAreaLeft;
        public UnpinnedTabArea _WorkSpaceContainerUnpinnedTabAreaRight;

        public WorkSpaceContainer()
        {
            InitializeComponent();
            // DockingWorkspace exists only after InitializeComponent, so this call must follow it.
            DockingWorkspace.ShowNavigator();
        }

        [EventPublication("Global::ixleVan//Client//ActivePaneClosed", PublicationScope.Global)]
        public event EventHandler<ActivePaneClosedEventArgs> ActivePaneClosed;

        private void DockingWorkspace_AfterPaneButtonClick(object sender, PaneButtonEventArgs e)
        {
            // Fires only when the clicked button left the pane closed and someone is subscribed.
            if (ActivePaneClosed != null && e.Pane.Closed)
                ActivePaneClosed(this, new ActivePaneClosedEventArgs(e.Pane.TextTab));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout bracket the setup so the settings are
        /// applied together. Floating and double-click actions are turned off for every pane by
        /// default.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.DockingWorkspace = new Zalvitec.ixleVan.Client.Common.CustomWorkspaces.DockingWorkspace(this.components);
            this._WorkSpaceContainerUnpinnedTabAreaLeft = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._WorkSpaceContainerUnpinnedTabAreaRight = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._WorkSpaceContainerUnpinnedTabAreaTop = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._WorkSpaceContainerUnpinnedTabAreaBottom = new Infragistics.Win.UltraWinDock.UnpinnedTabArea();
            this._WorkSpaceContainerAutoHideControl = new Infragistics.Win.UltraWinDock.AutoHideControl();
            ((ISupportInitialize)(this.DockingWorkspace)).BeginInit();
            this.SuspendLayout();
            // 
            // DockingWorkspace
            // 
            this.DockingWorkspace.DefaultPaneSettings.AllowFloating = DefaultableBoolean.False;
            this.DockingWorkspace.DefaultPaneSettings.DoubleClickAction = PaneDoubleClickAction.None;
            this.DockingWorkspace.DragWindowStyle = DragWindowStyle.LayeredWindowWithIndicators;
            this.DockingWorkspace.HostControl = this;
            this.DockingWorkspace.LayoutStyle = DockAreaLayoutStyle.FillContainer;
            this.DockingWorkspace.AfterPaneButtonClick += new PaneButtonEventHandler(DockingWorkspace_AfterPaneButtonClick);
            // 
            // _WorkSpaceContainerUnpinnedTabAreaLeft
            // 
            this._WorkSpaceContainerUnpinnedTabAreaLeft.Dock = DockStyle.Left;
            this._WorkSpaceContainerUnpinnedTabAreaLeft.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this._WorkSpaceContainerUnpinnedTabAreaLeft.Location = new Point(0, 0);
            this._WorkSpaceContainerUnpinnedTabAreaLeft.Name = "_WorkSpaceContainerUnpinnedTabAreaLeft";
            this._WorkSpaceContainerUnpinnedTabAreaLeft.Owner = this.DockingWorkspace;
            this._WorkSpaceContainerUnpinnedTabAreaLeft.Size = new Size(0, 150);
            this._WorkSpaceContainerUnpinnedTabAreaLeft.TabIndex = 0;
            // 
            // _WorkSpaceContainerUnpinnedTabAreaRight
            // 
            this._WorkSpaceContainerUnpinnedTabAreaRight.Dock = DockStyle.Right;
            this._WorkSpaceContainerUnpinnedTabAreaRight.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this._WorkSpaceContainerUnpinnedTabAreaRight.Location = new Point(150, 0);
            this._WorkSpaceContainerUnpinnedTabAreaRight.Name = "_WorkSpaceContainerUnpinnedTabAreaRight";
            this._WorkSpaceContainerUnpinnedTabAreaRight.Owner = this.DockingWorkspace;
            this._WorkSpaceContainerUnpinnedTabAreaRight.Size = new Size(0, 150);
            this._WorkSpaceContainerUnpinnedTabAreaRight.TabIndex = 1;
            // 
            // _WorkSpaceContainerUnpinnedTabAreaTop
            // 
            this._WorkSpaceContainerUnpinnedTabAreaTop.Dock = DockStyle.Top;
            this._WorkSpaceContainerUnpinnedTabAreaTop.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this._WorkSpaceContainerUnpinnedTabAreaTop.Location = new Point(0, 0);
            this._WorkSpaceContainerUnpinnedTabAreaTop.Name = "_WorkSpaceContainerUnpinnedTabAreaTop";
            this._WorkSpaceContainerUnpinnedTabAreaTop.Owner = this.DockingWorkspace;
            this._WorkSpaceContainerUnpinnedTabAreaTop.Size = new Size(150, 0);
            this._WorkSpaceContainerUnpinnedTabAreaTop.TabIndex = 2;
            // 
            // _WorkSpaceContainerUnpinnedTabAreaBottom
            // 
            this._WorkSpaceContainerUnpinnedTabAreaBottom.Dock = DockStyle.Bottom;
            this._WorkSpaceContainerUnpinnedTabAreaBottom.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this._WorkSpaceContainerUnpinnedTabAreaBottom.Location = new Point(0, 150);
            this._WorkSpaceContainerUnpinnedTabAreaBottom.Name = "_WorkSpaceContainerUnpinnedTabAreaBottom";
            this._WorkSpaceContainerUnpinnedTabAreaBottom.Owner = this.DockingWorkspace;
            this._WorkSpaceContainerUnpinnedTabAreaBottom.Size = new Size(150, 0);
            this._WorkSpaceContainerUnpinnedTabAreaBottom.TabIndex = 3;
            // 
            // _WorkSpaceContainerAutoHideControl
            // 
            this._WorkSpaceContainerAutoHideControl.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((Byte)(0)));
            this._WorkSpaceContainerAutoHideControl.Location = new Point(0, 0);
            this._WorkSpaceContainerAutoHideControl.Name = "_WorkSpaceContainerAutoHideControl";
            this._WorkSpaceContainerAutoHideControl.Owner = this.DockingWorkspace;
            this._WorkSpaceContainerAutoHideControl.Size = new Size(0, 0);
            this._WorkSpaceContainerAutoHideControl.TabIndex = 4;
            // 
            // WorkSpaceContainer
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this._WorkSpaceContainerAutoHideControl);
            this.Controls.Add(this._WorkSpaceContainerUnpinnedTabAreaTop);
            this.Controls.Add(this._WorkSpaceContainerUnpinnedTabAreaBottom);
            this.Controls.Add(this._WorkSpaceContainerUnpinnedTabAreaLeft);
            this.Controls.Add(this._WorkSpaceContainerUnpinnedTabAreaRight);
            this.Name = "WorkSpaceContainer";
            ((ISupportInitialize)(this.DockingWorkspace)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
