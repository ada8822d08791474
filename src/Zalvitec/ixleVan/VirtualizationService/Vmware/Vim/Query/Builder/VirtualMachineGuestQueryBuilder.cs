/*
 * Requests the "guest" property of every VirtualMachine object and wraps each returned value as
 * the Tag of a VirtualMachineConfigDTO. No traversal spec is added, and BuildResult accepts the
 * result object types of four API versions.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Vmware.Vim20;
using dto = Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class VirtualMachineGuestQueryBuilder : QueryBuilder
    {
        private const string QUERY_NAME = "Virtual Machine Guest Query";

        internal VirtualMachineGuestQueryBuilder(WebServiceConnectionDTO connectionInfo, VimVersion vimVersion)
            : base(QUERY_NAME, connectionInfo, vimVersion)
        {
        }

        /// <summary>
        /// Left empty because this query adds no traversal specs, only the property spec below.
        /// </summary>
        internal override void BuildTraversalSpec()
        {
        }

        internal override void BuildPropertySpec()
        {
            AddPropertySpec("VirtualMachine", "guest");
        }

        internal override dto.VirtualizationDTO[] BuildResult(object[] content)
        {
            List<VirtualizationDTO> configs = new List<VirtualizationDTO>();

            foreach (object obj in content)
            {
                VirtualMachineConfigDTO config = new VirtualMachineConfigDTO();

                // The unqualified ObjectContent and the three fully qualified types are distinct
                // per-version classes, so each needs its own branch even though the body is the
                // same.
                if (obj is ObjectContent)
                {
                    ObjectContent objectContent = obj as ObjectContent;
                    config.Tag = objectContent.propSet[0].val;
                }
                else if (obj is Zalvitec.Vmware.Vim25.ObjectContent)
                {
                    Zalvitec.Vmware.Vim25.ObjectContent objectContent = obj as Zalvitec.Vmware.Vim25.ObjectContent;
                    config.Tag = objectContent.propSet[0].val;
                }
                else if (obj is Zalvitec.Vmware.Vim40.ObjectContent)
                {
                    Zalvitec.Vmware.Vim40.ObjectContent objectContent = obj as Zalvitec.Vmware.Vim40.ObjectContent;
                    config.Tag = objectContent.propSet[0].val;
                }
                else if (obj is Zalvitec.Vmware.Vim50.ObjectContent)
                {
                    Zalvitec.Vmware.Vim50.ObjectContent objectContent = obj as Zalvitec.Vmware.Vim50.ObjectContent;
                    config.Tag = objectContent.propSet[0].val;
                }

                // An item of none of the four types, or one whose first property value is null,
                // leaves Tag null and is skipped, so the result can be shorter than content.
                if (config.Tag != null)
                {
                    configs.Add(config);
                }
            }

            return configs.ToArray();
        }
    }
}
