/*
 * Fetches the licenses property of the LicenseManager with no traversal specs, and maps each
 * returned object to a LicenseManagerDTO.
 */
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using System.Linq;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class LicenseManagerQueryBuilder : QueryBuilder
    {
        #region Fields
        private const string QUERY_NAME = "License Manager Query";
        #endregion

        #region Properties

        #endregion

        #region Constructors
        internal LicenseManagerQueryBuilder(WebServiceConnectionDTO connectionInfo)
            : base(QUERY_NAME, connectionInfo)
        {
        }

        internal LicenseManagerQueryBuilder(WebServiceConnectionDTO connectionInfo, string version)
            : base(QUERY_NAME, connectionInfo, version)
        {

        }

        internal LicenseManagerQueryBuilder(WebServiceConnectionDTO connectionInfo, VimVersion version)
            : base(QUERY_NAME, connectionInfo, version)
        {

        }
        #endregion

        #region Methods

        internal override void BuildTraversalSpec()
        {
        }

        internal override void BuildPropertySpec()
        {
            AddPropertySpec("LicenseManager", new string[] {"licenses"});
        }

        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
               // The cast uses as, so an item that does not translate to a LicenseManagerDTO
               // becomes a null entry rather than being dropped. The array keeps the same length
               // as content.
               return  content.Select(ObjectContentTranslator.TranslateToVirtualizationDTO)
                    .Select(dto => dto as LicenseManagerDTO).ToArray();
        }
        #endregion
    }
}
