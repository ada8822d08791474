/*
 * Input for the save-point delete dialog: the repository ID, the save points to list and a flag
 * for whether deleting is enabled. The list reference is stored as passed.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems 
{
    public class DeleteSavePointArgs : GenericWorkitemInputArgs
    {
        public Guid RepoID { get; set; }
        public List<SavePointDTO> Data { get; set; }
        public bool Enableddelete { get; set; }

        public DeleteSavePointArgs(Guid repoID, List<SavePointDTO> data, bool enableDelete)
        {
            RepoID = repoID;
            Data = data;
            Enableddelete = enableDelete;
        }
    }
}
