/*
 * Grid row for one host in the credential view, wrapping a HostConnectionDTO as NodeDTO. Whether
 * NodeDTO is set decides whether the host counts as credentialed. That drives the constructor's
 * starting status, the Credentials property and the credential overlay image. UpdateHostImages
 * must be called to fill the images exposed by HostCredsImage and HostLicenseImage; until then
 * both are null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.ixleVan.Client.InventoryModule.Properties;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Utility;

namespace Zalvitec.ixleVan.Client.InventoryModule.Items
{
    public class HostCredentialItem : InventoryItem<HostConnectionDTO>
    {
        #region Fields
        internal enum CredStatus { Idle = 0, Running = 1, Completed = 2, Failed = 3 }
        internal const string columnVc = "VirtualCenter";
        internal const string columnHostImage = "";
        internal const string columnHost = "HostName";
        internal const string columnIsChecked = "";
        internal const string columnStatusImage = "";
        #endregion

        #region Fields
        /// <summary>
        /// Column positions, starting at 1, passed to the ColumnHeaderAttribute of the shown
        /// properties.
        /// </summary>
        internal enum ColumnIndex
        {
            IsChecked = 1,
            HostImage = 2,
            Host = 3,
            Vc = 4,
            StatusImage=5

        }

        private Image _imageCreds;
        private Image _imageLicense;
        /// <summary>
        /// Starts empty and is replaced only by a non-null list passed to UpdateHostImages.
        /// </summary>
        private List<LicenseFeature> _licensedFeatures = new List<LicenseFeature>();
        #endregion

        #region Properties
        public Guid ID { get; set; }

        [ColumnHeaderAttribute("VirtualCenter", (int)ColumnIndex.Vc, 100, Infragistics.Win.HAlign.Left)]
        public string Vc { get; internal set; }

        public Image HostImage
        {
            get {

                // A disconnected host gets the error icon and every other state gets the normal
                // host icon; the credential overlays are drawn on top of this choice.
                if (HostStateType == HostConnectionStateTypes.Disconnected)
                {
                    return Properties.Resources.HostError16x16;
                }

                return Properties.Resources.EsxHost16x16; }
        }

        [ColumnHeaderAttribute("HostName", (int)ColumnIndex.Host, 100, Infragistics.Win.HAlign.Left)]
        public string HostName { get; set; }

        [ColumnHeaderAttribute(columnIsChecked, (int)ColumnIndex.IsChecked, 10, Infragistics.Win.HAlign.Left)]
        public bool IsChecked { get; set; }

        public string Status { get; set; }

        [ColumnHeaderAttribute("",(int)ColumnIndex.StatusImage,16,Infragistics.Win.HAlign.Left)]
        public string StatusImage { get; set; }

        internal bool HasCredential
        {
            get { return (this.NodeDTO != null); }
        }

        internal bool HasVcCreds
        {
            get
            {
                // Only the empty string counts as no VirtualCenter, so a null Vc reads as having
                // one.
                return this.Vc != string.Empty;
            }
        }

        internal void UpdateHostImages(List<LicenseFeature> licensedFeatures)
        {
            // Set up the licensed features

            if (licensedFeatures != null)
            {
                // A null argument keeps the previously stored features rather than clearing them.
                _licensedFeatures = licensedFeatures;
            }

            _imageCreds = Properties.Resources.Blank16x16;
            _imageLicense = null;

            // Credential overlay: with no credential and no VC the image is blank, with a VC only
            // the VirtualCenter badge is drawn on HostImage, and with a host credential the
            // credentials badge is drawn whether or not a VC is set.
            if (!this.HasCredential && !this.HasVcCreds)
            {
                _imageCreds = Properties.Resources.Blank16x16;
            }
            else if (!this.HasCredential && this.HasVcCreds)
            {
                _imageCreds = UIHelpers.OverlayImage(this.HostImage, Properties.Resources.VirtualCenterOverlay10x10);
            }
            else if (HasCredential)
            {
                _imageCreds = UIHelpers.OverlayImage(this.HostImage, Properties.Resources.CredentialsOverlay10x10);
            }

            //Make sure we have one backup license show the license and not the esx icon

            //if any of the features are licensed then show overlay
            if (_licensedFeatures != null && _licensedFeatures.Count > 0)
            {
                // The license icon is picked by feature count first: three gives the backup VM
                // icon and two gives the backup and replication icon. Any other count is decided
                // by the first feature alone; for example, a single AdvancedEdition feature gives
                // ReplicationLicense16x16, and an unmatched type leaves the image null.
                if (_licensedFeatures.Count == 3)
                {
                    _imageLicense = Properties.Resources.BackupVirtualMachine16x16;
                }
                else if (_licensedFeatures.Count == 2)
                {
                    _imageLicense = Properties.Resources.BackupReplicationLicense16x16;
                }
                else if (_licensedFeatures[0].Feature == FeatureTypes.BaseEdition)
                {
                    _imageLicense = Properties.Resources.BackupLicense16x16;
                }
                else if (_licensedFeatures[0].Feature == FeatureTypes.AdvancedEdition)
                {
                    _imageLicense = Properties.Resources.ReplicationLicense16x16;
                }
                else if (_licensedFeatures[0].Feature == FeatureTypes.BackUpVm)
                {
                    _imageLicense = Properties.Resources.BackupLicense16x16;
                }
            }
        }

        public Image HostCredsImage
        {
            get { return _imageCreds; }
        }

        public Image HostLicenseImage
        {
            get { return _imageLicense; }
        }

        internal HostConnectionStateTypes HostStateType { get; set; }

        internal CredStatus CurrentStatus { get; set; }

        internal SshCredentialsDTO Credentials
        {
            // Null when the host has no NodeDTO.
            get { return this.HasCredential ? this.NodeDTO.SshCredentials : null; }
        } 

        #endregion

        #region constructors

        public HostCredentialItem(Guid id,string vc, string hostName,HostConnectionDTO hostDTO)
        {
            ID = id;
            Vc = vc;
            HostName = hostName;
            NodeDTO = hostDTO;
            CurrentStatus = CredStatus.Idle;
            // A host created with a DTO starts as Completed with the credentialed status text;
            // otherwise it stays Idle and Status is left unset.
            if (this.HasCredential)
            {
                Status = ixleVanCommonStrings.Credentialed;
                CurrentStatus = CredStatus.Completed;
            }
            IsChecked = false;
        }

        public override string InventoryName
        {
            get { return HostName; }
        }
        #endregion
    }
}
