/*
 * Keeps one shell per Guid in a static dictionary guarded by LockObject. GetShell creates a shell
 * on the first request and otherwise returns the stored one. The UpdateShell overloads replace the
 * entry with a new shell only when host, user, password or port differ, and return null when
 * nothing changed.
 */
using System;
using System.Collections.Generic;

namespace Zalvitec.BET.PhysicalAppliance
{
    public static class PhysicalApplianceShellManager
    {
        private static readonly object LockObject = new object();
        private static readonly Dictionary<Guid, PhysicalApplianceShell> PhysicalApplianceShellList = new Dictionary<Guid, PhysicalApplianceShell>();

        public static PhysicalApplianceShell GetShell(Guid id, string host, string user, string password, int port)
        {
            PhysicalApplianceShell shell;

            lock(LockObject)
            {
                PhysicalApplianceShellList.TryGetValue(id, out shell);

                // Connection arguments are used only on creation; an existing shell for the id is
                // returned even if they differ.
                if (shell == null)
                {
                    shell = new PhysicalApplianceShell(host, user, password, port);

                    PhysicalApplianceShellList.Add(id, shell);
                }
            }
            return shell;
        }

        public static void RemoveShell(Guid id)
        {
            lock(LockObject)
            {
                // Only the dictionary entry is removed; the shell is not disposed here.
                if (PhysicalApplianceShellList.ContainsKey(id))
                    PhysicalApplianceShellList.Remove(id);
            }
        }

        public static PhysicalApplianceShell UpdateShell(PhysicalApplianceShell oldShell, Guid id, string host, string user, string password, int port)
        {
            if (oldShell == null) return null;
           
            PhysicalApplianceShell newShell = null;
            
            // The comparison runs outside the lock, and the old shell is neither disposed nor
            // required to be the registered one. Remove followed by Add also inserts the shell
            // when the id was absent.
            if (!oldShell.IsConnectionEqual(host, user, password, port))
            {
                newShell = new PhysicalApplianceShell(host, user, password, port);
                
                lock(LockObject)
                {
                    PhysicalApplianceShellList.Remove(id);
                    PhysicalApplianceShellList.Add(id, newShell);
                }
            }
            return newShell;
        }

        public static PhysicalApplianceShell UpdateShell(Guid id, string host, string user, string password, int port)
        {
            PhysicalApplianceShell newShell;
            PhysicalApplianceShell oldShell;

            lock(LockObject)
            {
                // Lookup, comparison and replacement all happen under one lock, and an unknown id
                // returns null.
                if (!PhysicalApplianceShellList.TryGetValue(id, out oldShell)) return null;
                if (!oldShell.IsConnectionEqual(host, user, password, port))
                {
                    newShell = new PhysicalApplianceShell(host, user, password, port);
                    PhysicalApplianceShellList.Remove(id);
                    PhysicalApplianceShellList.Add(id, newShell);
                }
                else
                    return null;
            }
            return newShell;
        }
    }
}
