/*
 * Builds a collapsible section: a fixed 26-pixel header (icon, bold title, edit link and toggle
 * button) docked above a panel that holds the content. Clicking the toggle button flips
 * IsCollapsed. Its setter either shrinks the control to its minimum height or restores the size
 * captured in the constructor, and it swaps the button image by appearance key. Clicks on the edit
 * link are raised again as LinkLabelEditClick. The companion designer exposes the panel so
 * controls can be dropped into it at design time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.FormattedLinkLabel;

namespace Zalvitec.Windows.Forms.Controls
{
    [Designer(typeof(Zalvitec.Windows.Forms.Controls.OutlookExpansionBarDesigner))]
    [ToolboxBitmap(typeof(OutlookExpansionBar))]
    [ToolboxItem(true)]
    public class OutlookExpansionBar : UserControl
    {
        #region Fields
        private System.ComponentModel.IContainer components;
        protected Panel panelMain;
        private GroupBox groupBoxBar;
        private PictureBox pictureBoxBarIcon;
        private Label labelBar;
        private readonly Size defaultSize;
        private bool isCollapsed;
        private LinkLabel linkLabelEdit;
        private Button buttonNavigation;
        #endregion Fields

        #region Constructor
        public OutlookExpansionBar()
        {
            this.InitializeComponent();

            this.linkLabelEdit.Click += new EventHandler(this.linkLabelEdit_Click);
            // This is read after InitializeComponent, so it holds the designed 511 by 169 size.
            // Expand restores this value, not any size given to the control after construction.
            defaultSize = this.Size;
        }
        #endregion Constructor

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance("Collapsed", 25043933);
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlookExpansionBar));
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance("Expanded", 25120233);
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            this.panelMain = new Panel(this.components);
            this.groupBoxBar = new GroupBox(this.components);
            this.linkLabelEdit = new LinkLabel(this.components);
            this.labelBar = new Label(this.components);
            this.buttonNavigation = new Button(this.components);
            this.pictureBoxBarIcon = new PictureBox(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxBar)).BeginInit();
            this.groupBoxBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBarIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMain.Location = new System.Drawing.Point(0, 26);
            this.panelMain.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelMain.Name = "panelMain";
            this.panelMain.Size = new System.Drawing.Size(511, 143);
            this.panelMain.TabIndex = 0;
            // 
            // groupBoxBar
            // 
            appearance1.BackColor = System.Drawing.Color.FromArgb(227, 239, 255);
            appearance1.BackColor2 = System.Drawing.Color.FromArgb(170, 210, 255);
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.Color.FromArgb(101, 147, 207);
            this.groupBoxBar.Appearance = appearance1;
            this.groupBoxBar.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RectangularSolid;
            this.groupBoxBar.Controls.Add(this.linkLabelEdit);
            this.groupBoxBar.Controls.Add(this.labelBar);
            this.groupBoxBar.Controls.Add(this.buttonNavigation);
            this.groupBoxBar.Controls.Add(this.pictureBoxBarIcon);
            this.groupBoxBar.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxBar.Location = new System.Drawing.Point(0, 0);
            this.groupBoxBar.MaximumSize = new System.Drawing.Size(0, 26);
            this.groupBoxBar.MinimumSize = new System.Drawing.Size(0, 26);
            this.groupBoxBar.Name = "groupBoxBar";
            this.groupBoxBar.Size = new System.Drawing.Size(511, 26);
            this.groupBoxBar.TabIndex = 0;
            // 
            // linkLabelEdit
            // 
            appearance2.BackColor = System.Drawing.Color.Transparent;
            appearance2.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            appearance2.TextHAlignAsString = "Left";
            appearance2.TextVAlignAsString = "Bottom";
            this.linkLabelEdit.Appearance = appearance2;
            this.linkLabelEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.linkLabelEdit.Location = new System.Drawing.Point(136, 0);
            this.linkLabelEdit.Name = "linkLabelEdit";
            this.linkLabelEdit.Padding = new System.Drawing.Size(0, 6);
            this.linkLabelEdit.Size = new System.Drawing.Size(356, 25);
            this.linkLabelEdit.TabIndex = 5;
            this.linkLabelEdit.TabStop = true;
            this.linkLabelEdit.Value = "(Edit)";
            // 
            // labelBar
            // 
            appearance3.BackColor = System.Drawing.Color.Transparent;
            appearance3.FontData.BoldAsString = "True";
            appearance3.FontData.SizeInPoints = 11F;
            appearance3.ForeColor = System.Drawing.Color.FromArgb(21, 66, 139);
            appearance3.TextVAlignAsString = "Middle";
            this.labelBar.Appearance = appearance3;
            this.labelBar.AutoSize = true;
            this.labelBar.Dock = System.Windows.Forms.DockStyle.Left;
            this.labelBar.Location = new System.Drawing.Point(27, 0);
            this.labelBar.Name = "labelBar";
            this.labelBar.Padding = new System.Drawing.Size(0, 2);
            this.labelBar.Size = new System.Drawing.Size(109, 23);
            this.labelBar.TabIndex = 3;
            this.labelBar.Text = "Tool Bar Name";
            // 
            // buttonNavigation
            // 
            appearance4.BackColor = System.Drawing.Color.Transparent;
            appearance4.Image = resources.GetObject("appearance4.Image");
            appearance4.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance4.ImageVAlign = Infragistics.Win.VAlign.Middle;
            appearance5.BackColor = System.Drawing.Color.Transparent;
            appearance5.Image = resources.GetObject("appearance5.Image");
            appearance5.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance5.ImageVAlign = Infragistics.Win.VAlign.Middle;
            this.buttonNavigation.Appearances.Add(appearance4);
            this.buttonNavigation.Appearances.Add(appearance5);
            this.buttonNavigation.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            this.buttonNavigation.Cursor = System.Windows.Forms.Cursors.Hand;
            this.buttonNavigation.Dock = System.Windows.Forms.DockStyle.Right;
            appearance6.BackColor = System.Drawing.Color.FromArgb(255, 255, 220);
            appearance6.BackColor2 = System.Drawing.Color.FromArgb(247, 193, 94);
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance6.BorderColor = System.Drawing.Color.Transparent;
            this.buttonNavigation.HotTrackAppearance = appearance6;
            this.buttonNavigation.Location = new System.Drawing.Point(492, 0);
            this.buttonNavigation.MaximumSize = new System.Drawing.Size(18, 0);
            this.buttonNavigation.MinimumSize = new System.Drawing.Size(18, 0);
            this.buttonNavigation.Name = "buttonNavigation";
            this.buttonNavigation.ShowFocusRect = false;
            this.buttonNavigation.ShowOutline = false;
            this.buttonNavigation.Size = new System.Drawing.Size(18, 25);
            this.buttonNavigation.TabIndex = 4;
            this.buttonNavigation.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
            this.buttonNavigation.Click += new System.EventHandler(this.buttonNavigation_Click);
            // 
            // pictureBoxBarIcon
            // 
            this.pictureBoxBarIcon.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxBarIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pictureBoxBarIcon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxBarIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.pictureBoxBarIcon.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxBarIcon.Image")));
            this.pictureBoxBarIcon.Location = new System.Drawing.Point(1, 0);
            this.pictureBoxBarIcon.MaximumSize = new System.Drawing.Size(26, 0);
            this.pictureBoxBarIcon.MinimumSize = new System.Drawing.Size(26, 0);
            this.pictureBoxBarIcon.Name = "pictureBoxBarIcon";
            this.pictureBoxBarIcon.Size = new System.Drawing.Size(26, 25);
            this.pictureBoxBarIcon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBoxBarIcon.TabIndex = 2;
            this.pictureBoxBarIcon.TabStop = false;
            // 
            // OutlookExpansionBar
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.groupBoxBar);
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MinimumSize = new System.Drawing.Size(0, 31);
            this.Name = "OutlookExpansionBar";
            this.Size = new System.Drawing.Size(511, 169);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxBar)).EndInit();
            this.groupBoxBar.ResumeLayout(false);
            this.groupBoxBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBarIcon)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        #region Events
        public event EventHandler LinkLabelEditClick;
        #endregion Events

        #region Private Methods
        private void linkLabelEdit_Click(object sender, EventArgs e)
        {
            this.OnLinkLabelEdit(sender, e);
        }


        private void OnLinkLabelEdit(object sender, EventArgs e)
        {
            // With no subscribers, the click is dropped silently; with subscribers, the original
            // sender (the link label) is passed on unchanged.
            if (this.LinkLabelEditClick != null)
            {
                LinkLabelEditClick(sender, e);
            }
        }
        #endregion Private Methods

        #region Properties
        /// <summary>
        /// Content serialization makes the designer write out the panel's child controls, so
        /// controls dropped into MyPanel persist in the hosting form.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel MyPanel
        {
            get { return panelMain; }
        }

        [Category("Appearance")]
        public string Title
        {
            get { return labelBar.Text; }
            set
            {
                labelBar.Text = value;
            }
        }
        [Category("Appearance")]
        public Image Image
        {
            get { return this.pictureBoxBarIcon.Image; }
            set
            {
                this.pictureBoxBarIcon.Image = value;
            }
        }
        [Category("Appearance"),
            DefaultValue(false)]
        public bool IsCollapsed
        {
            get { return isCollapsed; }
            set
            {
                // Returning early on an unchanged value keeps Expand from resetting an already
                // expanded control back to defaultSize.
                if (value == isCollapsed)
                    return;
                isCollapsed = value;                
                if (isCollapsed)
                    Collapse();                
                else
                    Expand();
            }
        }
        [Category("Appearance"),
            DefaultValue(false)]
        public bool HideEditLink
        {
            get { return !linkLabelEdit.Visible; }
            set
            {
                // When Visible already equals !value, the link is already in the requested state.
                if (!value == linkLabelEdit.Visible)
                    return;

                linkLabelEdit.Visible = !value;
            }
        }
        #endregion Properties

        #region private methods
        private void buttonNavigation_Click(object sender, EventArgs e)
        {            
            IsCollapsed = !IsCollapsed;            
        }

        private void Collapse()
        {
            // MinimumSize height is 31, which leaves the 26-pixel header visible and cuts off most
            // of the panel.
            this.Height = this.MinimumSize.Height;
            // The keys match the names given to appearance4 ("Collapsed") and appearance5
            // ("Expanded") in InitializeComponent.
            this.buttonNavigation.Appearance = this.buttonNavigation.Appearances["Collapsed"];
        }
        private void Expand()
        {
            this.Size = this.defaultSize;
            this.buttonNavigation.Appearance = this.buttonNavigation.Appearances["Expanded"];
        }
        #endregion private methods
    }

    public class OutlookExpansionBarDesigner : System.Windows.Forms.Design.ParentControlDesigner
    {
        bool _allowGrid = true;
        public override void Initialize(System.ComponentModel.IComponent c)
        {
            base.Initialize(c);

            // The component must be an OutlookExpansionBar; otherwise sec is null and the next
            // line throws.
            OutlookExpansionBar sec = c as OutlookExpansionBar;

            // Registers the inner panel as a nested designable container named MyPanel, so it
            // accepts dropped controls.
            this.EnableDesignMode(sec.MyPanel, "MyPanel");
        }


        protected override bool DrawGrid
        {
            get
            {
                return base.DrawGrid && _allowGrid;
            }
        }

        public override bool CanParent(System.Windows.Forms.Control control)
        {
            return true;
        }

        /// <summary>
        /// Accepts a child at design time only when that child's designer is also an
        /// OutlookExpansionBarDesigner.
        /// </summary>
        public override bool CanParent(System.Windows.Forms.Design.ControlDesigner controlDesigner)
        {
            return (controlDesigner is OutlookExpansionBarDesigner);
        }

        protected override void OnPaintAdornments(System.Windows.Forms.PaintEventArgs pe)
        {
            // DrawGrid reads false only while the base adornment painting runs, so no grid is
            // drawn during that pass; it is switched back on immediately afterwards.
            _allowGrid = false;
            base.OnPaintAdornments(pe);
            _allowGrid = true;
        }

        /// <summary>
        /// Returning true for every point passes design-time mouse clicks to the control itself, so
        /// the toggle button still works in the designer.
        /// </summary>
        protected override bool GetHitTest(System.Drawing.Point point)
        {
            return true;
        }
    }

}
