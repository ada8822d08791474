using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    public class ConnectionModifyEventArgs<TDTO> : EventArgs where TDTO : DTOBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ConnectionModifyEventArgs&lt;TDTO&gt;"/> class.
        /// </summary>
        /// <param name="items">The items.</param>
        /// <param name="type">The type.</param>
        public ConnectionModifyEventArgs(List<TDTO> items, ConnectionTypes type)
        {
            Items = items;
            ConnectionType = type;
        }

        [SuppressMessage("Microsoft.Usage", "CA2214:DoNotCallOverridableMethodsInConstructors")]
        public ConnectionModifyEventArgs(TDTO item, ConnectionTypes type, AsyncResultArgs state)
        {
            Items = new List<TDTO> { item };
            ConnectionType = type;
            ResultArgs = state;
            Status = state.ResultMessage;
        }

        public ConnectionModifyEventArgs(TDTO item, ConnectionTypes type, string status)
        {
            Items = new List<TDTO> { item };
            ConnectionType = type;
            ResultArgs = new AsyncResultArgs(Guid.Empty, AsyncResultArgs.ResultStates.Completed, default(AsyncResultArgs.OperationType));
            Status = status;
        }


        /// <summary>
        /// Gets or sets the items.
        /// </summary>
        /// <value>The items.</value>
        public List<TDTO> Items { get; set; }

        /// <summary>
        /// Gets or sets the type of the connection.
        /// </summary>
        /// <value>The type of the connection.</value>
        public ConnectionTypes ConnectionType { get; set; }

        /// <summary>
        /// Gets or sets the result args.
        /// </summary>
        /// <value>The result args.</value>
        public AsyncResultArgs ResultArgs { get; set; }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        /// <value>The status.</value>
        public string Status { get; set; }
    }
}
