/*
 * Grid row for a candidate target host in the replication wizard. The constructor stores the host
 * DTO, license features and connection DTOs, and builds the version text from the host's product
 * line. The column properties feed the visible grid. IsEmphasized flags hosts whose major version
 * is 4 or later, and IsMatch decides whether this host is the one a saved replication template
 * points at.
 */
using System;
using System.Drawing;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Client.JobWizardModule.Properties;
using Zalvitec.ixleVan.Facade.DTO;
using Infragistics.Win;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Licensing;
using System.Collections.Generic;

using Zalvitec.Windows.Forms.Controls;


namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters
{
    public class ReplSelectTargetHostListItem
    {
        /// <summary>
        /// COLUMN_HOST_NAME, COLUMN_HOST_VERSION, COLUMN_NOTES and COLUMN_VALID_HOST equal names of
        /// properties on this class.
        /// </summary>
        public const string COLUMN_ESX4 = "ESX4";
        public const string COLUMN_HOST_ICON = "HostImage";
        public const string COLUMN_HOST_NAME = "HostName";
        public const string COLUMN_HOST_VERSION = "HostVersion";
        public const string COLUMN_LICENCED_ICON = "HostLicenseImage";
        public const string COLUMN_LICENSED = "HostIsLicensed";
        public const string COLUMN_NOTES = "Notes";
        public const string COLUMN_VALID_HOST = "IsValidHost";

        public const string EsxiHostType = "embeddedEsx";
        public const string ESXi = "ESXi ";
        public const string ESX = "ESX ";

        public ReplSelectTargetHostListItem(HostSystemNodeDTO hostSystemNodeDTO, 
            List<LicenseFeature> licensedFeatures, WebServiceConnectionDTO connection,
            VcConnectionDTO vcConnection, HostConnectionDTO hostConnection)
        {
            Host = hostSystemNodeDTO;
            HostName = hostSystemNodeDTO.Name;
            LicensedFeatures = licensedFeatures;
            // Only the exact product line "embeddedEsx" gets the ESXi prefix: version 5.0.0
            // becomes "ESXi 5.0.0", and any other product line gives "ESX 5.0.0".
            if (hostSystemNodeDTO.ProductLineId == EsxiHostType)
            {
                HostVersion = ESXi + hostSystemNodeDTO.Version;   
            }
            else
            {
                HostVersion = ESX + hostSystemNodeDTO.Version;
            }
            Connection = connection;
            VcConnection = vcConnection;
            HostConnection = hostConnection;
        }

        #region Properties

        [ColumnHeader("", 1, HAlign.Center)]
        public Image HostImage
        {
            get
            {
                return Properties.Resources.EsxHost16x16;
            }
        }

        [ColumnHeader("Host Name", 2, HAlign.Left)]
        public string HostName
        {
            get; set;
        }

        [ColumnHeader("Host Version", 3, HAlign.Left)]
        public string HostVersion
        {
            get; set;
        }

        [ColumnHeader("Notes", 4, HAlign.Left)]
        public string Notes
        {
            get; set;
        }

        public bool IsValidHost { get; set; }

        public bool IsEmphasized
        {
            // Host.Version must parse as a System.Version, which needs at least two dot-separated
            // numbers. "4.1.0" gives major 4 and returns true, "3.5" returns false, and a single
            // number such as "4" throws.
            get { return new Version(Host.Version).Major >= 4; }
        }

        #endregion

        #region Not shown elements
        public WebServiceConnectionDTO Connection { get; set; }
        public HostConnectionDTO HostConnection { get; set; }
        public VcConnectionDTO VcConnection { get; set; }
        public HostSystemNodeDTO Host { get; set; }
        public List<LicenseFeature> LicensedFeatures { get; set; }
        #endregion

        /// <summary>
        /// A null template never matches. When the template has a target MoRef id and either this
        /// row's connection is a vCenter connection or the template's target connection id is
        /// Guid.Empty, the hosts are compared by MoRef id. Otherwise the match is decided by
        /// connection id alone.
        /// </summary>
        public bool IsMatch(ReplicationJobTemplateDTO replicationJobTemplateDTO)
        {
            if (replicationJobTemplateDTO == null)
            {
                return false;
            }

            if (replicationJobTemplateDTO.TargetHostMoRefId != null)
            {
                //if the TargetHost is a VC connection no need for esx login return match based on MOR ID
                if((Connection is VcConnectionDTO) || replicationJobTemplateDTO.TargetHostConnectionId==Guid.Empty)
                {
                    return Host.VirtualizationObjectRefID == replicationJobTemplateDTO.TargetHostMoRefId;
                }
            }

            return (Connection.ID == replicationJobTemplateDTO.TargetHostConnectionId);
        }
    }
}
