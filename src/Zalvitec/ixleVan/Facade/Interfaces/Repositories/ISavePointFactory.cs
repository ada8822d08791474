/*
 * Declares the factory that turns SavePointDTO records into save-point entities and collections,
 * and looks save points up by template and VM, by repository with a deleted flag, or by id. It
 * also answers whether a node has an active save point, lists the VMs of a repository, and
 * supplies two DTO comparers.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    public interface ISavePointFactory
    {
        ISavePointBE CreateSavePoint(SavePointDTO dto);

        ISavePointBECollection CreateSavePointBECollection(IList<SavePointDTO> savepoints);

        ISavePointBECollection CreateSavePointBECollection(IList<SavePointDTO> savepoints, bool nestchildren);

        ISavePointBECollection CreateNewSavePointBECollection();

        ISavePointBECollection GetSavePointsByBackupJobTemplateIDAndVmUuid(Guid backupJobTemplateID, string uuid);

        ISavePointBECollection GetSavePointsByRepositoryID(Guid repositoryID, bool isdeleted);
      
        bool DoesNodeHaveActiveSavepoint(Guid nodeID);

        bool DoesNodeHaveActiveSavepoint(string nodeID);

        bool DoesNodeHaveActiveSavepoint(RepositoryDTO node);
        
        ISavePointBECollection GetSavePointsByRepositoryIDVMID(Guid repositoryID, string vmUuID, bool isdeleted);

        ISavePointBECollection GetSavePointsByRepositoryIDVMID(Guid repositoryID, string vmUuID);

        SavePointDTO GetSavePoint(Guid savepointID);

        List<SavePointVMDTO> GetVirtualMachinesByRepositoryID(Guid repositoryID);

        /// <summary>
        /// Both comparers have the Comparison&lt;SavePointDTO&gt; shape, so either can be passed
        /// straight to List&lt;SavePointDTO&gt;.Sort.
        /// </summary>
        int SortSavePointDesc(SavePointDTO x, SavePointDTO y);

        int SortSavePointAsc(SavePointDTO x, SavePointDTO y);
    }
}
