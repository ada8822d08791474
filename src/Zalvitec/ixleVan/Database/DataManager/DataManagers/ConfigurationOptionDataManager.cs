/*
 * Maps the application's configuration settings between a business object split into sections
 * (resources, timeout, general, email, catalog, Linux file-level restore) and a flat list of
 * name/value rows in the database. Save flattens every section into one string row per setting.
 * Inside one transaction it empties the table and writes the full list, then rebuilds the business
 * object from those same rows. Get reads all rows and rebuilds the sections. Row names come from
 * the private enum, so both directions must list the same keys, while GetDBVersionNumber reads a
 * single row by name outside that mapping.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Zalvitec.Common.Exceptions;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Database.DataManager.Interface;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    internal class ConfigurationOptionDataManager : DataManager, IConfigurationOptionDataManager
    {
        /// <summary>
        /// Each member's ToString() is the exact Name stored in a row, and Find compares names
        /// case-sensitively. Renaming or re-casing a member therefore changes the key and leaves
        /// rows already stored under the old name unread. There are 18 members, and
        /// TranslateFromBizToDb writes one row for each of them.
        /// </summary>
        private enum ConfigurationConstants
        {
            NumberTasksIxleVan,
            NumberTasksLUN,
            NumberTasksHost,
            NumberTasksRepository,
            NumberTasksLocal,
            NumberTasksVA,
            TaskTimeout,
            MinimumSpaceHost,
            FirstTimeRun,
            FirstTimeRunNewFeatures,
            SMTPServer,
            Port,
            FromEmail,
            CatalogEnabled,
            LinuxVaHost,
            VzvaVersion,
            LimitEmailNotifications,
            LastCrashNotification
        } ;

        public ConfigurationOptionDataManager(SqlDatabase ixleVanMainDatabase) : base(ixleVanMainDatabase)
        {
        }

        /// <summary>
        /// Writes the whole configuration at once; a single setting cannot be saved alone because
        /// the table is cleared first. The caller's DTO must have all six sections set, and on
        /// success its sections are replaced with new objects read back from the saved strings.
        /// </summary>
        public void Save(ConfigOptionsDTO bizDTO)
        {
            using (ConfigurationOptionSqlDAO psql = new ConfigurationOptionSqlDAO())
            {
                List<ConfigurationOptionDTO> dbConfigurationOptionDTOs;
                // Translation happens before the transaction opens, so a missing section or a
                // failed cast throws before anything is deleted.
                TranslateFromBizToDb(bizDTO, out dbConfigurationOptionDTOs);

                //now save all the changes
                try
                {
                    MainDatabase.BeginTransaction();
                    // Both the delete and the insert sit between BeginTransaction and
                    // CommitTransaction, so a failure in either one reaches the rollback below.
                    psql.DeleteAll();
                    psql.Save(dbConfigurationOptionDTOs);
                    MainDatabase.CommitTransaction();
                }
                catch (RollbackTransactionException)
                {
                    throw;
                }
                catch
                {
                    MainDatabase.RollbackTransaction();
                    throw;
                }

                // Runs only after a successful commit. Because the DTO is rebuilt from the saved
                // strings, the caller sees round-tripped values; for example,
                // LastCrashNotification loses its fractional seconds because the "G" format stores
                // only whole seconds.
                TranslateFromDbToBiz(dbConfigurationOptionDTOs, bizDTO);
            }
        }

        /// <summary>
        /// Returns null only when the DAO returns null. An empty list instead yields a DTO whose
        /// numeric settings are 0, flags false, strings null and crash time null, because Find
        /// returns null for every missing key.
        /// </summary>
        public ConfigOptionsDTO Get()
        {
            using (ConfigurationOptionSqlDAO psql = new ConfigurationOptionSqlDAO())
            {
                List<ConfigurationOptionDTO> objectList = psql.SelectAll();
                if (objectList == null)
                    return null;

                ConfigOptionsDTO baseDTO = new ConfigOptionsDTO();
                TranslateFromDbToBiz(objectList, baseDTO);
                return baseDTO;
            }
        }

        /// <summary>
        /// Returns version 0.0 when no row named LastUpgradedVersion exists; this name is looked up
        /// directly here rather than through the enum mapping.
        /// </summary>
        public Version GetDBVersionNumber()
        {
            Version version = new Version("0.0");

            using (ConfigurationOptionSqlDAO psql = new ConfigurationOptionSqlDAO())
            {
            	ConfigurationOptionDTO data = psql.SelectByName("LastUpgradedVersion");
            	if (data == null)
            	{
            		return version;
            	}
            	// The stored text must be a version string with two to four numeric parts; for
            	// example, "3.5.1" gives Major 3, Minor 5, Build 1. A null, one-part or
            	// non-numeric value makes the Version constructor throw.
            	Version dbVersionNumber = new Version(data.Value);
            	return dbVersionNumber;
            }
        }

        #region Private Methods

        /// <summary>
        /// Creates a fresh object for every section and registers it with SetDTO before filling it,
        /// replacing any section the target already held. Missing keys fall back through the
        /// Convert calls: Convert.ToInt32 of null is 0 and Convert.ToBoolean of null is false. A
        /// value that is present but is not a valid number or "True"/"False" throws
        /// FormatException.
        /// </summary>
        private static void TranslateFromDbToBiz(List<ConfigurationOptionDTO> fromDbConfigurationOptionDTOs,
                                          ConfigOptionsDTO toBizConfigOptionsDTO)
        {
            // Resources
            ConfigOptionsResourcesDTO dtoResources = new ConfigOptionsResourcesDTO();
            toBizConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Resources, dtoResources);
            dtoResources.NumberTasksIxleVan =
                Convert.ToInt32(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.NumberTasksIxleVan.ToString()));
            dtoResources.NumberTasksLUN =
                Convert.ToInt32(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.NumberTasksLUN.ToString()));
            dtoResources.NumberTasksHost =
                Convert.ToInt32(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.NumberTasksHost.ToString()));
            dtoResources.NumberTasksRepository =
                Convert.ToInt32(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.NumberTasksRepository.ToString()));
            dtoResources.NumberTasksLocal =
                Convert.ToInt32(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.NumberTasksLocal.ToString()));
            dtoResources.NumberTasksVA =
                Convert.ToInt32(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.NumberTasksVA.ToString()));

            // Tasks Timeout
            ConfigOptionsTimeoutDTO dtoTimeout = new ConfigOptionsTimeoutDTO();
            toBizConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Timeout, dtoTimeout);
            dtoTimeout.TaskTimeout =
                Convert.ToInt32(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.TaskTimeout.ToString()));

            // General
            ConfigOptionsGeneralDTO dtoGeneral = new ConfigOptionsGeneralDTO();
            toBizConfigOptionsDTO.SetDTO(ConfigOptionsTypes.General, dtoGeneral);

            // TranslateFromBizToDb stores this value as an invariant-culture "G" string
            // (MM/dd/yyyy HH:mm:ss), and it is parsed here with the same invariant culture, so the
            // result does not depend on the server's regional settings. An empty or unparsable
            // string leaves the value null instead of throwing.
            var dtString = Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.LastCrashNotification.ToString());
            DateTime? result = null;
            DateTime dt;
            if (!string.IsNullOrEmpty(dtString) && DateTime.TryParse(dtString, new CultureInfo(""), DateTimeStyles.None, out dt))
            {
                result = dt;
            }
            dtoGeneral.LastCrashNotification = result;
            dtoGeneral.MinimumSpaceHost =
                Convert.ToInt32(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.MinimumSpaceHost.ToString()));
            dtoGeneral.FirstTimeRun =
                Convert.ToBoolean(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.FirstTimeRun.ToString()));
            dtoGeneral.FirstTimeRunNewFeatures =
                Convert.ToBoolean(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.FirstTimeRunNewFeatures.ToString()));
            // String settings are copied as stored, and a missing row gives null.
            dtoGeneral.VzvaVersion = Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.VzvaVersion.ToString());

            // Email
            ConfigOptionsEmailDTO dtoEmail = new ConfigOptionsEmailDTO();
            toBizConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Email, dtoEmail);
            dtoEmail.SMTPServer = Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.SMTPServer.ToString());
            dtoEmail.Port = Convert.ToInt32(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.Port.ToString()));
            dtoEmail.FromEmail = Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.FromEmail.ToString());
            dtoEmail.LimitEmailNotifications =
                Convert.ToBoolean(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.LimitEmailNotifications.ToString()));

            // Catalog
            ConfigOptionsCatalogDTO dtoCatalog = new ConfigOptionsCatalogDTO();
            toBizConfigOptionsDTO.SetDTO(ConfigOptionsTypes.Catalog, dtoCatalog);
            // Parsed with a case-insensitive regex instead of Convert.ToBoolean. A missing row
            // (null turned into an empty string) gives false instead of throwing, while "true",
            // "TRUE" or any text containing "true" gives true.
            dtoCatalog.CatalogEnabled =
                Regex.IsMatch(Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.CatalogEnabled.ToString()) ?? string.Empty, "True",
                RegexOptions.IgnoreCase);

            //FLR
            ConfigOptionsLinuxFLRDTO flrDTO = new ConfigOptionsLinuxFLRDTO();
            toBizConfigOptionsDTO.SetDTO(ConfigOptionsTypes.LinuxFileLevelRestore, flrDTO);
            // The LinuxVaHost row feeds the VirtualApplianceUUID property; because the key and the
            // property have different names, match them by this line when renaming either one.
            flrDTO.VirtualApplianceUUID = Find(fromDbConfigurationOptionDTOs, ConfigurationConstants.LinuxVaHost.ToString());            
        }

        /// <summary>
        /// Returns the Value of the first row whose Name equals the key exactly (ordinal and
        /// case-sensitive), or null when no row matches; with duplicate names, later rows are
        /// ignored.
        /// </summary>
        private static string Find(List<ConfigurationOptionDTO> dbConfigurationOptionDTOs, string key)
        {
            ConfigurationOptionDTO dto = dbConfigurationOptionDTOs.Find(x => x.Name.Equals(key));
            if (dto != null)
            {
                return dto.Value;
            }
            return null;
        }

        /// <summary>
        /// Produces exactly one row per enum member, 18 in all, in a fixed order. Each section is
        /// fetched with GetDTO and cast to its concrete type, so a section that is absent or of
        /// another type throws. Numbers and flags are written with ToString, giving for example "4"
        /// and "True", the forms that Convert and the regex read back.
        /// </summary>
        private static void TranslateFromBizToDb(ConfigOptionsDTO fromBizConfigOptionsDTO,
                                          out List<ConfigurationOptionDTO> toDbConfigurationOptionDTOs)
        {
            toDbConfigurationOptionDTOs = new List<ConfigurationOptionDTO>();

            // Resources
            ConfigOptionsResourcesDTO dtoResources = (ConfigOptionsResourcesDTO)fromBizConfigOptionsDTO.GetDTO(ConfigOptionsTypes.Resources);
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.NumberTasksIxleVan.ToString(),
                                                                       dtoResources.NumberTasksIxleVan.ToString()));
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.NumberTasksLUN.ToString(),
                                                                       dtoResources.NumberTasksLUN.ToString()));
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.NumberTasksHost.ToString(),
                                                                       dtoResources.NumberTasksHost.ToString()));
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.NumberTasksRepository.ToString(),
                                                                       dtoResources.NumberTasksRepository.ToString()));
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.NumberTasksLocal.ToString(),
                                                                       dtoResources.NumberTasksLocal.ToString()));
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.NumberTasksVA.ToString(),
                                                                       dtoResources.NumberTasksVA.ToString()));

            // Tasks Timeout
            ConfigOptionsTimeoutDTO dtoTimeout = (ConfigOptionsTimeoutDTO)fromBizConfigOptionsDTO.GetDTO(ConfigOptionsTypes.Timeout);
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.TaskTimeout.ToString(),
                                                                       dtoTimeout.TaskTimeout.ToString()));

            // General
            ConfigOptionsGeneralDTO dtoGeneral = (ConfigOptionsGeneralDTO)fromBizConfigOptionsDTO.GetDTO(ConfigOptionsTypes.General);

            // A null timestamp is stored as an empty string, which TranslateFromDbToBiz turns back
            // into null.
            var lastCrashImport = dtoGeneral.LastCrashNotification != null ? dtoGeneral.LastCrashNotification.Value.ToString("G", new CultureInfo("")) : String.Empty;

            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.LastCrashNotification.ToString(),
                                                                       lastCrashImport));
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.MinimumSpaceHost.ToString(),
                                                                       dtoGeneral.MinimumSpaceHost.ToString()));
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.FirstTimeRun.ToString(),
                                                                       dtoGeneral.FirstTimeRun.ToString()));
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.FirstTimeRunNewFeatures.ToString(),
                                                                       dtoGeneral.FirstTimeRunNewFeatures.ToString()));
            // String settings are stored as they are, null included.
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.VzvaVersion.ToString(),
                                                                       dtoGeneral.VzvaVersion));

            // Email
            ConfigOptionsEmailDTO dtoEmail = (ConfigOptionsEmailDTO)fromBizConfigOptionsDTO.GetDTO(ConfigOptionsTypes.Email);
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.SMTPServer.ToString(),
                                                                       dtoEmail.SMTPServer));
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.Port.ToString(),
                                                                       dtoEmail.Port.ToString()));
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.FromEmail.ToString(),
                                                                       dtoEmail.FromEmail));
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.LimitEmailNotifications.ToString(),
                                                                       dtoEmail.LimitEmailNotifications.ToString()));

            // Catalog
            ConfigOptionsCatalogDTO dtoCatalog = (ConfigOptionsCatalogDTO)fromBizConfigOptionsDTO.GetDTO(ConfigOptionsTypes.Catalog);
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.CatalogEnabled.ToString(),
                                                                       dtoCatalog.CatalogEnabled.ToString()));

            // FLR
            ConfigOptionsLinuxFLRDTO flrDTO = (ConfigOptionsLinuxFLRDTO)fromBizConfigOptionsDTO.GetDTO(ConfigOptionsTypes.LinuxFileLevelRestore);
            toDbConfigurationOptionDTOs.Add(new ConfigurationOptionDTO(1,
                                                                       ConfigurationConstants.LinuxVaHost.ToString(),
                                                                       flrDTO.VirtualApplianceUUID));
            //mark all of the objects as being new
            foreach (ConfigurationOptionDTO dbConfigurationOptionDTO in toDbConfigurationOptionDTOs)
            {
                dbConfigurationOptionDTO.MarkNew();
            }
        }

        #endregion Private Methods
    }
}
