/*
 * Formats data returned by the connection, inventory, repository and job services as plain text
 * blocks for the bug report's data section, one object per line using each object's ToString. The
 * inventory tree is the one nested case: it walks each root node's children recursively and
 * indents two spaces per level.
 */
using System;
using System.Linq;
using System.Text;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;

namespace Zalvitec.ixleVan.Service.Services.Diagnostics
{

    /// <summary>
    /// Any information that we would gather from ixleVan (objects that would be returned from various service methods).
    /// </summary>
    public class IxleVanDataInfoGatherer
    {
        /// <summary>
        /// Output is a count line followed by one line per connection. With no connections it is
        /// just the "0 Virtual Center Connections" line and blank lines.
        /// </summary>
        public static string GetVcInfo(IConnectionService connectionService, IInventoryService inventoryService)
        {
            var sb = new StringBuilder();
            var vcConnections = connectionService.GetVirtualCenterConnections();

            sb.AppendLine(vcConnections.Count() + " Virtual Center Connections");
            sb.AppendLine(vcConnections.Select(each => each.ToString()).ToRows());
            sb.AppendLine("");

            return sb.ToString();
        }

        public static string GetHostInfo(IConnectionService connectionService, IInventoryService inventoryService, IVirtualApplianceService virtualApplianceService)
        {
            var sb = new StringBuilder();
            var hostConnections = connectionService.GetHostConnections();

            sb.AppendLine(hostConnections.Count() + " Host Connections");
            sb.AppendLine(connectionService.GetHostConnections()
                .Select(each => each.ToString()).ToRows());
            sb.AppendLine();

            return sb.ToString();
        }

        public static string GetInventoryTree(IInventoryService inventoryService)
        {
            var sb = new StringBuilder();

            sb.AppendLine();

            // Starts from the virtual-centre root nodes only; everything below them is reached
            // through Children.
            sb.AppendLine(inventoryService.GetInventoryByType<VirtualCenterRootNodeDTO>()
                .Select(each => RecursiveToString(each, string.Empty)).ToRows());
            sb.AppendLine();

            return sb.ToString();
        }

        /// <summary>
        /// Each node yields its type name and StringFormat text on its own line, followed by its
        /// children's lines with two more spaces. For a root with one child that has one
        /// grandchild, the indents are 0, 2 and 4 spaces.
        /// </summary>
        private static string RecursiveToString(InventoryNodeDTO each, string indentation)
        {
            return indentation + each.GetType().Name + " " + each.StringFormat() + Environment.NewLine
                   + string.Join(string.Empty, each.Children
                       .Select(child => RecursiveToString(child, indentation + "  ")).ToArray());
        }

        public static string GetRepositoryInfo(IRepositoryService repositoryService)
        {
            var sb = new StringBuilder();

            sb.AppendLine();
            sb.AppendLine(repositoryService.GetAll().Select(each => each.ToString()).ToRows());

            return sb.ToString();
        }

        public static string GetBackupGroup(IJobService jobService)
        {
            // The blank lines before and after keep the listing apart from the "[BackupGroup]:"
            // label that DiagnosticsService puts in front of it.
            return Environment.NewLine + jobService.GetAllBackupGroups().Select(each => each.ToString()).ToRows() + Environment.NewLine;
        }

        public static string GetJobTemplate(IJobService jobService)
        {
            return Environment.NewLine + jobService.GetJobTemplateListings().Select(each => each.ToString()).ToRows() + Environment.NewLine;
        }
    }
}
