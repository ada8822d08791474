namespace Zalvitec.Common.Domain
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;

    /// <summary>
	/// Lets clients use BindingList, but allow for additional functionality if A) so clients desire. B) So that our framework can support it fully.
	/// We're going to get some more information here about what needs to be streamlined for business entity collections.
	/// So this is the work around for now
	/// </summary>
	/// <typeparam name="T"></typeparam>
    public abstract class BusinessEntityCollection<T,U> : BindingList<T>, IBusinessEntityCollection<T> 
        where T : IBusinessEntity<U>
        where U : DTO.DTOBase
	{

        #region IList Members

        protected BusinessEntityCollection()
        {
            RaiseListChangedEvents = true;
        }

        protected BusinessEntityCollection(IList<T> entities) : base(entities)
        {
            RaiseListChangedEvents = true;
        }

        protected BusinessEntityCollection(bool canRaiseChildEvents)
        {
            RaiseListChangedEvents = canRaiseChildEvents;
        }

        protected BusinessEntityCollection(IList<T> entities,bool canRaiseChildEvents) : base(entities)
        {
            RaiseListChangedEvents = canRaiseChildEvents;
        }

        #endregion IList Members

        public IBusinessEntity GetEntityByGuid(Guid entityGUID)
        {
            return GetEntityByGuidNonGeneric(entityGUID);
        }

        internal IBusinessEntity GetEntityByGuidNonGeneric(Guid entityGUID)
        {
            foreach (IBusinessEntity currentEntity in this)
			{
				if (currentEntity != null)
				{
					if (currentEntity.ID.Equals(entityGUID))
					{
						return currentEntity;
					}
				}
			}
            return null;
        }

	}
}
