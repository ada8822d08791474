/*
 * Holds a managed object reference apart from the Vim20, Vim25, Vim40 and Vim50 types. Each
 * constructor copies Value and type from one versioned reference and records its version. Each To
 * method builds a new reference of the requested version from the stored Value and Type, so
 * conversion works in any direction.
 */
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim25 = Zalvitec.Vmware.Vim25;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Versioned
{
    internal class ManagedObjectReference
    {
        internal string Value { get; private set; }
        internal string Type { get; private set; }
        /// <summary>
        /// Only the constructors set this, and no To method reads it.
        /// </summary>
        internal VimVersion Version { get; private set; }

        internal ManagedObjectReference(Vim20.ManagedObjectReference mor)
        {
            Version = VimVersion.Vim20;
            // A null mor throws here, so callers must pass a real reference.
            Value = mor.Value;
            Type = mor.type;
        }

        internal ManagedObjectReference(Vim25.ManagedObjectReference mor)
        {
            Version = VimVersion.Vim25;
            Value = mor.Value;
            Type = mor.type;
        }

        internal ManagedObjectReference(Vim40.ManagedObjectReference mor)
        {
            Version = VimVersion.Vim40;
            Value = mor.Value;
            Type = mor.type;
        }

        internal ManagedObjectReference(Vim50.ManagedObjectReference mor)
        {
            Version = VimVersion.Vim50;
            Value = mor.Value;
            Type = mor.type;
        }

        internal Vim20.ManagedObjectReference ToVim20()
        {
            // A reference built from a Vim50 one with Value "vm-12" and type "VirtualMachine"
            // comes back here as a Vim20 reference with the same two values.
            return new Vim20.ManagedObjectReference {Value = Value, type = Type};
        }

        internal Vim25.ManagedObjectReference ToVim25()
        {
            return new Vim25.ManagedObjectReference {Value = Value, type = Type};
        }

        internal Vim40.ManagedObjectReference ToVim40()
        {
            return new Vim40.ManagedObjectReference {Value = Value, type = Type};
        }

        internal Vim50.ManagedObjectReference ToVim50()
        {
            return new Vim50.ManagedObjectReference { Value = Value, type = Type };
        }

    }
}
