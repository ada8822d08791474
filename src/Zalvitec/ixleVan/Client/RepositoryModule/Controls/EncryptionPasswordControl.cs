/*
 * A user control for turning repository encryption on and entering a password twice. The checkbox
 * drives the state of the two password boxes through chkUseEncryption_CheckedChanged, which
 * empties them and enables or disables them on each toggle. A private flag set by Reset and
 * AllowChangingEncryption can block that handler, so toggles leave the fields alone. Update loads
 * a stored key from a RepositoryDTO, and SetError shows a validation result from outside against
 * both boxes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Controls
{
    public partial class EncryptionPasswordControl : UserControl
    {
        public EncryptionPasswordControl()
        {
            // Set before Reset runs, so the "not supported" label starts hidden.
            IsEncryptionSupported = true;
            InitializeComponent();
            Reset();

            // Replaces the designer's fixed texts with localized strings.
            chkUseEncryption.Text = ixleVanCommonStrings.AmpEncryptAllBackupsToThisRepository;
            txtEncryptionKey.NullText = ixleVanCommonStrings.PasswordRepository;
            this.label1.Text = ixleVanCommonStrings.AmpConfirm;
            txtConfirmKey.NullText = ixleVanCommonStrings.ConfirmPassword;
            this.lblEncryptionKey.Text = ixleVanCommonStrings.AmpPassword;
            this.lblNotSupported.Text = ixleVanCommonStrings.EncryptionNotSuppotedOnThisRepoType;
        }

        #region Properties
        [Category("Appearance")]
        public String EncryptionKey
        {
            get
            {
                // Returns the text trimmed, while the setter stores it as given, so reading back
                // may differ from what was set.
                return txtEncryptionKey.Text.Trim();
            }
            set
            {
                txtEncryptionKey.Text = value;
            }
        }

        [Category("Appearance")]
        public String ConfirmKey
        {
            get
            {
                return this.txtConfirmKey.Text.Trim();
            }
            set
            {
                this.txtConfirmKey.Text = value;
            }
        }

        [Category("Appearance")]
        public bool IsEncryptionEnabled
        {
            get
            {
                return chkUseEncryption.Checked;
            }
            set
            {
                chkUseEncryption.Checked = value; ;
            }
        }

        /// <summary>
        /// Read only by Reset and AllowChangingEncryption, so a new value shows on the label only
        /// after one of them is called.
        /// </summary>
        [Category("Appearance")]
        [DefaultValue(true)]
        public bool IsEncryptionSupported { get; set; }
        #endregion

        public void Initialize()
        {
            txtEncryptionKey.Enabled = false;
            txtConfirmKey.Enabled = false;
        }

        private bool _changingEncryptionAllowed = true;

        #region Methods

        /// <summary>
        /// Leaves the checkbox enabled and unchecked, and both boxes empty and disabled, with no
        /// error marks.
        /// </summary>
        public void Reset()
        {
            // Set first so that unchecking the box on the next line reaches the handler.
            _changingEncryptionAllowed = true;
            chkUseEncryption.Enabled = true;
            chkUseEncryption.Checked = false;
            txtEncryptionKey.Text = string.Empty;
            txtEncryptionKey.Enabled = chkUseEncryption.Checked;
            txtEncryptionKey.ReadOnly = chkUseEncryption.Checked;
            lblEncryptionKey.Enabled = chkUseEncryption.Checked;
            this.label1.Enabled = chkUseEncryption.Checked;
            this.txtConfirmKey.Text = string.Empty;
            this.txtConfirmKey.Enabled = chkUseEncryption.Checked;
            this.txtConfirmKey.Enabled = chkUseEncryption.Checked;
            this.lblNotSupported.Visible = !IsEncryptionSupported;
            errorProviderEncryptionControl.Clear();
        }

        internal void Update(RepositoryDTO dto)
        {
            // If this turns the box on, the handler empties both boxes, so the key is written only
            // after this line.
            this.chkUseEncryption.Checked = !string.IsNullOrEmpty(dto.EncryptionKey);
            if (string.IsNullOrEmpty(dto.EncryptionKey))
            {
                // Called directly because the box may already be unchecked, so no change event
                // fires; this still empties and disables the fields. It does nothing while changes
                // are blocked.
                chkUseEncryption_CheckedChanged(null, null);
                return;
            }
            
            this.txtEncryptionKey.Text = dto.EncryptionKey;
            this.txtConfirmKey.Text = dto.EncryptionKey;
        }

        /// <summary>
        /// false locks every input field (disabled and read-only) and stops the checkbox handler
        /// from reacting.
        /// </summary>
        public void AllowChangingEncryption(bool encryption)
        {
            _changingEncryptionAllowed = encryption;
            chkUseEncryption.Enabled = encryption;
            txtEncryptionKey.Enabled = encryption;
            txtConfirmKey.Enabled = encryption;
            txtEncryptionKey.ReadOnly = !encryption;
            txtConfirmKey.ReadOnly = !encryption;
            lblEncryptionKey.Enabled = encryption;
            this.label1.Enabled = encryption;
            this.lblNotSupported.Visible = !IsEncryptionSupported;

        }

        public void SetError(EncryptionKeyValidationResult result)
        {
            errorProviderEncryptionControl.Clear();
            // Errors are shown only while encryption is checked and the checkbox can be changed;
            // otherwise any old marks stay cleared.
            if (chkUseEncryption.Checked == false || chkUseEncryption.Enabled == false)
            {
                return;
            }

            // Joins the seven description lines with line breaks into one error tooltip.
            String encryptionKeyDescription =
                String.Format("{0}\n{1}\n{2}\n{3}\n{4}\n{5}\n{6}",
                    ixleVanCommonStrings.EncryptionKeyDescription1,
                    ixleVanCommonStrings.EncryptionKeyDescription2,
                    ixleVanCommonStrings.EncryptionKeyDescription3,
                    ixleVanCommonStrings.EncryptionKeyDescription4,
                    ixleVanCommonStrings.EncryptionKeyDescription5,
                    ixleVanCommonStrings.EncryptionKeyDescription6,
                    ixleVanCommonStrings.EncryptionKeyDescription7);
            // Both boxes get the same message. A result other than these two cases leaves no error
            // shown.
            if (result == EncryptionKeyValidationResult.NotMatch)
            {
                errorProviderEncryptionControl.SetError(txtConfirmKey, ixleVanCommonStrings.TwoKeysDoNotMatch);
                errorProviderEncryptionControl.SetError(txtEncryptionKey, ixleVanCommonStrings.TwoKeysDoNotMatch);

            }

            if (result == EncryptionKeyValidationResult.NotMeetComplexity)
            {
                errorProviderEncryptionControl.SetError(txtEncryptionKey, encryptionKeyDescription);
                errorProviderEncryptionControl.SetError(txtConfirmKey, encryptionKeyDescription);

            }

        }
        #endregion

        private void chkUseEncryption_CheckedChanged(object sender, EventArgs e)
        {
            if(!_changingEncryptionAllowed)
            {
                return;
            }

            // Each allowed toggle discards any typed key, in either direction.
            txtEncryptionKey.Text = string.Empty;
            txtEncryptionKey.Enabled = chkUseEncryption.Checked;
            txtEncryptionKey.ReadOnly = !chkUseEncryption.Checked;
            lblEncryptionKey.Enabled = chkUseEncryption.Checked;
            this.label1.Enabled = chkUseEncryption.Checked;
            this.txtConfirmKey.Text = string.Empty;
            this.txtConfirmKey.Enabled = chkUseEncryption.Checked;
            this.txtConfirmKey.ReadOnly = !chkUseEncryption.Checked;
            // Marks are cleared only when turning encryption off; turning it on keeps any set
            // earlier.
            if (chkUseEncryption.Checked == false)
            {
                errorProviderEncryptionControl.Clear();
            }
        }
    }
}
