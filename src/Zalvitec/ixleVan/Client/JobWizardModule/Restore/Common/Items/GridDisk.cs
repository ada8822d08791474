/*
 * Holds the fields common to disk grid rows; subclasses override Name.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items
{
    public class GridDisk
    {
        public bool Enabled { get; set; }
        public virtual string Name { get; set; }
        public bool IsThinDisk { get; set; }
    }
}
