/*
 * Base inventory node forming a tree through ChildEntities. The KnownType attributes let VM, host,
 * physical machine and backup group subclasses serialize wherever Entity is declared.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Inventory
{
    [DataContract]
    [KnownType(typeof(VMEntity))]
    [KnownType(typeof(HostEntity))]
    [KnownType(typeof(PhysicalMachineEntity))]
    [KnownType(typeof(BackupGroupEntity))]
    public class Entity
    {
        private List<Entity> _childEntities = new List<Entity>(); 

        [DataMember] public EntityType EntityType { get; set; }

        [DataMember] public string OriginatingConnection { get; set; }

        [DataMember] 
        public Entity[] ChildEntities { 
            // Returns a new array on every read, so changing which entries the returned array
            // holds does not change the node's children.
            get { return _childEntities.ToArray(); } 
            set
            {
                // Assigning null is ignored and keeps the current children; a non-null array is
                // copied into a fresh list.
                if(value != null)
                {
                    _childEntities = new List<Entity>(value);
                }
            }
        }

        [DataMember] public bool UserVisible { get; set; }

        [DataMember] public string ParentVirtualizationObjectRefID { get; set; }

        [DataMember] public string VirtualizationObjectRefID { get; set; }

        [DataMember] public object Tag { get; set; }

        [DataMember] public string Name { get; set; }

        [DataMember] public string EntityId { get; set; }
    }
}
