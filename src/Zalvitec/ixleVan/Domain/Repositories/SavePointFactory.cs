/*
 * Builds save point business entities and collections, and loads save point data through members
 * inherited from Factory (SavePointData, SavePointVMData, RepositoryService, AdapterFactory). The
 * collection lookups fetch DTOs, drop nulls, and set HasCatalogData from the repository service's
 * catalog status. Each DTO is then wrapped in a SavePointBE inside a SavePointBECollection. The
 * template-and-VM lookup first nests child save points under their roots and passes on only the
 * roots, ordered by start time. The class also provides comparers that order save points by
 * repository ID and then by start time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using Zalvitec.ixleVan.Domain.Interfaces.Repository;
using Zalvitec.ixleVan.Domain.Repositories.SavePoint;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    internal class SavePointFactory : Factory, ISavePointFactory
    {
        #region Constructors
        /// <summary>
        /// The Autofac component context is handed to the Factory base, which supplies the data
        /// managers used below.
        /// </summary>
        public SavePointFactory(IComponentContext ctx) : base(ctx)
        {   }
        #endregion Constructors
        #region Factory Methods
        public ISavePointBE CreateSavePoint(SavePointDTO dto)
        {
            // Each call creates a new SavePointBE around the given DTO and passes this factory in
            // as well.
            return new SavePointBE(dto, this, SavePointData, AdapterFactory);
        }

        public ISavePointBECollection CreateSavePointBECollection(IList<SavePointDTO> savepoints)
        {
            // A null list yields an empty collection rather than an exception.
            return CreateWithDefault(savepoints, () => new SavePointBECollection(savepoints.Select((dto) => CreateSavePoint(dto)).ToList()));
        }

        public ISavePointBECollection CreateSavePointBECollection(IList<SavePointDTO> savepoints, bool nestchildren)
        {
            return CreateWithDefault(savepoints, () =>
            {
                ISavePointBECollection become = CreateNewSavePointBECollection();
                // The nestchildren flag is forwarded to AddRange unchanged.
                become.AddRange(savepoints.Select((dto) => CreateSavePoint(dto)), nestchildren);
                return become;
            });
        }

        /// <summary>
        /// The collection is built through a delegate, so the Select over savepoints runs only
        /// after the null check has passed.
        /// </summary>
        private ISavePointBECollection CreateWithDefault(IList<SavePointDTO> savepoints, Func<ISavePointBECollection> createCollection)
        {
            if (savepoints == null)
            {
                return CreateNewSavePointBECollection();
            }

            return createCollection();
        }

        public ISavePointBECollection CreateNewSavePointBECollection()
        {
            return new SavePointBECollection();
        }

        public ISavePointBECollection GetSavePointsByBackupJobTemplateIDAndVmUuid(Guid backupJobTemplateID, string uuid)
        {
            var savepointDtos = SavePointData.GetSavePointsByTemplateIDAndVmUuid(backupJobTemplateID, uuid);
            // Nesting runs before the catalog step, so only root DTOs get HasCatalogData set;
            // nested children keep the value they were loaded with.
            var savePointDTOs = CreateSavePointOrdersParentChildRelationship(savepointDtos);
            return GetSavepointBes(savePointDTOs);
        }

        public ISavePointBECollection GetSavePointsByRepositoryID(Guid repositoryID, bool isdeleted)
        {
            var dtos = SavePointData.GetSavePointsByRepositoryId(repositoryID, isdeleted);
            return GetSavepointBes(dtos);
        }

        /// <summary>
        /// Determines whether [repository has active savepoint] [the specified node].
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>
        /// 	<c>true</c> if [repository has active savepoint] [the specified node]; otherwise, <c>false</c>.
        /// </returns>
        public bool DoesNodeHaveActiveSavepoint(Guid node)
        {
            return SavePointData.DoesNodeHaveActiveSavepoint(node);
        }

        public bool DoesNodeHaveActiveSavepoint(string node)
        {
            return SavePointData.DoesNodeHaveActiveSavepoint(node);
        }

        /// <summary>
        /// This overload checks by the repository's ID through DoesRepoHaveActiveSavepoint, and a
        /// null node throws NullReferenceException.
        /// </summary>
        public bool DoesNodeHaveActiveSavepoint(RepositoryDTO node)
        {
            return SavePointData.DoesRepoHaveActiveSavepoint(node.ID);
        }

        public ISavePointBECollection GetSavePointsByRepositoryIDVMID(Guid repositoryID, string vmUuID, bool isdeleted)
        {
            var dtos = SavePointData.GetSavePointsByRepositoryIdAndVmUuid(repositoryID, vmUuID, isdeleted);
            return GetSavepointBes(dtos);
        }

        public ISavePointBECollection GetSavePointsByRepositoryIDVMID(Guid repositoryID, string vmUuID)
        {
            var dtos = SavePointData.GetSavePointsByRepositoryIdAndVmUuid(repositoryID, vmUuID);
            return GetSavepointBes(dtos);
        }

        /// <summary>
        /// This is the shared pipeline for the lookups: drop nulls, set the catalog flags, then
        /// wrap the DTOs in entities.
        /// </summary>
        private ISavePointBECollection GetSavepointBes(IEnumerable<SavePointDTO> savePointDtosWithNoCatalogData)
        {
            var cleanedSavePoints = CleanAndAppendCatalogData(savePointDtosWithNoCatalogData);
            return CreateSavePointBECollection(cleanedSavePoints);
        }

        public SavePointDTO GetSavePoint(Guid savepointId)
        {
            var savePoint = SavePointData.GetSavePoint(savepointId);
            // A null DTO from the data manager is filtered out, so this method returns null for an
            // unknown ID.
            var cleanedSavePoints = CleanAndAppendCatalogData(new List<SavePointDTO>{ savePoint });
            return cleanedSavePoints.FirstOrDefault();
        }

        private IList<SavePointDTO> CleanAndAppendCatalogData(IEnumerable<SavePointDTO> savePointDtosWithNoCatalogData)
        {
            // The list is materialized so that the flags set on it are the same objects that are
            // returned.
            var cleanedSavePoints = savePointDtosWithNoCatalogData.Where(savepoint => savepoint != null).Select(savepoint => savepoint).ToList();
            return AppendCatalogingData(cleanedSavePoints);
        }

        public List<SavePointVMDTO> GetVirtualMachinesByRepositoryID(Guid repositoryID)
        {
            return SavePointVMData.GetSavePointsVMByRepositoryId(repositoryID);
        }
        #endregion


        #region Sort
        public int SortSavePointDesc(SavePointDTO x, SavePointDTO y)
        {
            // Repository IDs are still compared in descending order, and only ties are then
            // ordered by start time, newest first.
            return CompareSavePoint(x, y, (x1, y1) => y1.StartTime.CompareTo(x1.StartTime));
        }

        public int SortSavePointAsc(SavePointDTO x, SavePointDTO y)
        {
            // Only the start time is ascending here; repository IDs still sort in descending
            // order.
            return CompareSavePoint(x, y, (x1, y1) => x1.StartTime.CompareTo(y1.StartTime));
        }

        /// <summary>
        /// Null sorts before any save point, and two nulls are equal. Otherwise the result is
        /// y.RepositoryID compared with x.RepositoryID, which reverses ID order, and ties go to the
        /// given comparer.
        /// </summary>
        private static int CompareSavePoint(SavePointDTO x, SavePointDTO y, 
            Func<SavePointDTO, SavePointDTO, int> deeperThanIdCompare)
        {
            if (x == null)
            {
                return y == null ? 0 : -1;
            }
            if (y == null)
            {
                return 1;
            }

            var compareValue = y.RepositoryID.CompareTo(x.RepositoryID);

            if (compareValue == 0)
            {
                return deeperThanIdCompare(x, y);
            }
            return compareValue;
        }
        #endregion

        /// <summary>
        /// Each DTO whose RootSavePointID is set and non-empty is appended to the Children of the
        /// DTO with that ID, and a missing root throws. For example, given A and B where B's root
        /// is A, the result is A.Children=[B], and [A] is returned. Existing Children lists are
        /// appended to, not replaced.
        /// </summary>
        private static IEnumerable<SavePointDTO> CreateSavePointOrdersParentChildRelationship(IEnumerable<SavePointDTO> savePoints)
        {
            if (savePoints == null)
            {
                return savePoints;
            }
            foreach (SavePointDTO savePoint in savePoints)
            {
                if (savePoint.RootSavePointID != null && 
                    savePoint.RootSavePointID != Guid.Empty)
                {
                    Guid rootSavePointID = savePoint.RootSavePointID.Value;
                    // The input is searched again for every child, so a lazily produced sequence
                    // is enumerated repeatedly.
                    SavePointDTO rootSavepoint = savePoints.Where(s => s.ID == rootSavePointID).FirstOrDefault();
                    if (rootSavepoint == null)
                    {
                        throw new NullReferenceException("Can not have child savepoints without a parent available.");
                    }
                    if (rootSavepoint.Children == null)
                    {
                        rootSavepoint.Children = new List<SavePointDTO>();
                    }
                    rootSavepoint.Children.Add(savePoint);
                }
            }

            // The result is a lazy sequence of roots ordered by StartTime, evaluated when the
            // caller enumerates it.
            return savePoints.Where(s => !s.RootSavePointID.HasValue || s.RootSavePointID.Value == Guid.Empty).OrderBy(s => s.StartTime);
        }

        /// <summary>
        /// This is to 'sync up' the savepoints to what the catalog knows about them.  Unfortunately, catalog doesn't update
        /// anything here, so we need to pull this and manually set it as we go along.
        /// </summary>
        /// <param name="savePoints">The save points.</param>
        private List<SavePointDTO> AppendCatalogingData(List<SavePointDTO> savePoints)
        {
            //Are there any to process?
            if (savePoints == null || savePoints.Count < 1)
            {
                return savePoints;
            }

            //Ensures we don't have any NULLS and have assigned a default in our dictionary
            var savepointGuids = savePoints.Where(savepoint => savepoint != null).Select(savepoint => savepoint.ID).ToArray();
            // A null reply from the service is treated as no catalog data for any save point.
            IDictionary<Guid, bool> savePointStatusDictionary = RepositoryService.GetCatalogStatus(savepointGuids) ?? new Dictionary<Guid, bool>();
            bool hasCatalogData;
            foreach (var sp in savePoints)
            {
                // An ID missing from the dictionary leaves hasCatalogData false, so that save
                // point is marked as having no catalog data.
                savePointStatusDictionary.TryGetValue(sp.ID, out hasCatalogData);
                sp.HasCatalogData = hasCatalogData;
            }

            return savePoints;
        }
    }
}
