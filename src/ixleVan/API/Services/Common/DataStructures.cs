/*
 * Configuration data contracts: ConfigOptions is an in-memory registry that holds at most one
 * options object per ConfigOptionsTypes key, and the subclasses of ConfigOptionsBase each carry
 * one settings group (catalog, database, email, general, license, Linux FLR, resources, timeout).
 * Callers store a group with SetDTO and read it back with GetDTO, casting to the subclass they
 * expect. ConfigOptionsAddressBook is a separate name and email pair.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ixleVan.API.Services.Common.Enumerations;

namespace ixleVan.API.Services.Common {
    [DataContract]
    public class ConfigOptions {
        /// <summary>
        /// Only members marked DataMember are written by the data contract serializer, so these
        /// stored entries are not part of a serialized ConfigOptions; only Id is.
        /// </summary>
        private readonly Dictionary<ConfigOptionsTypes, ConfigOptionsBase> _optionsDTOs =
            new Dictionary<ConfigOptionsTypes, ConfigOptionsBase>();

        /// <summary>
        /// Returns null both when the key was never set and when null was stored for it, so callers
        /// cannot tell those two cases apart.
        /// </summary>
        public ConfigOptionsBase GetDTO(ConfigOptionsTypes key) {
            if (_optionsDTOs.ContainsKey(key)) {
                return _optionsDTOs[key];
            }

            return null;
        }

        /// <summary>
        /// Overwrites an existing entry instead of calling Add for it, since Add throws on a
        /// duplicate key; a second SetDTO for the same key replaces the first value.
        /// </summary>
        public void SetDTO(ConfigOptionsTypes key, ConfigOptionsBase dto) {
            if (_optionsDTOs.ContainsKey(key)) {
                _optionsDTOs[key] = dto;
                return;
            }

            _optionsDTOs.Add(key, dto);
        }

        /// <summary>
        /// Clears every stored group; GetDTO returns null for all keys afterwards.
        /// </summary>
        public void Reset() {
            _optionsDTOs.Clear();
        }

        [DataMember]
        public string Id { get; set; }
    }

    [DataContract]
    public class ConfigOptionsAddressBook {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Email { get; set; }

        /// <summary>
        /// The explicit empty constructor keeps parameterless construction available, which
        /// declaring the two-argument one would otherwise remove; the same pattern repeats in the
        /// subclasses below.
        /// </summary>
        public ConfigOptionsAddressBook() {
        }

        public ConfigOptionsAddressBook(string name, string email) {
            Name = name;
            Email = email;
        }

        [DataMember]
        public string Id { get; set; }
    }

    /// <summary>
    /// KnownType lists the types the data contract serializer accepts where ConfigOptionsBase is
    /// declared, such as a ConfigOptionsBase value inside a message; a derived type absent from
    /// this list cannot be serialized in that position.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ConfigOptionsResources))]
    [KnownType(typeof(ConfigOptionsAddressBook))]
    [KnownType(typeof(ConfigOptionsCatalog))]
    [KnownType(typeof(ConfigOptionsDatabase))]
    [KnownType(typeof(ConfigOptionsEmail))]
    [KnownType(typeof(ConfigOptionsGeneral))]
    [KnownType(typeof(ConfigOptionsLicense))]
    [KnownType(typeof(ConfigOptionsLinuxFLR))]
    [KnownType(typeof(ConfigOptionsTimeout))]
    public class ConfigOptionsBase {
        /// <summary>
        /// None of the subclass constructors here set this; it keeps the enum's default unless a
        /// caller assigns it.
        /// </summary>
        [DataMember]
        public ConfigOptionsTypes ConfigOptionsType { get; set; }

        [DataMember]
        public string Id { get; set; }
    }

    [DataContract]
    public class ConfigOptionsCatalog : ConfigOptionsBase {
        [DataMember]
        public bool CatalogEnabled { get; set; }

        public ConfigOptionsCatalog() {
        }

        public ConfigOptionsCatalog(bool enabled) {
            CatalogEnabled = enabled;
        }
    }

    [DataContract]
    public class ConfigOptionsDatabase : ConfigOptionsBase {
        [DataMember]
        public string Server { get; set; }

        [DataMember]
        public string User { get; set; }
    }

    [DataContract]
    public class ConfigOptionsEmail : ConfigOptionsBase {
        [DataMember]
        public string SMTPServer { get; set; }

        [DataMember]
        public int Port { get; set; }

        [DataMember]
        public string FromEmail { get; set; }

        [DataMember]
        public bool LimitEmailNotifications { get; set; }

        public ConfigOptionsEmail() {
        }

        public ConfigOptionsEmail(string server, int port, string fromEmail, bool limitEmailNotifications) {
            SMTPServer = server;
            Port = port;
            FromEmail = fromEmail;
            LimitEmailNotifications = limitEmailNotifications;
        }
    }

    [DataContract]
    public class ConfigOptionsGeneral : ConfigOptionsBase {
        [DataMember]
        public int MinimumSpaceHost { get; set; }

        [DataMember]
        public bool FirstTimeRun { get; set; }

        public ConfigOptionsGeneral() {
        }

        /// <summary>
        /// Leaves FirstTimeRun false.
        /// </summary>
        public ConfigOptionsGeneral(int minSpace) {
            MinimumSpaceHost = minSpace;
        }
    }

    [DataContract]
    public class ConfigOptionsLicense : ConfigOptionsBase {
        [DataMember]
        public int NumberLicenses { get; set; }

        [DataMember]
        public int NumberCPUSockets { get; set; }

        [DataMember]
        public int NumberLicensesAvailable { get; set; }

        public ConfigOptionsLicense() {
        }

        /// <summary>
        /// Stores the three counts as given, in the order licenses, sockets, available.
        /// </summary>
        public ConfigOptionsLicense(int licenses, int sockets, int availableLicenses) {
            NumberLicenses = licenses;
            NumberCPUSockets = sockets;
            NumberLicensesAvailable = availableLicenses;
        }
    }

    [DataContract]
    public class ConfigOptionsLinuxFLR : ConfigOptionsBase {
        [DataMember]
        public string VirtualApplianceUUID { get; set; }

        public ConfigOptionsLinuxFLR() {
        }

        public ConfigOptionsLinuxFLR(string virtualApplianceUUID) {
            VirtualApplianceUUID = virtualApplianceUUID;
        }
    }

    [DataContract]
    public class ConfigOptionsResources : ConfigOptionsBase {
        [DataMember]
        public int NumberTasksIxleVan { get; set; }

        [DataMember]
        public int NumberTasksLUN { get; set; }

        [DataMember]
        public int NumberTasksHost { get; set; }

        [DataMember]
        public int NumberTasksRepository { get; set; }

        [DataMember]
        public int NumberTasksLocal { get; set; }

        [DataMember]
        public int NumberTasksVA { get; set; }

        public ConfigOptionsResources() {
        }

        /// <summary>
        /// Arguments map in order to the IxleVan, LUN, Host, Repository, Local and VA task counts.
        /// </summary>
        public ConfigOptionsResources(int tasksIxleVan, int tasksLUN, int tasksHost, int tasksRepository, int tasksLocal,
                                      int tasksVA) {
            NumberTasksIxleVan = tasksIxleVan;
            NumberTasksLUN = tasksLUN;
            NumberTasksHost = tasksHost;
            NumberTasksRepository = tasksRepository;
            NumberTasksLocal = tasksLocal;
            NumberTasksVA = tasksVA;
        }
    }

    [DataContract]
    public class ConfigOptionsTimeout : ConfigOptionsBase {
        [DataMember]
        public int TaskTimeout { get; set; }

        public ConfigOptionsTimeout() {
        }

        public ConfigOptionsTimeout(int timeout) {
            TaskTimeout = timeout;
        }
    }
}
