using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.Scheduling;
using Microsoft.Practices.EnterpriseLibrary.Caching;


namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    public interface IJobTemplateBE :  IDisposable, ICacheItemRefreshAction
    {
        #region Properties
        Guid ID { get; }
        Guid TemplateVersionId { get; set; }
        string Name { get; set; }

        string Description { get; set; }

        Boolean IsEnabled { get; set; }
        List<string> NotificationList { get; set; }
        List<TransportTypeDTO> TransportFailoverList { get; set; }
        RecurrenceDTO RecurrenceSchedule { get; set; }
        IRecurrenceBECollection RecurrenceList { get; }

        JobActionTypes JobAction { get; set; }
        #endregion

        #region IBusinessEntity Overhead
        /// <summary>
        /// Gets the type of the DTO.
        /// </summary>
        /// <value>The type of the DTO.</value>
        Type DTOType{ get; }

        /// <summary>
        /// Gets a value indicating whether this instance is empty.
        /// </summary>
        /// <value><c>true</c> if this instance is empty; otherwise, <c>false</c>.</value>
        bool IsEmpty { 
            get; 
        }

        /// <summary>
        /// Gets the sync root.
        /// </summary>
        /// <value>The sync root.</value>
        object SyncRoot { get; }
        #endregion

        void AddNotifyUsers(String EmailAddress);
        void RemoveNotifyUsers(String EmailAddress);

        void RunNow();
        void RemoveSchedule();
        void Schedule();

        void Save();

        /// <summary>
        /// Marks to be deleted.
        /// DTO won't be physically deleted until it is saved.
        /// </summary>
        void MarkToBeDeleted();

        JobTemplateDTO GetDTOCopy();
    }
}
