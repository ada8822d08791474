using System;
using System.Collections.Generic;
using System.Threading;

using Zalvitec.TaskFramework;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;


namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    public interface IJobBE : IBusinessEntity<JobDTO>
    {
        #region Properties

        /// <summary>
        /// Settable, so replacing the handle while others wait leaves them waiting on the old one.
        /// </summary>
        EventWaitHandle JobCompletedWaitHandle { get; set; }
        string Name { get; set; }
        /// <summary>
        /// Held apart from Name, so the two can differ.
        /// </summary>
        String ValidatedName { get; set; }

        Guid TemplateID { get; set; }
        DateTime StartedOn{ get; set; }
        DateTime FinishedOn { get; set; }
        JobStatusTypes Status { get; set; }
        JobStateTypes State { get; set; }
        String Error { get; set; }
        #endregion

        #region IBusinessEntity Overhead
        /// <summary>
        /// Gets the type of the DTO.
        /// </summary>
        /// <value>The type of the DTO.</value>
        new Type DTOType{ get; }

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

        /// <summary>
        /// Runs this instance.
        /// </summary>
        void Run();


        /// <summary>
        /// Cancels this instance.
        /// </summary>
        /// <returns></returns>
        Boolean Cancel();

        void SetStarted();
        /// <summary>
        /// SetCompleted has overloads with and without an error message. The Error property holds
        /// the message as a string.
        /// </summary>
        void SetCompleted(JobStatusTypes status);
        void SetCompleted(JobStatusTypes status, string errorMessage);

        JobDTO GetDTOCopy();
        /// <summary>
        /// Save is what commits a MarkToBeDeleted call, as that method's note says.
        /// </summary>
        void Save();

        /// <summary>
        /// Marks to be deleted.
        /// DTO won't be physically deleted until it is saved.
        /// </summary>
        new void MarkToBeDeleted();

        /// <summary>
        /// Returns the IDs of the job's tasks as Guids.
        /// </summary>
        List<Guid> GetTaskIDs();

    }
}
