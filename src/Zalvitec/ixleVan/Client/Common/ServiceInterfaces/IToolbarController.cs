/*
 * Supplies the toolbar buttons for a given active group name.
 */
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Client.Common.ServiceInterfaces
{
    public interface IToolbarController
    {
        List<TbButton> GetToolbarButtons(string ActiveGroup);
    }
}
