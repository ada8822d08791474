using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class RestoreSavePointDTO : RestoreSavePointBaseDTO
    {
        /// <summary>
        /// Gets or sets the save point.
        /// </summary>
        /// <value>The save point.</value>
        public VirtualSavePointDTO SavePoint { get; set; }

        /// <summary>
        /// Gets or sets the restore target host.
        /// </summary>
        /// <value>The restore target host.</value>
        public HostSystemNodeDTO RestoreTargetHost { get; set; }

        /// <summary>
        /// Gets or sets the connection.
        /// </summary>
        /// <value>The connection.</value>
        public WebServiceConnectionDTO Connection { get; set; }

        /// <summary>
        /// Gets or sets the primary datastore.
        /// </summary>
        /// <value>The primary datastore.</value>
        public DatastoreDTO PrimaryDatastore { get; set; }

        public string VMPathName { get; set; }
       
        public List<RestoreDisk> RestoreDisks { get; set; }
        public List<RestoreAdapter> NetworkMapping { get; set; }

        public override string ToString()
        {
            return string.Format("SavePoint: {0} RestoreTargetHost: {1} Connection: {2} PrimaryDatastore: {3} Repository: {4} VirtualMachineUUID: {5} VirtualMachineName: {6} VMPathName: {7} RestoreDisks: [{8}] NetworkMapping: [{9}] ",
            SavePoint,
            RestoreTargetHost,
            Connection,
            PrimaryDatastore,
            Repository,
            MachineUUID,
            MachineName,
            VMPathName,
            RestoreDisks == null ? string.Empty : string.Join(" ", RestoreDisks.Select((each) => string.Format("{{{0}}}", each.ToString())).ToArray()),
            NetworkMapping == null ? string.Empty : string.Join(" ", NetworkMapping.Select((each) => string.Format("{{{0}}}", each.ToString())).ToArray()));
        }
    }
}
