/*
 * Holds one process-wide registry of web-service connection DTOs in three dictionaries: VC
 * connections, host connections and physical machine connections, each keyed by the upper-cased
 * Host of the connection. Add, update and remove calls change entries, and readers get them back
 * by ID, as array snapshots, or by connection name. Name lookups first resolve the name to an IP
 * through HostResolver and compare it against each cached entity's Host and HostEntry addresses.
 * If that fails, host and physical machine lookups fall back to matching names from
 * InventoryCache. Each dictionary is guarded by locking on the dictionary itself, while the
 * aggregate members also lock _locker.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;

using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Common.Domain.Authorization.Vmware;
using Zalvitec.Common.Domain.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Domain.Inventory;

namespace Zalvitec.ixleVan.Domain.Connection
{
    /// <summary>
    /// A single instance is shared through Get(); callers do not construct it, so every part of the
    /// process reads and writes the same three dictionaries.
    /// </summary>
    public class ConnectionCache
    {
        /// <summary>
        /// Created once during static type initialization, so Get() needs no locking or null check
        /// of its own.
        /// </summary>
        static readonly ConnectionCache _instance = new ConnectionCache();

        /// <summary>
        /// Keys are always connection.Host.ToUpperInvariant(), set by the Add methods; a host
        /// "Vc01" is stored under "VC01", so lookups and removals must upper-case their argument
        /// the same way.
        /// </summary>
        readonly Dictionary<string, WebServiceConnectionDTO> _listVC = new Dictionary<string, WebServiceConnectionDTO>();
        readonly Dictionary<string, WebServiceConnectionDTO> _listHost = new Dictionary<string, WebServiceConnectionDTO>();
        readonly Dictionary<string, WebServiceConnectionDTO> _listPhysicalMachine = new Dictionary<string, WebServiceConnectionDTO>();
        /// <summary>
        /// Lock used only by TotalConnectionCount and the two aggregate array methods; the per-kind
        /// methods lock the dictionaries themselves instead.
        /// </summary>
        readonly object _locker = new object();

        public static ConnectionCache Get()
        {
            return ConnectionCache._instance;
        }

        /// <summary>
        /// Counts only the VC and host dictionaries; physical machine connections are not included
        /// in this total.
        /// </summary>
        public int TotalConnectionCount
        {
            get
            {
                lock (_locker)
                {
                    return _listVC.Count + _listHost.Count;
                }   
            }

        }

        /// <summary>
        /// Searches VC entries first and host entries second, returning the first ID match or null;
        /// physical machine IDs are found only through GetPhysicalMachineConnectionById.
        /// </summary>
        public WebServiceConnectionDTO GetConnectionById(Guid connectionId)
        {
            return GetVcConnectionById(connectionId) ?? GetHostConnectionById(connectionId);
        }

        /// <summary>
        /// Linear scan over the values because the dictionary is keyed by host name, not ID;
        /// returns the cached instance itself, unlike FindHostByConnectionID, which returns
        /// GetDTOCopy.
        /// </summary>
        public WebServiceConnectionDTO GetVcConnectionById(Guid connectionId)
        {
            lock (_listVC)
            {
                foreach (WebServiceConnectionDTO dto in _listVC.Values)
                {
                    if (dto.ID == connectionId)
                        return dto;
                }
            }
            return null;
        }
        public WebServiceConnectionDTO GetHostConnectionById(Guid connectionId)
        {
            lock (_listHost)
            {
                foreach (WebServiceConnectionDTO dto in _listHost.Values)
                {
                    if (dto.ID == connectionId)
                        return dto;
                }
            }
            return null;
        }
        public WebServiceConnectionDTO GetPhysicalMachineConnectionById(Guid connectionId)
        {
            lock (_listPhysicalMachine)
            {
                foreach (WebServiceConnectionDTO dto in _listPhysicalMachine.Values)
                {
                    if (dto.ID == connectionId)
                        return dto;
                }
            }
            return null;
        }
        /// <summary>
        /// Copies the values into a new array inside the lock, so the caller can enumerate it
        /// without holding the lock; an empty dictionary yields a zero-length array.
        /// </summary>
        public WebServiceConnectionDTO[] GetVCConnections()
        {

            lock (_listVC)
            {
                WebServiceConnectionDTO[] array = new WebServiceConnectionDTO[_listVC.Count];
                _listVC.Values.CopyTo(array, 0);
                return array;
            }

        }
        public WebServiceConnectionDTO[] GetHostConnections()
        {

            lock (_listHost)
            {
                WebServiceConnectionDTO[] array = new WebServiceConnectionDTO[_listHost.Count];
                _listHost.Values.CopyTo(array, 0);
                return array;
            }
        }
        public WebServiceConnectionDTO[] GetPhysicalMachineConnections()
        {
            lock (_listPhysicalMachine)
            {
                WebServiceConnectionDTO[] array = new WebServiceConnectionDTO[_listPhysicalMachine.Count];
                _listPhysicalMachine.Values.CopyTo(array, 0);
                return array;
            }
        }
        /// <summary>
        /// Concatenates snapshots in a fixed order: VC entries, then host entries, then physical
        /// machine entries.
        /// </summary>
        public WebServiceConnectionDTO[] GetAllConnections()
        {
            lock (_locker)
            {
                // Each Get*Connections call takes its own dictionary lock while _locker is held,
                // so the three snapshots are taken one after another.
                WebServiceConnectionDTO[] vcConnections = GetVCConnections();
                WebServiceConnectionDTO[] hostConnections = GetHostConnections();
                WebServiceConnectionDTO[] physicalMachineConnections = GetPhysicalMachineConnections();
                // With 2 VC, 3 host and 1 physical entry the array has length 6; host entries
                // start at index 2 and the physical entry lands at index 2 + 3 = 5.
                WebServiceConnectionDTO[] array = new WebServiceConnectionDTO[vcConnections.Length + hostConnections.Length + physicalMachineConnections.Length];

                if (vcConnections.Length > 0)
                {
                    vcConnections.CopyTo(array, 0);
                }

                if (hostConnections != null && hostConnections.Length > 0)
                {
                    hostConnections.CopyTo(array, vcConnections.Length);
                }
                if (physicalMachineConnections != null && physicalMachineConnections.Length > 0)
                {
                    physicalMachineConnections.CopyTo(array, vcConnections.Length + hostConnections.Length);
                }
                return array;
            }
        }
        /// <summary>
        /// Same as GetAllConnections but limited to VC and host entries, VC first.
        /// </summary>
        public WebServiceConnectionDTO[] GetAllVirtualConnections()
        {
            lock (_locker)
            {
                WebServiceConnectionDTO[] vcConnections = GetVCConnections();
                WebServiceConnectionDTO[] hostConnections = GetHostConnections();
                WebServiceConnectionDTO[] array = new WebServiceConnectionDTO[vcConnections.Length + hostConnections.Length];

                if (vcConnections.Length > 0)
                {
                    vcConnections.CopyTo(array, 0);
                }

                if (hostConnections != null && hostConnections.Length > 0)
                {
                    hostConnections.CopyTo(array, vcConnections.Length);
                }
                return array;
            }
        }
        /// <summary>
        /// Tries VC, then host, then physical machine lookups and returns the first non-null
        /// result; each step does its own DNS resolution, so one call can trigger up to three
        /// resolutions of the same name.
        /// </summary>
        public WebServiceConnectionDTO FindByConnectionName(string connectionName)
        { 
            WebServiceConnectionDTO webServiceConnectionDTO;
            
            webServiceConnectionDTO = FindVCByConnectionName(connectionName);
            if (webServiceConnectionDTO != null)
            {
                return webServiceConnectionDTO;
            }

            webServiceConnectionDTO = FindHostByConnectionName(connectionName);
            if (webServiceConnectionDTO != null)
            {
                return webServiceConnectionDTO;
            }

            // The physical machine result is returned as is, so null here means no kind matched.
            webServiceConnectionDTO = FindPhysicalMachineByConnectionName(connectionName);
            return webServiceConnectionDTO;
        }

        /// <summary>
        /// Resolves connectionName to its first IP address, then scans the VC entries for a match;
        /// any exception is logged and turns into a null result.
        /// </summary>
        public VcConnectionDTO FindVCByConnectionName(string connectionName)
        {
            try
            {
                lock (_listVC)
                {
                    Logger.Get().WriteMessage("Attempting to resolve connection: {0}", connectionName);
                    // Stays empty when resolution fails; the empty value switches the loop to
                    // plain case-insensitive name matching.
                    string ip = String.Empty;
                    try
                    {
                        // Only the first resolved address is used; a name resolving to several
                        // addresses is matched only through that first one.
                        ip = Zalvitec.Common.HostResolver.RetrieveIpAddresses(connectionName)[0].ToString();
                        Logger.Get().WriteMessage("Connection {0} successfully resolved to {1}", connectionName, ip);
                    }
                    catch(Exception ex)
                    {
                        Logger.Get().WriteError("An exception occurred trying to find the VC connection {0}, invalid IP.", connectionName);
                        Logger.Get().WriteError(ex);
                    }

                    // Builds an entity per cached DTO so its Host and HostEntry can be compared;
                    // the first entry that matches wins.
                    foreach (VcConnectionDTO connectionDTO in _listVC.Values)
                    {
                        IVcConnectionBE connectionEntity =
                        Zalvitec.Common.Domain.Authorization.ConnectionFactory.CreateVcConnectionEntity(connectionDTO);

                        Logger.Get().WriteObject("Checking virtualcenter connection: " + connectionDTO.Host, connectionDTO, true);

                        // The empty check keeps an unresolved name from matching an entry whose
                        // Host is empty.
                        if (ip != String.Empty && connectionEntity.Host == ip)
                        {
                            Logger.Get().WriteDebug("Match found by host name! {0} = {1}", connectionEntity.Host, ip);
                            return connectionEntity.GetDTOCopy();
                        }

                        // When the entity has resolved addresses, only the first one is compared
                        // with ip; the name-equality branch below runs only for entries with a
                        // null or empty address list and only when resolution failed.
                        if (connectionEntity.HostEntry.AddressList != null && connectionEntity.HostEntry.AddressList.Length > 0)
                        {
                            if (connectionEntity.HostEntry.AddressList[0].ToString() == ip)
                            {
                                Logger.Get().WriteDebug("Match found by hostentry address! {0} = {1}", connectionEntity.HostEntry.AddressList[0].ToString(), ip);
                                return connectionEntity.GetDTOCopy();
                            }
                        }
                        else if (ip == String.Empty && connectionEntity.Host.ToLower() == connectionName.ToLower())
                        {
                            Logger.Get().WriteDebug("Match found by hostentry name {0}", connectionName);
                            return connectionEntity.GetDTOCopy();
                        }
                    }

                    // Reached when no entry matched; ip is logged as empty if resolution failed.
                    Logger.Get().WriteMessage("No VC connection could be found in the cache matching {0} with an IP of {1}", connectionName, ip);
                    return null;
                }
            }
            catch(Exception ex)
            {
                // Catches failures from entity creation or comparison inside the loop, so callers
                // see null rather than an exception.
                Logger.Get().WriteError("An exception occurred trying to find the VC connection {0}, invalid IP.", connectionName);
                Logger.Get().WriteError(ex);
            }
            return null;
        }

        /// <summary>
        /// Fallback used when a name does not resolve: finds the host node in InventoryCache by
        /// name and then looks for a cached host connection whose key matches one of that node's
        /// identities.
        /// </summary>
        public HostConnectionDTO FindHostConnectionByHostName(string hostName)
        {
            try
            {
                // A name unknown to the inventory ends the search at once with null, without
                // touching _listHost.
                HostSystemNodeDTO hostDto = InventoryCache.Get().TryGetHostSystemNodeByName(hostName);
                    
                if (hostDto == null)
                    return null;
                    
                // Also entered while FindHostByConnectionName already holds this lock; Monitor
                // locks are re-entrant for the same thread, so the nested lock does not block.
                lock (_listHost)
                {
                    Dictionary<string, WebServiceConnectionDTO>.KeyCollection keys = _listHost.Keys;
                    // For each key the checks run in order: node name, node connection name, DNS
                    // host name with domain, then every service console NIC IP; the first key
                    // matching any of them is returned.
                    foreach (string key in keys)
                    {
                        // Node and connection names are upper-cased to match the key format built
                        // by AddHostConnection.
                        if (hostDto.Name.ToUpperInvariant() == key)
                            return (HostConnectionDTO) _listHost[key];

                        if (hostDto.ConnectionName.ToUpperInvariant() == key)
                            return (HostConnectionDTO) _listHost[key];

                        // Joins the DNS host name and domain with a dot, e.g. "ESX01" and
                        // "LAB.LOCAL" give "ESX01.LAB.LOCAL", and compares it to the key as is.
                        if (key == String.Format("{0}.{1}", hostDto.DnsConfigHostName, hostDto.DomainName))
                            return (HostConnectionDTO) _listHost[key];

                        // Lets a connection registered by IP address be found from the inventory
                        // node's console NIC addresses.
                        foreach (IPAddress ip in hostDto.ServiceConsoleNicIPs)
                            if (key == ip.ToString())
                                return (HostConnectionDTO) _listHost[key];
                    }
                }

                // Returns the cached DTO itself, cast to HostConnectionDTO, not a copy from an
                // entity.
                return null;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("An exception occurred trying to find the connection for host {0}.", hostName);
                Logger.Get().WriteError(ex);
            }
            return null;
        }

        /// <summary>
        /// Resolves the name to its first IP and matches it against each host entry's Host or any
        /// address in its HostEntry; resolution failure or any later exception falls back to
        /// FindHostConnectionByHostName.
        /// </summary>
        public HostConnectionDTO FindHostByConnectionName(string connectionName)
        {
            try
            {
                lock (_listHost)
                {
                    Logger.Get().WriteMessage("Attempting to resolve connection: {0}", connectionName);
                    // The fallback runs only inside the catch below, so a name that resolves but
                    // matches nothing returns null without trying the inventory.
                    string ip = "";
                    try
                    {
                        ip = Zalvitec.Common.HostResolver.RetrieveIpAddresses(connectionName)[0].ToString();
                    }
                    catch(Exception ex)
                    {
                        Logger.Get().WriteError("Connection {0} could not be resolved.", connectionName);
                        Logger.Get().WriteError(ex);

                        // Called while the _listHost lock is still held; the callee's own lock on
                        // _listHost re-enters it on the same thread.
                        return FindHostConnectionByHostName(connectionName);
                    }
                    Logger.Get().WriteMessage("Connection {0} successfully resolved to {1}", connectionName, ip);

                    foreach (HostConnectionDTO connectionDTO in _listHost.Values)
                    {
                        IHostConnectionBE connectionEntity =
                        Zalvitec.Common.Domain.Authorization.ConnectionFactory.CreateHostConnectionEntity(connectionDTO);

                        Logger.Get().WriteObject("Checking host connection: " + connectionDTO.Host, connectionDTO, true);

                        if (connectionEntity.Host == ip)
                        {
                            Logger.Get().WriteDebug("Match found by host name! {0} = {1}", connectionEntity.Host, ip);
                            return connectionEntity.GetDTOCopy();
                        }

                        // Unlike the VC lookup, every address in the list is compared, so a host
                        // with several addresses matches on any of them.
                        if (connectionEntity.HostEntry.AddressList != null && connectionEntity.HostEntry.AddressList.Length > 0)
                        {
                            List<IPAddress> addrs = connectionEntity.HostEntry.AddressList.ToList();
                            var exists = addrs.Exists(addr => addr.ToString() == ip);
                            if (exists)
                            {
                                // Logs the entity's first address even when the match was on a
                                // later one.
                                Logger.Get().WriteDebug("Match found by hostentry address! {0} = {1}", connectionEntity.HostEntry.AddressList[0].ToString(),ip);
                                return connectionEntity.GetDTOCopy();
                            }
                        }
                    }
                    Logger.Get().WriteMessage("No host connection could be found in the cache matching {0} with an IP of {1}", connectionName, ip);

                    return null;
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("An exception occurred trying to find the host {0}, invalid IP.", connectionName);
                Logger.Get().WriteError(ex);

                // Runs when entity creation or comparison throws, giving the inventory-based
                // lookup a chance after a failed scan.
                return FindHostConnectionByHostName(connectionName);
            }
        }

        /// <summary>
        /// Scans host entries by ID and returns GetDTOCopy of the match; errors are logged and give
        /// null.
        /// </summary>
        public HostConnectionDTO FindHostByConnectionID(Guid connectionID)
        {
            try
            {
                lock (_listHost)
                {
                    foreach (HostConnectionDTO connectionDTO in _listHost.Values)
                    {
                        // The entity is built for every entry visited, before the ID check, so a
                        // failure creating it for any earlier entry ends the search in the catch
                        // block.
                        IHostConnectionBE connectionEntity = Zalvitec.Common.Domain.Authorization.ConnectionFactory.CreateHostConnectionEntity(connectionDTO);
                        if (connectionDTO.ID == connectionID)
                        {
                            return connectionEntity.GetDTOCopy();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("CC find host exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);

                return null;
            }
            return null;
        }




        // PHYSICAL MACHINE
        public PhysicalMachineConnectionDTO FindPhysicalMachineConnectionByPhysicalMachineName(string physicalMachineName)
        {
            // Same inventory fallback as for hosts, for physical machine connections: looks up the
            // node in InventoryCache, then compares its upper-cased name and connection name with
            // each key.
            try
            {
                PhysicalMachineInventoryNodeDTO  physicalMachineDto = InventoryCache.Get().TryGetPhysicalMachineNodeByName(physicalMachineName);

                // An unknown machine name returns null without locking the dictionary.
                if (physicalMachineDto == null)
                    return null;

                lock (_listPhysicalMachine)
                {
                    Dictionary<string, WebServiceConnectionDTO>.KeyCollection keys = _listPhysicalMachine.Keys;
                    // Only two identities are checked here, node name and connection name; there
                    // is no DNS-name or NIC-address match as in the host version.
                    foreach (string key in keys)
                    {
                        if (physicalMachineDto.Name.ToUpperInvariant() == key)
                            return (PhysicalMachineConnectionDTO)_listPhysicalMachine[key];

                        if (physicalMachineDto.ConnectionName.ToUpperInvariant() == key)
                            return (PhysicalMachineConnectionDTO)_listPhysicalMachine[key];
                    }
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("An exception occurred trying to find the connection for PhysicalMachine {0}.", physicalMachineName);
                Logger.Get().WriteError(ex);
            }
            return null;
        }

        /// <summary>
        /// Resolves the name and matches the first resolved IP against each physical machine
        /// entity's Host or any of its HostEntry addresses; resolution failure or any exception
        /// falls back to FindPhysicalMachineConnectionByPhysicalMachineName.
        /// </summary>
        public PhysicalMachineConnectionDTO FindPhysicalMachineByConnectionName(string connectionName)
        {
            try
            {
                lock (_listPhysicalMachine)
                {
                    Logger.Get().WriteMessage("Attempting to resolve connection: {0}", connectionName);
                    string ip = "";
                    try
                    {
                        ip = Zalvitec.Common.HostResolver.RetrieveIpAddresses(connectionName)[0].ToString();
                    }
                    catch (Exception ex)
                    {
                        Logger.Get().WriteError("Connection {0} could not be resolved.", connectionName);
                        Logger.Get().WriteError(ex);

                        // Called while holding the _listPhysicalMachine lock; the callee's lock on
                        // the same object re-enters on this thread.
                        return FindPhysicalMachineConnectionByPhysicalMachineName(connectionName);
                    }
                    Logger.Get().WriteMessage("Connection {0} successfully resolved to {1}", connectionName, ip);

                    // The first entry whose Host equals ip or whose address list contains ip is
                    // returned as a DTO from GetDTOCopy.
                    foreach (PhysicalMachineConnectionDTO connectionDTO in _listPhysicalMachine.Values)
                    {
                        IPhysicalMachineConnectionBE connectionEntity =
                        Zalvitec.Common.Domain.Authorization.ConnectionFactory.CreatePhysicalMachineConnectionEntity(connectionDTO);

                        Logger.Get().WriteObject("Checking PhysicalMachine connection: " + connectionDTO.Host, connectionDTO, true);

                        if (connectionEntity.Host == ip)
                        {
                            Logger.Get().WriteDebug("Match found by PhysicalMachine name! {0} = {1}", connectionEntity.Host, ip);
                            return connectionEntity.GetDTOCopy();
                        }

                        if (connectionEntity.HostEntry.AddressList != null && connectionEntity.HostEntry.AddressList.Length > 0)
                        {
                            List<IPAddress> addrs = connectionEntity.HostEntry.AddressList.ToList();
                            var exists = addrs.Exists(addr => addr.ToString() == ip);
                            if (exists)
                            {
                                Logger.Get().WriteDebug("Match found by hostentry address! {0} = {1}", connectionEntity.HostEntry.AddressList[0].ToString(), ip);
                                return connectionEntity.GetDTOCopy();
                            }
                        }
                    }
                    // A resolved name with no matching entry returns null here without consulting
                    // the inventory.
                    Logger.Get().WriteMessage("No PhysicalMachine connection could be found in the cache matching {0} with an IP of {1}", connectionName, ip);

                    return null;
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("An exception occurred trying to find the PhysicalMachine {0}, invalid IP.", connectionName);
                Logger.Get().WriteError(ex);

                // Exceptions during the scan still get the inventory-name lookup as a last
                // attempt.
                return FindPhysicalMachineConnectionByPhysicalMachineName(connectionName);
            }
        }

        /// <summary>
        /// Scans physical machine entries by ID, building an entity for each visited entry before
        /// the check; returns GetDTOCopy of the match, or null on no match or error.
        /// </summary>
        public PhysicalMachineConnectionDTO FindPhysicalMachineByConnectionID(Guid connectionID)
        {
            try
            {
                lock (_listPhysicalMachine)
                {
                    foreach (PhysicalMachineConnectionDTO connectionDTO in _listPhysicalMachine.Values)
                    {
                        IPhysicalMachineConnectionBE connectionEntity = Zalvitec.Common.Domain.Authorization.ConnectionFactory.CreatePhysicalMachineConnectionEntity(connectionDTO);
                        if (connectionDTO.ID == connectionID)
                        {
                            return connectionEntity.GetDTOCopy();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("CC find phys machine exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);

                return null;
            }
            return null;
        }







        /// <summary>
        /// Dispatches on the runtime type, testing VC, then host, then physical machine; any other
        /// DTO type is ignored without error.
        /// </summary>
        public void UpdateConnection(WebServiceConnectionDTO connection)
        {
            if (connection is VcConnectionDTO)
            {
                UpdateVCConnection(connection as VcConnectionDTO);
            }
            else if (connection is HostConnectionDTO)
            {
                UpdateHostConnection(connection as HostConnectionDTO);
            }
            else if (connection is PhysicalMachineConnectionDTO)
            {
                UpdatePhysicalMachineConnection(connection as PhysicalMachineConnectionDTO);
            }
        }

        /// <summary>
        /// Replaces an existing entry only; a connection whose upper-cased Host is not already a
        /// key is dropped, so new connections must go through AddVCConnection.
        /// </summary>
        public void UpdateVCConnection(VcConnectionDTO connection)
        {
            lock (_listVC)
            {
                // The key is rebuilt from Host, so the replacement must keep the same Host
                // (ignoring case) to hit the existing entry.
                if (_listVC.ContainsKey(connection.Host.ToUpperInvariant()))
                {
                    _listVC[connection.Host.ToUpperInvariant()] = connection;
                }
            }
        }

        /// <summary>
        /// Replace-only update for host entries, keyed the same way as the VC update.
        /// </summary>
        public void UpdateHostConnection(HostConnectionDTO connection)
        {
            lock (_listHost)
            {
                if (_listHost.ContainsKey(connection.Host.ToUpperInvariant()))
                {
                    _listHost[connection.Host.ToUpperInvariant()] = connection;
                }
            }
        }


        /// <summary>
        /// Replace-only update for physical machine entries; unknown hosts are ignored.
        /// </summary>
        public void UpdatePhysicalMachineConnection(PhysicalMachineConnectionDTO connection)
        {
            lock (_listPhysicalMachine)
            {
                if (_listPhysicalMachine.ContainsKey(connection.Host.ToUpperInvariant()))
                {
                    _listPhysicalMachine[connection.Host.ToUpperInvariant()] = connection;
                }
            }
        }








        /// <summary>
        /// Same type dispatch as UpdateConnection: VC, then host, then physical machine, with other
        /// types ignored.
        /// </summary>
        public void AddConnection(WebServiceConnectionDTO connection)
        {
            if (connection is VcConnectionDTO)
            {
                AddVCConnection(connection as VcConnectionDTO);
            }
            else if (connection is HostConnectionDTO)
            {
                AddHostConnection(connection as HostConnectionDTO);
            }
            else if (connection is PhysicalMachineConnectionDTO)
            {
                AddPhysicalMachineConnection(connection as PhysicalMachineConnectionDTO);
            }
        }
        /// <summary>
        /// Adds only when the upper-cased Host is not yet present, so the first connection for a
        /// host is kept and a later duplicate is silently dropped instead of throwing from
        /// Dictionary.Add.
        /// </summary>
        public void AddVCConnection(VcConnectionDTO connection)
        {
            lock (_listVC)
            {
                if (!_listVC.ContainsKey(connection.Host.ToUpperInvariant()))
                {
                    _listVC.Add(connection.Host.ToUpperInvariant(), connection);
                }
            }
        }


        /// <summary>
        /// Insert-if-absent for host entries; use UpdateHostConnection to replace an existing one.
        /// </summary>
        public void AddHostConnection(HostConnectionDTO connection)
        {
            lock (_listHost)
            {
                if (!_listHost.ContainsKey(connection.Host.ToUpperInvariant()))
                {
                    _listHost.Add(connection.Host.ToUpperInvariant(), connection);
                }
            }
        } 

        /// <summary>
        /// Insert-if-absent for physical machine entries, keyed by upper-cased Host.
        /// </summary>
        public void AddPhysicalMachineConnection(PhysicalMachineConnectionDTO connection)
        {
            lock (_listPhysicalMachine)
            {
                if (!_listPhysicalMachine.ContainsKey(connection.Host.ToUpperInvariant()))
                {
                    _listPhysicalMachine.Add(connection.Host.ToUpperInvariant(), connection);
                }
            }
        }

        /// <summary>
        /// Removes by name, upper-cased to match the stored key; a name that is not present is a
        /// no-op because Dictionary.Remove just returns false.
        /// </summary>
        public void RemoveVCConnection(string connectionName)
        {
            lock (_listVC)
            {
                _listVC.Remove(connectionName.ToUpperInvariant());
            }
        }


        /// <summary>
        /// Host removal by upper-cased name; absent names are ignored.
        /// </summary>
        public void RemoveHostConnection(string connectionName)
        {
            lock (_listHost)
            {
                _listHost.Remove(connectionName.ToUpperInvariant());
            }
        }



        /// <summary>
        /// Physical machine removal by upper-cased name; absent names are ignored.
        /// </summary>
        public void RemovePhysicalMachineConnection(string connectionName)
        {
            lock (_listPhysicalMachine)
            {
                _listPhysicalMachine.Remove(connectionName.ToUpperInvariant());
            }
        }


        /// <summary>
        /// Clears host, VC and physical machine entries in that order, each under its own lock, so
        /// a concurrent reader can briefly see some kinds emptied while others still hold entries.
        /// </summary>
        public void Reset()
        {
            lock (_listHost)
            {
                _listHost.Clear();
            }
            lock (_listVC)
            {
                _listVC.Clear();
            }
            lock (_listPhysicalMachine)
            {
                _listPhysicalMachine.Clear();
            }
        }
    }
}
