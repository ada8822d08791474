/*
 * Base class for the data managers: it holds the main database given at construction and supplies
 * static helpers shared by subclasses. The helpers map change states between business DTOs and
 * database DTOs in both directions. Business-to-database mapping picks new, old or to-be-deleted,
 * then marks the database DTO dirty. Database-to-business mapping turns a logical-delete flag into
 * ToBeDeleted and marks the object saved. Two date helpers convert between nullable database
 * values and non-null business values, using DateTime.MinValue to mean "no value".
 */
#region

using Zalvitec.Common.DTO;
using Zalvitec.DataAccess;
using BizDTOBase = Zalvitec.Common.DTO.DTOBase;
using DbDTOBase = Zalvitec.DataAccess.DTOBase;

#endregion

namespace Zalvitec.ixleVan.Database.DataManager.DataManagers
{
    using System;

    internal abstract class DataManager
    {
        /// <summary>
        /// Set only by the constructor; subclasses use it to begin, commit and roll back
        /// transactions.
        /// </summary>
        protected SqlDatabase MainDatabase { get; private set; }

		protected DataManager(SqlDatabase IxlevanMainDatabase)
		{
			MainDatabase = IxlevanMainDatabase;
		}

        internal static void TranslatePersistenceStateFromBizToDb(BizDTOBase fromBizDTO, DbDTOBase toDbDTO)
        {
            TranslatePersistenceStateFromBizToDb(fromBizDTO, toDbDTO, false);
        }
        
        internal static void TranslatePersistenceStateFromBizToDb(BizDTOBase fromBizDTO, System.Collections.IEnumerable toDbDTOs)
        {
            TranslatePersistenceStateFromBizToDb(fromBizDTO, toDbDTOs, false);
        }

        /// <summary>
        /// Marks the DTO new whatever the business state, for callers that know the row is an
        /// insert.
        /// </summary>
        internal static void TranslatePersistenceStateFromBizToDbNew(DbDTOBase toDbDTO)
        {
            toDbDTO.MarkNew();
        }

        internal static void TranslatePersistenceStateFromBizToDbNew(System.Collections.IEnumerable toDbDTOs)
        {
            foreach (DbDTOBase innerDTO in toDbDTOs)
            {
                innerDTO.MarkNew();
            }
        }

        /// <summary>
        /// ToBeAdded maps to new, and both UnChanged and Changed map to old. ToBeDeleted maps to
        /// to-be-deleted, or to old when skipDeleteTranslate is true. Empty and Deleted throw.
        /// </summary>
        internal static void TranslatePersistenceStateFromBizToDb(BizDTOBase fromBizDTO, DbDTOBase toDbDTO, bool skipDeleteTranslate)
        {
            if (fromBizDTO.ChangeState == DTOState.Empty)
            {
                throw new NotImplementedException("The DataManager.TranslatePersistenceStateFromBizToDb() method does not support DTOState.Empty");
            }
            switch (fromBizDTO.ChangeState)
            {
                case DTOState.ToBeAdded:
                    toDbDTO.MarkNew();
                    break;
                case DTOState.UnChanged:
                    toDbDTO.MarkOld();
                    break;
                case DTOState.Changed:
                    toDbDTO.MarkOld();
                    break;
                case DTOState.ToBeDeleted:
                    if (!skipDeleteTranslate)
                    {
                        toDbDTO.MarkToBeDeleted();
                    }
                    else
                    {
                        toDbDTO.MarkOld();
                    }
                    break;
                case DTOState.Deleted:
                    throw new NotImplementedException("The DataManager.TranslatePersistenceStateFromBizToDb() method does not support DTOState.Deleted");
            }
            // Reached for every state that does not throw, so even UnChanged rows end up dirty.
            toDbDTO.MarkDirty();
        }

        /// <summary>
        /// Applies one business state to every item. Each item must be a DbDTOBase, or the foreach
        /// cast throws InvalidCastException.
        /// </summary>
        internal static void TranslatePersistenceStateFromBizToDb(BizDTOBase fromBizDTO, System.Collections.IEnumerable toDbDTOs, bool skipDeleteTranslate)
        {
            foreach (DbDTOBase innerDTO in toDbDTOs)
            {
                TranslatePersistenceStateFromBizToDb(fromBizDTO, innerDTO, skipDeleteTranslate);
            }
        }

        internal static void TranslatePersistenceStateFromDbToBiz(BizDTOBase toBizDTO)
        {
            TranslatePersistenceStateFromDbToBiz(false, toBizDTO);
        }

        /// <summary>
        /// For example, deleted flag true and state Changed gives MarkToBeDeleted, then MarkSaved.
        /// State Deleted is left untouched, and ToBeDeleted is only marked saved.
        /// </summary>
        internal static void TranslatePersistenceStateFromDbToBiz(bool fromDbDTOIsLogicallyDeleted, BizDTOBase toBizDTO)
        {
            if (fromDbDTOIsLogicallyDeleted && toBizDTO.ChangeState != DTOState.Deleted && toBizDTO.ChangeState != DTOState.ToBeDeleted)
            {
                toBizDTO.MarkToBeDeleted();
            }
            if (toBizDTO.ChangeState != DTOState.Deleted)
                toBizDTO.MarkSaved();
        }

        /// <summary>
        /// Null and values outside SqlDateTime's range both become DateTime.MinValue. Other values
        /// pass through SqlDateTime, which rounds the time to its 1/300-second precision.
        /// </summary>
        internal static DateTime NullableDbDateTimeToNotNullableBizDateTime(DateTime? dbDateTime)
        {
            
            if(!dbDateTime.HasValue)
                return DateTime.MinValue;
            System.Data.SqlTypes.SqlDateTime sqlDateTime;
            try
            {
                sqlDateTime = (System.Data.SqlTypes.SqlDateTime)dbDateTime.Value;
            } catch(System.Data.SqlTypes.SqlTypeException)
            {
                return DateTime.MinValue;
            }
            return sqlDateTime.Value;
        }

        /// <summary>
        /// Mirrors the method above: MinValue and out-of-range values become null, so null read
        /// back yields MinValue again. Other values are rounded to SqlDateTime precision.
        /// </summary>
        internal static DateTime? NotNullableBizDateTimeToNullableDbDateTime(DateTime bizDateTime)
        {
            try
            { 
                System.Data.SqlTypes.SqlDateTime? ret =(bizDateTime.Equals(DateTime.MinValue) ? null : (System.Data.SqlTypes.SqlDateTime?)(System.Data.SqlTypes.SqlDateTime)bizDateTime);   
                if (ret.HasValue)
                    return (DateTime)ret.Value;
                else
                    return null;
            } 
            catch(System.Data.SqlTypes.SqlTypeException) 
            {
                return null;
            }
        }
    }
}
