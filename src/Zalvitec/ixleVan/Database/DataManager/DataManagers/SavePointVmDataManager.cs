/*
 * Reads VM save point summaries for one repository and turns each database row object into the
 * facade SavePointVMDTO of the same name. The mapping copies the repository id, VM identifier, VM
 * name and total. The public query opens its own DAO on each call and disposes it once the list is
 * built, so no state is kept between calls.
 */
using System;

using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess;
using Zalvitec.ixleVan.Database.DataAccess.Custom;
using Zalvitec.ixleVan.Database.DataFacade;
using Zalvitec.ixleVan.Database.DataFacade.Custom;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Enumerations;
using gdd = Zalvitec.ixleVan.Database.DataFacade;
using gbd = Zalvitec.ixleVan.Facade;

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    internal class SavePointVmDataManager : DataManager, ISavePointVmDataManager
    {
        #region Constructors (1) 

        public SavePointVmDataManager(SqlDatabase ixleVanMainDatabase)
            : base(ixleVanMainDatabase)
        {
        }

        #endregion Constructors 

        #region Methods (2) 


        // Public Methods (1) 

        public System.Collections.Generic.List<Facade.Repositories.SavePointVMDTO> GetSavePointsVMByRepositoryId(Guid repositoryId)
        {
            // The DAO is created and disposed within this call, so it is never shared with other
            // methods or calls.
            using (SavePointVmSqlDAO savePointDAO = new SavePointVmSqlDAO())
            {
                System.Collections.Generic.List<SavePointVMDTO> vmSavePointsDB = savePointDAO.VMSelectByRepositoryID(repositoryId);
                
                System.Collections.Generic.List<Facade.Repositories.SavePointVMDTO> listSavePointsVM = new System.Collections.Generic.List<Facade.Repositories.SavePointVMDTO>();
                // A null result from the DAO is treated as having no rows, so callers get an empty
                // list rather than null.
                if (vmSavePointsDB == null) return listSavePointsVM;

                Facade.Repositories.SavePointVMDTO savePointVmDTO;
                foreach (SavePointVMDTO db_SavePointVmDTO in vmSavePointsDB)
                {
                    // Each row gets its own new facade object, so list entries are independent;
                    // the mapping below fills that object in place.
                    savePointVmDTO = new Facade.Repositories.SavePointVMDTO();
                    TranslateFromDbToBiz(db_SavePointVmDTO, savePointVmDTO);
                    listSavePointsVM.Add(savePointVmDTO);
                }

                return listSavePointsVM;
            }
        }


        // Private Methods (1) 

        private static void TranslateFromDbToBiz(SavePointVMDTO fromDbSavePointDTO, Facade.Repositories.SavePointVMDTO toBizSavePointDTO)
        {

            // Only these four values are copied; facade fields not set here keep whatever the
            // facade object started with.
            toBizSavePointDTO.RepositoryID = fromDbSavePointDTO.RepositoryId;
            toBizSavePointDTO.VMUUID = fromDbSavePointDTO.VmUuid;
            toBizSavePointDTO.VMName = fromDbSavePointDTO.VmName;
            toBizSavePointDTO.Total = fromDbSavePointDTO.Total;
            
        }  
        #endregion Methods 
    }
}
