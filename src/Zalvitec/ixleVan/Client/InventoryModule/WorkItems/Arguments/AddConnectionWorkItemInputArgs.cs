namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments
{
    using System;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Facade.Enumerations;

    /// <summary>
    /// Provides a data structure to pass input arguments to the work item controller that pops up
    /// a dialog that accepts a host connection and credentials.
    /// </summary>
    public class AddConnectionWorkItemInputArgs : AddEditInputArgs<ConnectionDTO>
    {
        #region Constructors

        /// <summary>
        /// Constructor which creates an input argument set to add a new type of content
        /// that has a name.
        /// </summary>
        /// <param name="type">Type of the server we're attempting to add.</param>
        /// <param name="name">Name of the host or virtual center to add.</param>
        public AddConnectionWorkItemInputArgs(ConnectionTypes type, string name)
            : base(null, AddEditMode.Add)
        {
            // In add mode the base holds no DTO, so the type and the name are the only input the
            // dialog gets. The edit constructor leaves both at their defaults: the default enum
            // value and a null name.
            this.ConnectionType = type;
            this.VCHostName = name;
        }

        /// <summary>
        /// Constructor which treats the work item controller as edit mode.
        /// </summary>
        /// <param name="dto">Data transfer object containing the credentials that
        /// the work item controller will use.</param>
        public AddConnectionWorkItemInputArgs(ConnectionDTO dto)
            : base(dto, AddEditMode.Edit)
        {
            // Do nothing at this time
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the type of the connection.
        /// </summary>
        /// <value>The type of the connection.</value>
        public ConnectionTypes ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the name of the VC or host.
        /// </summary>
        /// <value>The name of the VC host.</value>
        public string VCHostName { get; set; }

        #endregion Properties
    }
}
