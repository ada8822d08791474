/*
 * Row model for a save-point refresh list, copied from a DTO at construction. It starts checked
 * and enabled, Created is fixed as text, and Status stays null until set.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;


namespace Zalvitec.ixleVan.Client.RepositoryModule.Items
{
    public class RefreshSavePointItem
    {
        public RefreshSavePointItem(SavePointDTO dto)
        {
            Name = dto.MachineName;
            // In a custom format string, "/" and ":" are replaced by the current culture's date
            // and time separators.
            Created = dto.StartTime.ToString("MM/dd/yyyy HH:mm:ss");
            Check = true;
            Enabled = true;
            DTO = dto;
        }

        public bool Check { get; set; }
        public String Name { get; set; }
        public String Created { get; set; }
        public String Status { get; set; }
        public bool Enabled { get; set; }
        public SavePointDTO DTO { get; set; }
    }
}
