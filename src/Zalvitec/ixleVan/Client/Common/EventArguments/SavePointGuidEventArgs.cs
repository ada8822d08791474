using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.Common.EventArguments
{
    /// <summary>
    /// Only Row is set by the constructor. The ids stay Guid.Empty and ListObject and
    /// JobTemplateDTO stay null until assigned.
    /// </summary>
    public class SavePointGuidEventArgs : EventArgs
    {
        public SavePointGuidEventArgs(UltraGridRow row)
        {
            Row = row;
        }

        /// <summary>
        /// Gets or sets the row.
        /// </summary>
        /// <value>The row.</value>
        public UltraGridRow Row { get; set; }

        /// <summary>
        /// Gets or sets the TemplateID of the current job template.
        /// </summary>
        /// <value>The TemplateID.</value>
        public Guid TemplateID { get; set; }

        /// <summary>
        /// Gets or sets the TemplateVersionID of the current job template.
        /// </summary>
        /// <value>The TemplateVersionID.</value>
        public Guid TemplateVersionID { get; set; }

        /// <summary>
        /// Gets or sets the ListObject of the current job template.
        /// </summary>
        /// <value>The ListObject.</value>
        public object ListObject { get; set; }

        /// <summary>
        /// Gets or sets the id of the savepoint.
        /// </summary>
        /// <value>The savepoint id.</value>
        public Guid SavePointId { get; set; }

        /// <summary>
        /// Gets or sets the id of the repository the savepoint is stored in.
        /// </summary>
        /// <value>The repository id.</value>
        public Guid RepositoryId { get; set; }


        public JobTemplateDTO JobTemplateDTO { get; set; }
    }
}
