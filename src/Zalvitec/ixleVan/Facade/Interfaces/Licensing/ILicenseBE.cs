using System;
using System.Collections.Generic;
using System.ComponentModel;
using Zalvitec.Common.Domain;
using Zalvitec.Licensing;
using Zalvitec.ixleVan.Facade.Licensing;

namespace Zalvitec.ixleVan.Facade.Interfaces.Licensing
{
    public interface ILicenseBE : IBusinessEntity<LicenseDTO>
    {
        ZalvitecixleVanLicense License { get; }

        /// <summary>
        /// Gets or sets the dictionary of hosts containing the number of CPU sockets for that host that were licensed using this license file.
        /// Entry is -1 for infinite
        /// </summary>
        /// <value>The hosts.</value>
        Dictionary<string, Int32> Hosts { get; set; }

        Type DTOType { get; }

        bool IsEmpty { get; }

        /// <summary>
        /// Hosts is a plain Dictionary, which is not thread-safe on its own. This gives callers an
        /// object to lock on around shared access.
        /// </summary>
        object SyncRoot { get; }

        LicenseDTO GetDTOCopy();

        void MarkToBeDeleted();
    }

    /// <summary>
    /// A license entity can be built either from an existing DTO or from a raw license byte blob.
    /// </summary>
    public interface ILicenseFactory
    {
        ILicenseBE CreateNewLicenseBE(LicenseDTO licenseDTO);
        ILicenseBE CreateNewLicenseBE(Byte[] licenseBlob);
    }
}
