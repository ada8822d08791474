namespace Zalvitec.ixleVan.Client.MyJobsModule.Views
{
    partial class MyJobsViewBase
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        protected Infragistics.Practices.CompositeUI.WinForms.UltraToolbarsManagerWorkspace ultraToolbarsManagerWorkspace1;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _JobView_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _JobView_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _JobView_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _JobView_Toolbars_Dock_Area_Bottom;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ultraToolbar1");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool(DateRange);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetLayout");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool(DateRange);
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ResetLayout");
            this.ultraToolbarsManagerWorkspace1 = new Infragistics.Practices.CompositeUI.WinForms.UltraToolbarsManagerWorkspace(this.components);
            this._JobView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._JobView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._JobView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._JobView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManagerWorkspace1)).BeginInit();
            this.SuspendLayout();
            // 
            // ultraToolbarsManagerWorkspace1
            // 
            this.ultraToolbarsManagerWorkspace1.DesignerFlags = 1;
            this.ultraToolbarsManagerWorkspace1.DockWithinContainer = this;
            this.ultraToolbarsManagerWorkspace1.LockToolbars = true;
            this.ultraToolbarsManagerWorkspace1.RuntimeCustomizationOptions = Infragistics.Win.UltraWinToolbars.RuntimeCustomizationOptions.None;
            this.ultraToolbarsManagerWorkspace1.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            comboBoxTool1.InstanceProps.Width = 175;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool1,
            buttonTool1});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
            appearance1.BackColor = System.Drawing.SystemColors.Control;
            ultraToolbar1.Settings.Appearance = appearance1;
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            ultraToolbar1.Settings.ToolDisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            ultraToolbar1.ShowInToolbarList = false;
            this.ultraToolbarsManagerWorkspace1.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            comboBoxTool2.SharedProps.Caption = DateRange;
            comboBoxTool2.Text = "Last 7 Days";
            valueList1.DisplayStyle = Infragistics.Win.ValueListDisplayStyle.DisplayTextAndPicture;
            valueListItem1.DataValue = "-1";
            valueListItem1.DisplayText = "Last Day";
            valueListItem2.DataValue = "-3";
            valueListItem2.DisplayText = "Last 3 Days";
            valueListItem3.DataValue = "-7";
            valueListItem3.DisplayText = "Last 7 Days";
            valueListItem4.DataValue = "-14";
            valueListItem4.DisplayText = "Last 2 Weeks";
            valueListItem5.DataValue = "-30";
            valueListItem5.DisplayText = "Last 30 Days";
            valueList1.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5});
            comboBoxTool2.ValueList = valueList1;
            buttonTool2.SharedProps.Caption = "Reset Layout";
            this.ultraToolbarsManagerWorkspace1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool2,
            buttonTool2});
            this.ultraToolbarsManagerWorkspace1.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.ultraToolbarsManagerWorkspace1_ToolClick);
            // 
            // _JobView_Toolbars_Dock_Area_Left
            // 
            this._JobView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._JobView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._JobView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._JobView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._JobView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 23);
            this._JobView_Toolbars_Dock_Area_Left.Name = "_JobView_Toolbars_Dock_Area_Left";
            this._JobView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 127);
            this._JobView_Toolbars_Dock_Area_Left.ToolbarsManager = this.ultraToolbarsManagerWorkspace1;
            // 
            // _JobView_Toolbars_Dock_Area_Right
            // 
            this._JobView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._JobView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._JobView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._JobView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._JobView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(150, 23);
            this._JobView_Toolbars_Dock_Area_Right.Name = "_JobView_Toolbars_Dock_Area_Right";
            this._JobView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 127);
            this._JobView_Toolbars_Dock_Area_Right.ToolbarsManager = this.ultraToolbarsManagerWorkspace1;
            // 
            // _JobView_Toolbars_Dock_Area_Top
            // 
            this._JobView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._JobView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._JobView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._JobView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._JobView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._JobView_Toolbars_Dock_Area_Top.Name = "_JobView_Toolbars_Dock_Area_Top";
            this._JobView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(150, 23);
            this._JobView_Toolbars_Dock_Area_Top.ToolbarsManager = this.ultraToolbarsManagerWorkspace1;
            // 
            // _JobView_Toolbars_Dock_Area_Bottom
            // 
            this._JobView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._JobView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._JobView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._JobView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._JobView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 150);
            this._JobView_Toolbars_Dock_Area_Bottom.Name = "_JobView_Toolbars_Dock_Area_Bottom";
            this._JobView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(150, 0);
            this._JobView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.ultraToolbarsManagerWorkspace1;
            // 
            // MyJobsViewBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._JobView_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._JobView_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._JobView_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._JobView_Toolbars_Dock_Area_Bottom);
            this.Name = "MyJobsViewBase";
            ((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManagerWorkspace1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
