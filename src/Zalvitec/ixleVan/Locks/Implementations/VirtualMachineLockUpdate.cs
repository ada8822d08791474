/*
 * Declares the VirtualMachineLockUpdate callback type: a method that receives one
 * VirtualMachineLock and returns nothing, so code can hand a lock to a handler.
 */
using Autofac;

using Zalvitec.BET;
using Zalvitec.BET.Server;
using Zalvitec.BET.ESXHost;

using Zalvitec.Shell;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Interfaces;

using Zalvitec.Logging;

using Zalvitec.ixleVan;

using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Locks.Enumerations;

using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Locks.Implementations
{
	internal delegate void VirtualMachineLockUpdate(VirtualMachineLock vmLock);
}
