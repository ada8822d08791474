/*
 * Adapts a save-point DTO into a two-column row, with Name taken from the machine name and Created
 * from the start time. The ColumnHeader attributes place Name at position 0 and Created at 1.
 */
using System;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Items
{
    internal class AddRepositoryVMItem
    {
        public AddRepositoryVMItem(SavePointDTO dto)
        {
            SavePointDTO = dto;
        }

        private SavePointDTO SavePointDTO { get; set; }

        [ColumnHeader("Name", 0, 200)]
        public String Name
        {
            get { return SavePointDTO.MachineName; }
        }

        [ColumnHeader("Created", 1, 100)]
        public DateTime DateCreated
        {
            get { return SavePointDTO.StartTime; }
        }
    }
}
