/*
 * Lets the user pick the appliance file for deployment: either an existing local .ova file, or a
 * folder to save a downloaded one into. Two radio buttons switch between the modes. Each mode
 * enables only its own text box and button. Every edit, browse or toggle ends in ValidateForm,
 * which decides whether the wizard's Next button is enabled. ValidSettings copies the chosen mode
 * and path into the presenter's DeploymentDTO. ShowView copies them back when the page is shown
 * again, so the DTO is the state that carries over between visits.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.Windows.Forms.Wizard;
namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views
{
	[SmartPart]
	public class VASelectionView : WizardPage, IVASelectionView
	{
		#region Properties

		/// <summary>
		/// The injected presenter gets a back-reference to this view in the setter. The getter is
		/// private, so only this page talks to it.
		/// </summary>
		[CreateNew]
		public VASelectionPresenter Presenter
		{
			set
			{
				_presenter = value;
				_presenter.View = this;
			}

			private get
			{
				return _presenter;
			}
		}

		[ServiceDependency]
		public WorkItem RootWorkItem
		{
			set
			{
				rootWorkItem = value;
			}
		}

		/// <summary>
		/// Looked up lazily from the root work item's main shell workspace and cached. It stays
		/// null while no root work item has been injected, and callers check for that.
		/// </summary>
		internal Wizard WizardContainer
		{
			get
			{
				if (_wizardContainer == null && rootWorkItem != null)
				{
					_wizardContainer = rootWorkItem.Workspaces[WorkSpaceNames.MAIN_SHELL_WORKSPACE] as Wizard;
				}
				return _wizardContainer;
			}
		}

		#endregion Properties

		#region Constructors

		/// <summary>
		/// The handlers are wired after InitializeComponent so the controls exist. The page starts
		/// in local-file mode with the download controls disabled.
		/// </summary>
		public VASelectionView()
		{
			InitializeComponent();
			LocalizeString();
			ShowFromBack += new EventHandler(ShowView);
			ShowFromNext += new EventHandler(ShowView);
			CloseFromNext += new PageEventHandler(CloseView);
			CloseFromBack += new PageEventHandler(CloseView);
			Load += new EventHandler(VASelectionView_Load);
			IsLocalOvf(true);
			IsDownloadOvf(false);
			textBoxLocalOVF.Validated += new EventHandler(textBoxLocalOVF_Validated);
			textBoxSaveOVF.Validated += new EventHandler(textBoxSaveOVF_Validated);
			textBoxSaveOVF.Enter += new EventHandler(TB_Enter);
			textBoxLocalOVF.Enter += new EventHandler(TB_Enter);
			_errorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
		}

		/// <summary>
		/// Initialize is deferred to Load because the presenter is injected after construction.
		/// </summary>
		private void VASelectionView_Load(object sender, EventArgs e)
		{
			Presenter.Initialize();
		}
		#endregion Constructors

		#region private methods

		private void LocalizeString()
		{
			radioBtnLocal.Text = ixleVanCommonStrings.VADUseLocalOption;
			textBoxLocalOVF.NullText = ixleVanCommonStrings.VADLocalLocation;
			buttonBrowse.Text = ixleVanCommonStrings.Browse;
			radioBtnDownload.Text = ixleVanCommonStrings.VADUseDownloadedOVFOption;
			buttonDownload.Text = ixleVanCommonStrings.Browse;
			AccessibleName = ixleVanCommonStrings.VADVASelectionTitle;
			AccessibleDescription = ixleVanCommonStrings.VADVASelectionDescription;
			lblDescFileLocation.Text = ixleVanCommonStrings.VADFileLocationDesc;
			string siteText = ixleVanCommonStrings.VAWebSiteLink;
			textBoxSaveOVF.NullText = ixleVanCommonStrings.SaveOvfLocation;
			// Only the order changes by language: in Japanese the link comes before the first
			// description string, elsewhere after it.
			if (LanguageUtilities.IsJapanese())
			{
				ultraFormattedLinkLabel1.Value = "<a href=\"http://www.vendor.example/ixlevanpro-virtualappliance\">" + siteText + "</a>" + ixleVanCommonStrings.VADDLFileDesc1 + ixleVanCommonStrings.VADDLDesc2;
			}
			else
			{
				ultraFormattedLinkLabel1.Value = ixleVanCommonStrings.VADDLFileDesc1 + " <a href=\"http://www.vendor.example/ixlevanpro-virtualappliance\">" + siteText + "</a>" + ixleVanCommonStrings.VADDLDesc2;
			}
		}

		/// <summary>
		/// This runs on both Next and Back. Leaving the page in either direction writes the current
		/// mode and path into the DTO and re-enables Next.
		/// </summary>
		private void CloseView(object sender, PageEventArgs e)
		{
			ValidSettings();
		}

		private void ultraFormattedLinkLabel1_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
		{
			Process.Start(e.LinkRef);
		}

		/// <summary>
		/// Focusing either text box disables Next until the Validated handler re-runs ValidateForm.
		/// </summary>
		private void TB_Enter(object sender, EventArgs e)
		{
			InvalidSettings();
		}

		/// <summary>
		/// An empty box clears the error instead of flagging it. The error sits on the Browse
		/// button, and ValidateForm looks for errors on enabled controls.
		/// </summary>
		private void textBoxLocalOVF_Validated(object sender, EventArgs e)
		{
			if (textBoxLocalOVF.Text != string.Empty && !IsFileValid(textBoxLocalOVF.Text))
			{
				_errorProvider.SetError(buttonBrowse, ixleVanCommonStrings.VADInvalidOVAFile);
				textBoxLocalOVF.SelectAll();
			}
			else
			{
				_errorProvider.SetError(buttonBrowse, string.Empty);
			}
			ValidateForm();
		}

		private void textBoxSaveOVF_Validated(object sender, EventArgs e)
		{
			// This checks only that the folder exists; the field may be left empty, as for the
			// local file.
			if (textBoxSaveOVF.Text != string.Empty && !Directory.Exists(textBoxSaveOVF.Text))
			{
				_errorProvider.SetError(buttonDownload, ixleVanCommonStrings.VADInvalidDirectory);
				textBoxSaveOVF.SelectAll();
			}
			else
			{
				_errorProvider.SetError(buttonDownload, string.Empty);
			}
			ValidateForm();
		}

		/// <summary>
		/// Next is disabled first. The mode and path are then restored from the DTO, and the other
		/// box is cleared so that only one path is kept. ValidateForm then decides whether Next
		/// comes back.
		/// </summary>
		private void ShowView(object sender, EventArgs e)
		{
			InvalidSettings();

			if (Presenter.DeploymentDTO.DownloadFile)
			{
				radioBtnDownload.Checked = true;
				textBoxSaveOVF.Text = Presenter.DeploymentDTO.FileLocation;
				textBoxLocalOVF.Text = string.Empty;
			}
			else
			{
				radioBtnLocal.Checked = true;
				textBoxLocalOVF.Text = Presenter.DeploymentDTO.FileLocation;
				textBoxSaveOVF.Text = string.Empty;
			}
			ValidateForm();
		}

		private void ButtonBrowseClick(object sender, EventArgs e)
		{
			OpenFileDialog openDialog = new OpenFileDialog();
			openDialog.Filter = "OVA Files (*.ova) | *.ova";

			if (openDialog.ShowDialog() == DialogResult.OK)
			{
				if (IsFileValid(openDialog.FileName))
				{
					_errorProvider.SetError(buttonBrowse, string.Empty);
				}
				else
				{
					_errorProvider.SetError(buttonBrowse, ixleVanCommonStrings.VADInvalidOVAFile);
				}

				// File validity sets the Browse error, and the presenter's ValidateFileName
				// decides separately whether a confirmation dialog is shown. If that dialog is
				// accepted, the name is kept even when the file-validity error is set.
				if (Presenter.ValidateFileName(openDialog.FileName))
				{
					textBoxLocalOVF.Text = openDialog.FileName;

					ValidateForm();
				}
				else
				{
					DialogBox dialogBox = new DialogBox();
					
					dialogBox.Size = new System.Drawing.Size(330, 230);
					dialogBox.ShowUserText(ixleVanCommonStrings.VADConfirmationTitle, ixleVanCommonStrings.VADConfirmHeaderDesc, string.Format(ixleVanCommonStrings.VADOVAVersionInfo, "1.8.0"));

					if (dialogBox.ShowDialog() == DialogResult.OK)
					{
						textBoxLocalOVF.Text = openDialog.FileName;
						ValidateForm();
					}
					else
					{
						// Declining the confirmation clears the path, so ValidateForm disables
						// Next in local mode.
						textBoxLocalOVF.Text = string.Empty;
						ValidateForm();
					}
				}
			}
		}

		private void ButtonDownloadClick(object sender, EventArgs e)
		{
			FolderBrowserDialog browserDialog = new FolderBrowserDialog
			                                    	{
			                                    		Description = ixleVanCommonStrings.VADSaveDialogBoxTitle,
			                                    		RootFolder = Environment.SpecialFolder.MyComputer
			                                    	};

			if (browserDialog.ShowDialog() == DialogResult.OK)
			{
				textBoxSaveOVF.Text = browserDialog.SelectedPath;
			}
			else
			{
				// Cancelling the folder dialog clears any earlier path rather than keeping it.
				textBoxSaveOVF.Text = string.Empty;
			}
			ValidateForm();
		}

		/// <summary>
		/// Setting one button's Checked from the other's handler can raise the other
		/// CheckedChanged. Both handlers end with the same enabled state and call ValidateForm.
		/// </summary>
		private void RadioBtnLocalCheckedChanged(object sender, EventArgs e)
		{
			IsLocalOvf(radioBtnLocal.Checked);
			IsDownloadOvf(!radioBtnLocal.Checked);
			ValidateForm();
		}

		private void RadioBtnDownloadCheckedChanged(object sender, EventArgs e)
		{
			IsDownloadOvf(radioBtnDownload.Checked);
			IsLocalOvf(!radioBtnDownload.Checked);
			ValidateForm();
		}

		/// <summary>
		/// This enables or disables the local text box and Browse button together with the radio
		/// state.
		/// </summary>
		private void IsLocalOvf(bool selectedLocalOvf)
		{
			radioBtnLocal.Checked = selectedLocalOvf;

			buttonBrowse.Enabled = selectedLocalOvf;
			textBoxLocalOVF.Enabled = selectedLocalOvf;
		}

		private void IsDownloadOvf(bool selectedDownloadOvf)
		{
			radioBtnDownload.Checked = selectedDownloadOvf;

			buttonDownload.Enabled = selectedDownloadOvf;
			textBoxSaveOVF.Enabled = selectedDownloadOvf;
		}

		public bool isDownloadOVF()
		{
			return radioBtnDownload.Checked;
		}

		/// <summary>
		/// File.Exists is checked first, so the extension is only examined for an existing path.
		/// For example, "C:\va\app.OVA" passes, but a missing file fails before its extension is
		/// read.
		/// </summary>
		public bool IsFileValid(string path)
		{
			bool fileExists = File.Exists(path);
			
			return fileExists && IsOvaFile(path);
		}

		/// <summary>
		/// The extension is lowercased before comparing, so ".OVA" matches ovaExtension. A path
		/// with no extension yields an empty string and fails.
		/// </summary>
		private bool  IsOvaFile(string path)
		{
			string extension = Path.GetExtension(path);

			return extension.ToLower() == ovaExtension;
		}

		/// <summary>
		/// Errors are checked first: any enabled control in the components container with a
		/// non-empty error disables Next and returns early. Otherwise an empty path for the checked
		/// mode disables Next. For example, Download checked with textBoxSaveOVF blank disables it,
		/// and any other case calls ValidSettings.
		/// </summary>
		private void ValidateForm()
		{
			// Only components that are Controls are inspected. A control that is disabled, such as
			// the other mode's button, is ignored even if it still carries an error.
			foreach (var item in components.Components)
			{
				System.Windows.Forms.Control control = item as System.Windows.Forms.Control;

				if (control!=null)
				{
					if (_errorProvider.GetError(control) != string.Empty && control.Enabled)
					{
						InvalidSettings();
						return;
					}
				}
			}

			if (radioBtnDownload.Checked && string.IsNullOrEmpty(textBoxSaveOVF.Text))
			{
				InvalidSettings();
			}
			else if (radioBtnLocal.Checked && string.IsNullOrEmpty(textBoxLocalOVF.Text))
			{
				InvalidSettings();
			}
			else
			{
				ValidSettings();
			}
		}

		#endregion private methods

		#region IVASelectionView Members

		/// <summary>
		/// Only the Next button is touched, and the DTO is left unchanged.
		/// </summary>
		public void InvalidSettings()
		{
			if (WizardContainer != null)
			{
				WizardContainer.NextEnabled = false;
			}
		}

		/// <summary>
		/// Whichever mode is checked decides which box's text becomes FileLocation; the other box
		/// is ignored.
		/// </summary>
		public void ValidSettings()
		{
			if (radioBtnLocal.Checked)
			{
				Presenter.DeploymentDTO.DownloadFile = false;
				Presenter.DeploymentDTO.FileLocation = textBoxLocalOVF.Text;
			}
			else
			{
				Presenter.DeploymentDTO.DownloadFile = true;
				Presenter.DeploymentDTO.FileLocation = textBoxSaveOVF.Text;
			}

			if (WizardContainer != null)
			{
				 WizardContainer.NextEnabled = true;
			}
		}

		#endregion IVASelectionView Members

		#region Component Designer generated code

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
			this.lblDescFileLocation = new Zalvitec.Windows.Forms.Controls.Label(this.components);
			this.textBoxLocalOVF = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
			this.buttonBrowse = new Zalvitec.Windows.Forms.Controls.Button(this.components);
			this.ultraFormattedLinkLabel1 = new Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel();
			this.groupBox2 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
			this.textBoxSaveOVF = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
			this.buttonDownload = new Zalvitec.Windows.Forms.Controls.Button(this.components);
			this.radioBtnLocal = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
			this.radioBtnDownload = new Zalvitec.Windows.Forms.Controls.RadioButton(this.components);
			this.groupBox3 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textBoxLocalOVF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.textBoxSaveOVF)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblDescFileLocation);
			this.groupBox1.Controls.Add(this.textBoxLocalOVF);
			this.groupBox1.Controls.Add(this.buttonBrowse);
			this.groupBox1.Location = new System.Drawing.Point(3, 32);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(469, 115);
			this.groupBox1.TabIndex = 1;
			// 
			// lblDescFileLocation
			// 
			this.lblDescFileLocation.Location = new System.Drawing.Point(13, 50);
			this.lblDescFileLocation.Name = "lblDescFileLocation";
			this.lblDescFileLocation.Size = new System.Drawing.Size(450, 59);
			this.lblDescFileLocation.TabIndex = 4;
			this.lblDescFileLocation.Text = "Descriptive File Location";
			// 
			// textBoxLocalOVF
			// 
			this.textBoxLocalOVF.Location = new System.Drawing.Point(13, 20);
			this.textBoxLocalOVF.Name = "textBoxLocalOVF";
			this.textBoxLocalOVF.NullText = "OVF Location";
			appearance1.ForeColor = System.Drawing.Color.Gray;
			this.textBoxLocalOVF.NullTextAppearance = appearance1;
			this.textBoxLocalOVF.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
			this.textBoxLocalOVF.Size = new System.Drawing.Size(363, 21);
			this.textBoxLocalOVF.TabIndex = 0;
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Location = new System.Drawing.Point(382, 18);
			this.buttonBrowse.Name = "buttonBrowse";
			this.buttonBrowse.Size = new System.Drawing.Size(80, 26);
			this.buttonBrowse.TabIndex = 1;
			this.buttonBrowse.Text = "Browse";
			this.buttonBrowse.Click += new System.EventHandler(this.ButtonBrowseClick);
			// 
			// ultraFormattedLinkLabel1
			// 
			this.ultraFormattedLinkLabel1.Location = new System.Drawing.Point(13, 54);
			this.ultraFormattedLinkLabel1.Name = "ultraFormattedLinkLabel1";
			this.ultraFormattedLinkLabel1.Size = new System.Drawing.Size(450, 81);
			this.ultraFormattedLinkLabel1.TabIndex = 5;
			this.ultraFormattedLinkLabel1.TabStop = true;
			this.ultraFormattedLinkLabel1.Value = "FormattedLinkLabel";
			this.ultraFormattedLinkLabel1.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.ultraFormattedLinkLabel1_LinkClicked);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.ultraFormattedLinkLabel1);
			this.groupBox2.Controls.Add(this.textBoxSaveOVF);
			this.groupBox2.Controls.Add(this.buttonDownload);
			this.groupBox2.Location = new System.Drawing.Point(3, 164);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(469, 141);
			this.groupBox2.TabIndex = 2;
			// 
			// textBoxSaveOVF
			// 
			this.textBoxSaveOVF.Location = new System.Drawing.Point(13, 24);
			this.textBoxSaveOVF.Name = "textBoxSaveOVF";
			this.textBoxSaveOVF.NullText = "Save OVF location";
			appearance2.ForeColor = System.Drawing.Color.Gray;
			this.textBoxSaveOVF.NullTextAppearance = appearance2;
			this.textBoxSaveOVF.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
			this.textBoxSaveOVF.Size = new System.Drawing.Size(363, 21);
			this.textBoxSaveOVF.TabIndex = 0;
			// 
			// buttonDownload
			// 
			this.buttonDownload.Location = new System.Drawing.Point(382, 22);
			this.buttonDownload.Name = "buttonDownload";
			this.buttonDownload.Size = new System.Drawing.Size(80, 26);
			this.buttonDownload.TabIndex = 1;
			this.buttonDownload.Text = "Download";
			this.buttonDownload.Click += new System.EventHandler(this.ButtonDownloadClick);
			// 
			// radioBtnLocal
			// 
			this.radioBtnLocal.AutoSize = true;
			this.radioBtnLocal.Location = new System.Drawing.Point(16, 27);
			this.radioBtnLocal.Name = "radioBtnLocal";
			this.radioBtnLocal.Size = new System.Drawing.Size(97, 17);
			this.radioBtnLocal.TabIndex = 0;
			this.radioBtnLocal.Text = "Use Local OVF";
			this.radioBtnLocal.UseVisualStyleBackColor = true;
			this.radioBtnLocal.CheckedChanged += new System.EventHandler(this.RadioBtnLocalCheckedChanged);
			// 
			// radioBtnDownload
			// 
			this.radioBtnDownload.AutoSize = true;
			this.radioBtnDownload.Location = new System.Drawing.Point(16, 159);
			this.radioBtnDownload.Name = "radioBtnDownload";
			this.radioBtnDownload.Size = new System.Drawing.Size(97, 17);
			this.radioBtnDownload.TabIndex = 0;
			this.radioBtnDownload.Text = "Download OVF";
			this.radioBtnDownload.UseVisualStyleBackColor = true;
			this.radioBtnDownload.CheckedChanged += new System.EventHandler(this.RadioBtnDownloadCheckedChanged);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.radioBtnDownload);
			this.groupBox3.Controls.Add(this.groupBox2);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 0);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(398, 379);
			this.groupBox3.TabIndex = 3;
			this.groupBox3.Text = "VA Selection";
			// 
			// VASelectionView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.radioBtnLocal);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.groupBox3);
			this.Name = "VASelectionView";
			this.Size = new System.Drawing.Size(398, 379);
			((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textBoxLocalOVF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.textBoxSaveOVF)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBox3)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		#region private variables
		private VASelectionPresenter _presenter;
		private Wizard _wizardContainer;
		private WorkItem rootWorkItem;
		/// <summary>
		/// This is created with the field rather than in InitializeComponent. The constructor sets
		/// it to NeverBlink.
		/// </summary>
		private ErrorProvider _errorProvider = new ErrorProvider();
		private System.ComponentModel.IContainer components;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
		private Zalvitec.Windows.Forms.Controls.TextBox textBoxLocalOVF;
		private Zalvitec.Windows.Forms.Controls.Button buttonBrowse;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupBox2;
		private Zalvitec.Windows.Forms.Controls.TextBox textBoxSaveOVF;
		private Zalvitec.Windows.Forms.Controls.Button buttonDownload;
		private Zalvitec.Windows.Forms.Controls.RadioButton radioBtnLocal;
		private Zalvitec.Windows.Forms.Controls.RadioButton radioBtnDownload;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupBox3;
		private Zalvitec.Windows.Forms.Controls.Label lblDescFileLocation;
		private Infragistics.Win.FormattedLinkLabel.UltraFormattedLinkLabel ultraFormattedLinkLabel1;
		#endregion

		#region Constants
		/// <summary>
		/// This is lowercase because IsOvaFile lowercases the extension before comparing.
		/// </summary>
		public const string ovaExtension = ".ova";
		#endregion
	}
}
