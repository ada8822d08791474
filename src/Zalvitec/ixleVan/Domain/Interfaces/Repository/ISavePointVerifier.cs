/*
 * Declares an internal verifier contract that binds one repository and one savepoint business
 * entity. Verify checks that pair and reports the outcome as a SavePointVerificationResults
 * object.
 */
#region using references.

using Zalvitec.ixleVan.Domain.Repositories.Verification;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Domain.Inventory;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.Xml.XPath;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade;

#endregion

namespace Zalvitec.ixleVan.Domain.Interfaces.Repository
{
    internal interface ISavePointVerifier
    {
        IRepositoryBE Repository { get; }
        ISavePointBE Savepoint { get; }
        /// <summary>
        /// The outcome comes back as a results object, so a caller reads the verification result
        /// from the return value, not from the Repository or Savepoint properties.
        /// </summary>
        SavePointVerificationResults Verify();
    }
}
