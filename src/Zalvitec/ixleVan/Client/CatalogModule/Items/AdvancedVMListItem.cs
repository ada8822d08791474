using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Infragistics.Win;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.CatalogModule.Items
{
    /// <summary>
    /// A VM of a repository with its save points that hold catalog data (advanced search: the VMs to search in).
    /// </summary>
    public class AdvancedVMListItem
    {
        private readonly VirtualMachineNodeDTO _vm;

        public AdvancedVMListItem(VirtualMachineNodeDTO vm, RepositoryDTO repository, List<SavePointDTO> savePoints)
        {
            _vm = vm;
            RepositoryDTO = repository;
            SavePointDTOList = savePoints;
        }

        [ColumnHeader("VirtualMachine", 1, 200)]
        public string Name
        {
            get { return _vm.Name; }
        }

        [ColumnHeader("Repository", 2, 150)]
        public string RepositoryName
        {
            get { return RepositoryDTO.Name; }
        }

        [ColumnHeader("SavePoints", 3, 80, HAlign.Right)]
        public int SavePointCount
        {
            get { return SavePointDTOList.Count; }
        }

        public RepositoryDTO RepositoryDTO { get; private set; }

        public List<SavePointDTO> SavePointDTOList { get; private set; }
    }
}
