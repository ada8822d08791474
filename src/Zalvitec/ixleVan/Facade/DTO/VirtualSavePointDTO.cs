/*
 * Save point for a virtual machine. It identifies the machine by VM UUID and normalizes the stored
 * VM path. Its text form lists its fields and, recursively, every child save point.
 */
using System;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class VirtualSavePointDTO : SavePointDTO
    {
        private string _path;

        public VirtualSavePointDTO(Guid id) : base(id)
        {
        }

        public VirtualMachineNodeDTO SourceVm { get; set; }
        public string VMUUID { get; set; }

        /// <summary>
        /// Prefixes a slash to a non-empty path that lacks one, for example vms/a becomes /vms/a,
        /// while an empty string is stored as is. Assigning null throws NullReferenceException,
        /// because Length is read first.
        /// </summary>
        public string VMPath
        {
            get { return _path; }
            set
            {
                // When path is NOT empty, add / in front so it works with base.Combine()
                if (value.Length > 0 && value.Substring(0, 1) != "/")
                {
                    value = string.Format("/{0}", value);
                }
                _path = value;
            }
        }

        public string HostName { get; set; }

        public IVirtualMachineConfig VirtualMachineConfig { get; set; }

        public override string MachineID
        {
            get { return VMUUID; }
        }

        /// <summary>
        /// Each child's own ToString, which includes that child's children, is written on its own
        /// line inside ChildSavePoints.
        /// </summary>
        public override string ToString()
        {           
            var children = new System.Text.StringBuilder();
            if (Children != null)
                foreach (SavePointDTO child in Children)
                {
                    children.AppendLine(child.ToString());
                }
            return string.Format(
                "[SavePoint-> HostName:{0}, VmName:{1}, VmUuid:{2}, RepositoryName:{3}, RepositoryID:{4}, StartTime:{5}, EndTime:{6}, SpaceSavingTech:{7}, SizeInMbOriginal:{8}, SizeInMbStored:{9}, InventorySourceName:{10}, VmPath:{11}, Manifest:{12}, Config:{13}, ChildSavePoints={14}]",
                HostName, MachineName, VMUUID, RepositoryName, RepositoryID, StartTime, EndTime, SpaceSavingTechTypeID,
                SizeInMbOriginal, SizeInMbStored, InventorySourceName, VMPath, ManifestFileDTO, VirtualMachineConfig, children);
        }
    }
}
