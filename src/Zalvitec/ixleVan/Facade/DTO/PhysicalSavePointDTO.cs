using System;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class PhysicalSavePointDTO : SavePointDTO
    {
        public IPhysicalMachineConfig PhysicalMachineConfig { get; set; }

        /// <summary>
        /// Creates a save point with the given ID.
        /// </summary>
        /// <param name="id">The ID of the save point.</param>
        public PhysicalSavePointDTO(Guid id) : base(id)
        {
        }

        /// <summary>
        /// Gets or sets the PMUUID.
        /// </summary>
        /// <value>The PMUUID.</value>
        public string PMUUID { get; set; }

        /// <summary>
        /// Gets the machine ID.
        /// </summary>
        /// <value>The machine ID.</value>
        public override string MachineID
        {
            get { return PMUUID; }
        }


        public override string ToString()
        {
            var children = new System.Text.StringBuilder();
            if (Children != null)
                foreach (SavePointDTO child in Children)
                {
                    children.AppendLine(child.ToString());
                }
            return string.Format(
                "[SavePoint-> PmName:{0}, PmUuid:{1}, RepositoryName:{2}, RepositoryID:{3}, StartTime:{4}, EndTime:{5}, SpaceSavingTech:{6}, SizeInMbOriginal:{7}, SizeInMbStored:{8}, InventorySourceName:{9}, Manifest:{10}, ChildSavePoints={11}]",
                MachineName, PMUUID, RepositoryName, RepositoryID, StartTime, EndTime, SpaceSavingTechTypeID,
                SizeInMbOriginal, SizeInMbStored, InventorySourceName, ManifestFileDTO, children);
        }
    }
}
