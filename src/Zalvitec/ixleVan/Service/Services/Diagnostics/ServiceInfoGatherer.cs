/*
 * Builds diagnostic strings about the running service: the version and folder of the assembly
 * containing this code, the server, database and authentication mode of the main database
 * connection, and text dumps from the licensing, configuration-options and virtual-appliance
 * services. Every method is static and stands alone, keeping no state between calls. The
 * service-backed methods take their service as a parameter. Their multi-row results start with a
 * newline and are built through Helpers.ToRows.
 */
using System;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Data.SqlClient;
using Zalvitec.Common.Utilities;
using System.IO;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO;
using System.ServiceModel;

namespace Zalvitec.ixleVan.Service.Services.Diagnostics
{
    public class ServiceInfoGatherer
    {
        /// <summary>
        /// Uses the assembly that contains this class, not the process entry assembly, so the
        /// version reported is this library's build.
        /// </summary>
        public static string GetRangerVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Returns the folder of that same assembly's file on disk.
        /// </summary>
        public static string GetInstallDirectory()
        {
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
        }

        /// <summary>
        /// The three Db getters read the shared IxlevanDatabase.MainConnectionString, so each
        /// returns whatever main connection it holds at the moment of the call.
        /// </summary>
        public static string GetDbLocation()
        {
            return IxlevanDatabase.MainConnectionString.Server;
        }

        public static string GetDbName()
        {
            return IxlevanDatabase.MainConnectionString.Database;
        }

        public static string GetDbAuthenticationMode()
        {
            return IxlevanDatabase.MainConnectionString.Mode.ToString();
        }

        public static string GetLicenseInfo(ILicensingService licensingService)
        {
            StringBuilder licenseInfo = new StringBuilder();
            licenseInfo.AppendLine();
            licenseInfo.AppendLine("Licensed Features:");
            // Each feature becomes text through its own ToString before the values are joined into
            // rows.
            licenseInfo.AppendLine(Helpers.ToRows(licensingService.GetAllLicenseFeatures().Select(each => each.ToString())));
            return licenseInfo.ToString();
        }

        public static string GetAssemblyInfo()
        {
            // Both sides are compared in lower case, so any letter case of "zalvitec" matches:
            // "Zalvitec.Logging, ..." is kept and "System.Data, ..." is dropped.
            return Environment.NewLine +
                Helpers.ToRows(AppDomain.CurrentDomain.GetAssemblies()
                    .Where(each => each.FullName.ToLower().Contains("zalvitec"))
                    .Select(each => String.Format("{0} Version: {1} CodeBase: {2} Location: {3}",
                        each.FullName,
                        each.GetName().Version.ToString(),
                        each.CodeBase,
                        each.Location)));
        }

        public static string GetConfigOptions(IConfigurationOptionsService configurationOptionsService)
        {
            StringBuilder builder = new StringBuilder(Environment.NewLine);
            // Loops over every ConfigOptionsTypes value and calls the service once for each, so a
            // new enum member adds a line automatically. Each line reads "Type: dto" using the
            // DTO's ToString, and a null DTO prints as nothing after the colon.
            foreach (Facade.Enumerations.ConfigOptionsTypes type in Enum.GetValues(typeof(Facade.Enumerations.ConfigOptionsTypes)))
            {
                ConfigOptionsBaseDTO dto = configurationOptionsService.GetConfigOptionsDTO(type);
                builder.AppendFormat("{0}: {1}", type, dto);
                builder.AppendLine();
            }
            return builder.ToString();
        }

        public static string GetVaConfiguration(IVirtualApplianceService virtualApplianceService)
        {
            // Unlike the other getters, this one also appends a trailing newline after the rows.
            return Environment.NewLine +
                Helpers.ToRows(virtualApplianceService.GetAllVirtualApplianceConfigurations().Select(each => each.ToString()))
                + Environment.NewLine;
        }
    }
}
