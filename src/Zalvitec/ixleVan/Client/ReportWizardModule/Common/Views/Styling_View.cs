/*
 * Edits the styling stored in a report theme: the body font, the two alternating row colours, and
 * the header and footer logo, text and font, plus the date/time and page-number flags. When the
 * wizard shows the page, whether the user moved forward or back, DataBind copies the theme into
 * the controls. Leaving with Next runs CloseViewFromNext, which writes the controls back into the
 * same theme object. Both handlers reach the theme through the presenter's work item, so the
 * presenter must be injected before either runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Client.ReportWizardModule.Controls;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views
{
    /// <summary>
    /// Acts as both a wizard page and the IHeaderFooter view the presenter talks to.
    /// </summary>
    [SmartPart]
    public class Styling_View : Zalvitec.Windows.Forms.Wizard.WizardPage, IHeaderFooter, IWizardPageView
    {
        /// <summary>
        /// Assigned only through the Presenter setter, and it stays null until then.
        /// </summary>
        private HeaderFooter_Presenter _presenter;
        public Styling_View()
        {
            // Must run first, because the subscriptions and text assignments below use controls it
            // creates.
            InitializeComponent();
            Dock = DockStyle.Fill;
            // Rebinding on both forward and backward arrival means the controls always mirror the
            // current theme, including values saved here on an earlier Next.
            ShowFromNext += ShowView;
            ShowFromBack += ShowView;
            // Only Next is hooked, so edits made before leaving with Back are not written to the
            // theme.
            CloseFromNext += CloseViewFromNext;

            // These localized resource strings replace the literal texts set in
            // InitializeComponent.
            groupBox2.Text = ixleVanCommonStrings.FooterStyle;
            label3.Text = ixleVanCommonStrings.FonAmpt;
            footerText.NullText = ixleVanCommonStrings.OptionalFooterText;
            label1.Text = ixleVanCommonStrings.TAmpext;
            footerImage.NullText = ixleVanCommonStrings.PathToFooterLogo;
            buttonFooterLogoDialog.Text = ixleVanCommonStrings.ThreeDots;
            label2.Text = ixleVanCommonStrings.LAmpogo;
            pageNumbering.Text = ixleVanCommonStrings.ShowPageNumbers;
            showDateTime.Text = ixleVanCommonStrings.ShowTimeAndDate;
            groupBox1.Text = ixleVanCommonStrings.HeaderStyle;
            label6.Text = ixleVanCommonStrings.AmpFont;
            headerText.NullText = ixleVanCommonStrings.OptionalHeaderText;
            label7.Text = ixleVanCommonStrings.AmpText;
            headerImage.NullText = ixleVanCommonStrings.PathToHeaderLogo;
            buttonHeaderLogoDialog.Text = ixleVanCommonStrings.ThreeDots;
            label8.Text = ixleVanCommonStrings.AmpLogo;
            groupBox3.Text = ixleVanCommonStrings.BodyStyle;
            label4.Text = ixleVanCommonStrings.OddRowColor;
            label12.Text = ixleVanCommonStrings.EvenRowColor;
            label5.Text = ixleVanCommonStrings.Font;
            AccessibleDescription = ixleVanCommonStrings.StylingViewDescription;
            AccessibleName = ixleVanCommonStrings.StylingViewName;
        }

        private void CloseViewFromNext(object sender, Zalvitec.Windows.Forms.Wizard.PageEventArgs e)
        {
            // The work item is cast to ReportWizardCommonWorkItem, so a work item of another type
            // makes this throw InvalidCastException.
            IReportTheme theme = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.Theme;

            // Body
            Font bodyfont = bodyFont.SelectedFont;
            // Style is stored as its enum text, so Bold with Italic becomes "Bold, Italic".
            // Strikeout and underline are also passed as separate flags.
            theme.BodyFont = new FontInfo(bodyfont.Name,
                                bodyfont.SizeInPoints,
                                bodyfont.Style.ToString(),
                                bodyfont.Strikeout,
                                bodyfont.Underline);

            theme.EvenColor = evenTableRowColor.selectedColor;
            theme.OddColor = oddTableRowColor.selectedColor;
            // Only the path text is stored. The file is not opened or checked here.
            theme.HeaderImage = headerImage.Text;
            theme.FooterImage = footerImage.Text;
            theme.Header = headerText.Text;
            theme.Footer = footerText.Text;
            // Header and footer fonts are converted the same way as the body font, reading
            // SelectedFont once per field.
            theme.HeaderFont = new FontInfo(headerFont.SelectedFont.Name,
                headerFont.SelectedFont.SizeInPoints,
                headerFont.SelectedFont.Style.ToString(),
                headerFont.SelectedFont.Strikeout,
                headerFont.SelectedFont.Underline);
            theme.FooterFont = new FontInfo(footerFont.SelectedFont.Name,
                footerFont.SelectedFont.SizeInPoints,
                footerFont.SelectedFont.Style.ToString(),
                footerFont.SelectedFont.Strikeout,
                footerFont.SelectedFont.Underline);
            theme.ShowDateTime = showDateTime.Checked;
            theme.PageNumbering = pageNumbering.Checked;
        }


        /// <summary>
        /// Shared by both show events. It ignores the sender and event arguments.
        /// </summary>
        private void ShowView(object sender, EventArgs e)
        {
            DataBind();
        }

        /// <summary>
        /// The reverse of CloseViewFromNext: each FontInfo is rebuilt into a Font with ToFont, and
        /// the colours, texts and flags are copied directly.
        /// </summary>
        private void DataBind()
        {
            try
            {
                IReportTheme theme = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.Theme;

                // Body
                bodyFont.SelectedFont = theme.BodyFont.ToFont();
                evenTableRowColor.selectedColor = theme.EvenColor;
                oddTableRowColor.selectedColor = theme.OddColor;
                headerImage.Text = theme.HeaderImage;
                footerImage.Text = theme.FooterImage;
                headerText.Text = theme.Header;
                footerText.Text = theme.Footer;
                headerFont.SelectedFont = theme.HeaderFont.ToFont();
                footerFont.SelectedFont = theme.FooterFont.ToFont();
                showDateTime.Checked = theme.ShowDateTime;
                pageNumbering.Checked = theme.PageNumbering;
            }
            catch (Exception ex)
            {
                // The message and then the full exception are logged. The bare throw rethrows with
                // the original stack, so the failure still reaches the wizard.
                Logging.Logger.Get().WriteError("SV data bind exception: {0}", ex.Message);
                Logging.Logger.Get().WriteError(ex);
                throw;
            }
        }

        /// <summary>
        /// ObjectBuilder's CreateNew makes the builder inject a fresh presenter through this
        /// setter. The getter is private, so only this class reads it.
        /// </summary>
        [CreateNew]
        public HeaderFooter_Presenter Presenter
        {
            private get { return _presenter; }
            set
            {
                _presenter = value;
                // Gives the presenter a back reference, so it can call this view's IHeaderFooter
                // methods.
                _presenter.View = this;
            }
        }

        private void SetReportStylingView_Load(object sender, EventArgs e)
        {

        }

        private void button4_Click(object sender, EventArgs e)
        {
            // The header logo button. Cancelling the dialog leaves the current path untouched.
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
            headerImage.Text = openFileDialog1.FileName;
        }

        private void buttonFooterLogoDialog_Click(object sender, EventArgs e)
        {
            // Uses the same dialog as the header button, with the image filters set in
            // InitializeComponent.
            if (openFileDialog1.ShowDialog() != DialogResult.OK) return;
            footerImage.Text = openFileDialog1.FileName;
        }

        #region IHeaderFooter Members

        public void InvalidSettings()
        {
        }

        public void ValidSettings()
        {
        }
        #endregion
        /// <summary>
        /// Disposes the designer container when disposing is true, then lets the base page dispose
        /// its controls.
        /// </summary>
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
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            this.groupBox2 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.footerFont = new Zalvitec.ixleVan.Client.ReportWizardModule.Controls.FontPicker();
            this.label3 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.footerText = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.label1 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.footerImage = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.buttonFooterLogoDialog = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.label2 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.pageNumbering = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.showDateTime = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.headerFont = new Zalvitec.ixleVan.Client.ReportWizardModule.Controls.FontPicker();
            this.label6 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.headerText = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.label7 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.headerImage = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.buttonHeaderLogoDialog = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.label8 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.groupBox3 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.oddTableRowColor = new Zalvitec.ixleVan.Client.ReportWizardModule.Controls.ColorPicker();
            this.evenTableRowColor = new Zalvitec.ixleVan.Client.ReportWizardModule.Controls.ColorPicker();
            this.label4 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.bodyFont = new Zalvitec.ixleVan.Client.ReportWizardModule.Controls.FontPicker();
            this.label12 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.label5 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.footerText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.footerImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.footerFont);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.footerText);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.footerImage);
            this.groupBox2.Controls.Add(this.buttonFooterLogoDialog);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.pageNumbering);
            this.groupBox2.Location = new System.Drawing.Point(3, 223);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(651, 144);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.Text = "Footer Style";
            // 
            // footerFont
            // 
            this.footerFont.Location = new System.Drawing.Point(88, 73);
            this.footerFont.Name = "footerFont";
            this.footerFont.SelectedFont = new System.Drawing.Font("Arial", 8F);
            this.footerFont.Size = new System.Drawing.Size(342, 22);
            this.footerFont.TabIndex = 3;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 73);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(27, 14);
            this.label3.TabIndex = 5;
            this.label3.Text = "Fon&t";
            // 
            // footerText
            // 
            this.footerText.Location = new System.Drawing.Point(89, 43);
            this.footerText.Multiline = true;
            this.footerText.Name = "footerText";
            this.footerText.NullText = "Optional footer text.";
            appearance1.ForeColor = System.Drawing.Color.Silver;
            this.footerText.NullTextAppearance = appearance1;
            this.footerText.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.footerText.Size = new System.Drawing.Size(387, 25);
            this.footerText.TabIndex = 2;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 44);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(26, 14);
            this.label1.TabIndex = 3;
            this.label1.Text = "T&ext";
            // 
            // footerImage
            // 
            this.footerImage.Location = new System.Drawing.Point(89, 18);
            this.footerImage.Name = "footerImage";
            this.footerImage.NullText = "Path to optional footer logo.";
            appearance14.ForeColor = System.Drawing.Color.Silver;
            this.footerImage.NullTextAppearance = appearance14;
            this.footerImage.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.footerImage.Size = new System.Drawing.Size(387, 21);
            this.footerImage.TabIndex = 0;
            // 
            // buttonFooterLogoDialog
            // 
            this.buttonFooterLogoDialog.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            this.buttonFooterLogoDialog.Location = new System.Drawing.Point(482, 18);
            this.buttonFooterLogoDialog.Name = "buttonFooterLogoDialog";
            this.buttonFooterLogoDialog.Size = new System.Drawing.Size(29, 21);
            this.buttonFooterLogoDialog.TabIndex = 1;
            this.buttonFooterLogoDialog.Text = "...";
            this.buttonFooterLogoDialog.Click += new System.EventHandler(this.buttonFooterLogoDialog_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 14);
            this.label2.TabIndex = 0;
            this.label2.Text = "L&ogo";
            // 
            // pageNumbering
            // 
            this.pageNumbering.BackColor = System.Drawing.Color.Transparent;
            this.pageNumbering.BackColorInternal = System.Drawing.Color.Transparent;
            this.pageNumbering.Location = new System.Drawing.Point(88, 97);
            this.pageNumbering.Name = "pageNumbering";
            this.pageNumbering.Size = new System.Drawing.Size(400, 17);
            this.pageNumbering.TabIndex = 4;
            this.pageNumbering.Text = "Show page numbers in the report footer";
            this.pageNumbering.UseMnemonics = true;
            // 
            // showDateTime
            // 
            this.showDateTime.BackColor = System.Drawing.Color.Transparent;
            this.showDateTime.BackColorInternal = System.Drawing.Color.Transparent;
            this.showDateTime.Location = new System.Drawing.Point(89, 102);
            this.showDateTime.Name = "showDateTime";
            this.showDateTime.Size = new System.Drawing.Size(400, 17);
            this.showDateTime.TabIndex = 3;
            this.showDateTime.Text = "Show Time and Date in the report header";
            this.showDateTime.UseMnemonics = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.headerFont);
            this.groupBox1.Controls.Add(this.showDateTime);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.headerText);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.headerImage);
            this.groupBox1.Controls.Add(this.buttonHeaderLogoDialog);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Location = new System.Drawing.Point(3, 103);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(651, 120);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.Text = "Header Style";
            // 
            // headerFont
            // 
            this.headerFont.Location = new System.Drawing.Point(89, 76);
            this.headerFont.Name = "headerFont";
            this.headerFont.SelectedFont = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.headerFont.Size = new System.Drawing.Size(342, 26);
            this.headerFont.TabIndex = 2;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(21, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(27, 14);
            this.label6.TabIndex = 5;
            this.label6.Text = "&Font";
            // 
            // headerText
            // 
            this.headerText.Location = new System.Drawing.Point(89, 42);
            this.headerText.Multiline = true;
            this.headerText.Name = "headerText";
            this.headerText.NullText = "Optional header text.";
            appearance2.ForeColor = System.Drawing.Color.Silver;
            this.headerText.NullTextAppearance = appearance2;
            this.headerText.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.headerText.Size = new System.Drawing.Size(387, 25);
            this.headerText.TabIndex = 1;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(21, 43);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(26, 14);
            this.label7.TabIndex = 3;
            this.label7.Text = "&Text";
            // 
            // headerImage
            // 
            this.headerImage.Location = new System.Drawing.Point(89, 17);
            this.headerImage.Name = "headerImage";
            this.headerImage.NullText = "Path to optional header logo.";
            appearance4.ForeColor = System.Drawing.Color.Silver;
            this.headerImage.NullTextAppearance = appearance4;
            this.headerImage.ShowInkButton = Infragistics.Win.ShowInkButton.Always;
            this.headerImage.Size = new System.Drawing.Size(387, 21);
            this.headerImage.TabIndex = 0;
            // 
            // buttonHeaderLogoDialog
            // 
            this.buttonHeaderLogoDialog.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Borderless;
            this.buttonHeaderLogoDialog.Location = new System.Drawing.Point(482, 17);
            this.buttonHeaderLogoDialog.Name = "buttonHeaderLogoDialog";
            this.buttonHeaderLogoDialog.Size = new System.Drawing.Size(29, 21);
            this.buttonHeaderLogoDialog.TabIndex = 0;
            this.buttonHeaderLogoDialog.Text = "...";
            this.buttonHeaderLogoDialog.Click += new System.EventHandler(this.button4_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(21, 20);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(29, 14);
            this.label8.TabIndex = 0;
            this.label8.Text = "&Logo";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.DefaultExt = "jpg";
            this.openFileDialog1.Filter = "JPEG image(*.jpg)|*.jpg|JPEG image(*.jpeg)|*.jpeg|PNG image(*.png)|*.png|BMP image" +
    "(*.bmp)|*.bmp";
            this.openFileDialog1.InitialDirectory = "c:\\";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.oddTableRowColor);
            this.groupBox3.Controls.Add(this.evenTableRowColor);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.bodyFont);
            this.groupBox3.Controls.Add(this.label12);
            this.groupBox3.Controls.Add(this.label5);
            this.groupBox3.Location = new System.Drawing.Point(3, 1);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(651, 103);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.Text = "Body Style";
            // 
            // oddTableRowColor
            // 
            this.oddTableRowColor.Location = new System.Drawing.Point(150, 71);
            this.oddTableRowColor.Name = "oddTableRowColor";
            this.oddTableRowColor.selectedColor = System.Drawing.Color.LightGray;
            this.oddTableRowColor.Size = new System.Drawing.Size(119, 27);
            this.oddTableRowColor.TabIndex = 2;
            // 
            // evenTableRowColor
            // 
            this.evenTableRowColor.Location = new System.Drawing.Point(150, 42);
            this.evenTableRowColor.Name = "evenTableRowColor";
            this.evenTableRowColor.selectedColor = System.Drawing.Color.White;
            this.evenTableRowColor.Size = new System.Drawing.Size(119, 27);
            this.evenTableRowColor.TabIndex = 1;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(20, 72);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(130, 14);
            this.label4.TabIndex = 1;
            this.label4.Text = "Odd Row Color";
            // 
            // bodyFont
            // 
            this.bodyFont.Location = new System.Drawing.Point(157, 18);
            this.bodyFont.Name = "bodyFont";
            this.bodyFont.SelectedFont = new System.Drawing.Font("Arial", 8F);
            this.bodyFont.Size = new System.Drawing.Size(340, 29);
            this.bodyFont.TabIndex = 0;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(20, 48);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(130, 14);
            this.label12.TabIndex = 4;
            this.label12.Text = "Even Row Color";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(20, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(27, 14);
            this.label5.TabIndex = 5;
            this.label5.Text = "Font";
            // 
            // Styling_View
            // 
            this.AccessibleDescription = "Select style of the report header and footer.";
            this.AccessibleName = "Header and Footer Style Selection";
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "Styling_View";
            this.Size = new System.Drawing.Size(657, 418);
            this.Load += new System.EventHandler(this.SetReportStylingView_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.footerText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.footerImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.headerText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.headerImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// The designer's component container. Most Label, TextBox, Button, Checkbox and GroupBox
        /// instances are created with it, so it is released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox2;
        private Zalvitec.Windows.Forms.Controls.Checkbox showDateTime;
        private Zalvitec.Windows.Forms.Controls.Label label3;
        private Zalvitec.Windows.Forms.Controls.TextBox footerText;
        private Zalvitec.Windows.Forms.Controls.Label label1;
        private Zalvitec.Windows.Forms.Controls.TextBox footerImage;
        private Zalvitec.Windows.Forms.Controls.Button buttonFooterLogoDialog;
        private Zalvitec.Windows.Forms.Controls.Label label2;
        private Zalvitec.Windows.Forms.Controls.Checkbox pageNumbering;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.Windows.Forms.Controls.Label label6;
        private Zalvitec.Windows.Forms.Controls.TextBox headerText;
        private Zalvitec.Windows.Forms.Controls.Label label7;
        private Zalvitec.Windows.Forms.Controls.TextBox headerImage;
        private Zalvitec.Windows.Forms.Controls.Button buttonHeaderLogoDialog;
        private Zalvitec.Windows.Forms.Controls.Label label8;
        /// <summary>
        /// The FontPicker and ColorPicker fields are created without the container and are owned
        /// through the Controls collections of their group boxes.
        /// </summary>
        private Zalvitec.ixleVan.Client.ReportWizardModule.Controls.FontPicker footerFont;
        private Zalvitec.ixleVan.Client.ReportWizardModule.Controls.FontPicker headerFont;
        /// <summary>
        /// Shared by both logo buttons. Its filter allows jpg, jpeg, png and bmp files.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox3;
        private Zalvitec.Windows.Forms.Controls.Label label4;
        private Zalvitec.ixleVan.Client.ReportWizardModule.Controls.FontPicker bodyFont;
        private Zalvitec.Windows.Forms.Controls.Label label12;
        private Zalvitec.Windows.Forms.Controls.Label label5;
        /// <summary>
        /// Holds the even-row colour, which defaults to White. The odd-row picker below defaults to
        /// LightGray until DataBind overwrites both.
        /// </summary>
        private Zalvitec.ixleVan.Client.ReportWizardModule.Controls.ColorPicker evenTableRowColor;
        private Zalvitec.ixleVan.Client.ReportWizardModule.Controls.ColorPicker oddTableRowColor;
    }
}
