namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments
{
    using System.Collections.Generic;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Facade.Enumerations;

    /// <summary>
    /// Provides a marshalling object between the model and the edit multi connection work item that
    /// we send when we're editing multiple connections.
    /// </summary>
    public class EditMultiConnectionWorkItemInputArgs<TDTO> : MultiEditInputArgs<TDTO> where TDTO : Zalvitec.Common.DTO.DTOBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditMultiConnectionWorkItemInputArgs{TDTO}"/> class.
        /// </summary>
        /// <param name="editList">The edit list.</param>
        /// <param name="type">The type of the connection.</param>
        public EditMultiConnectionWorkItemInputArgs(List<TDTO> editList, ConnectionTypes type)
            : base(editList)
        {
            // The type is fixed at construction, and the list goes to MultiEditInputArgs. It is
            // kept apart because TDTO alone, such as InventoryNodeDTO for VCs, does not say what
            // kind of connection is being edited.
            this.ConnectionType = type;
        }

        /// <summary>
        /// Gets the type of the connection.
        /// </summary>
        /// <value>The type of the connection.</value>
        public ConnectionTypes ConnectionType { get; private set; }
    }
}
