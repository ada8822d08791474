/*
 * Picks and builds the dependency manager that suits where commands will run: the local machine,
 * the physical host, or a remote Unix host over SSH. For SSH targets, CreateDependencyManager(ctx)
 * opens one adapter and probes in a fixed order: virtual appliance version, then RestoreOS
 * version, then uname. The first probe that succeeds decides the result. The two version probes
 * log and swallow their errors, so a failing probe simply falls through to the next check. The
 * adapter is disposed before the final manager is returned; every manager is built from the
 * context, not from the adapter.
 */
using System;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.LinuxVA;
using Zalvitec.BET.RestoreDisk;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Commands.Unix.Native;
using Zalvitec.Shell.DependencyManagement;
using SshShellCommandContext = Zalvitec.Shell.Commands.Unix.SshShellCommandContext;

namespace Zalvitec.BET.DependencyManagement
{
    public class DependencyManagerFactory : IDependencyManagerFactory
    {
        public IDependencyManager CreateDependencyManager()
        {
            return new LocalDependencyManager(ExecutionContext.Local);
        }

        public IDependencyManager CreatePhysicalDependencyManager()
        {
            return new LocalDependencyManager(ExecutionContext.PhysicalHost);
        }

        public IDependencyManager CreateDependencyManager(SshShellCommandContext ctx)
        {
            ExecutionContext executionContext = ExecutionContext.Linux24;
            // The using block disposes the adapter on every exit, including the early returns from
            // the appliance and RestoreOS branches.
            using (SshAdapter adapter = new SshAdapter(ctx))
            {
                string vaVersion;
                if (IsVzVirtualAppliance(adapter, out vaVersion))
                {
                    executionContext = ExecutionContext.VirtualAppliance;
                    return new VaDependencyManager(ctx, executionContext);
                }

                string rosVersion;
                if( IsRestoreOS( adapter, out rosVersion ) )
                {
                    executionContext = ExecutionContext.DdreClient;
                    return new UnixHostDependencyManager(ctx, executionContext);
                }

                ShellCommandUname cmd = new ShellCommandUname();
                adapter.Execute(cmd);
                // Only the kernel release and processor decide this. For example, "2.6.32" on
                // x86_64 gives Linux26_64bit, "2.4.20" gives Linux24, and "3.10" or a 32-bit 2.6
                // kernel keeps the Linux24 default set at the top.
                if (IsLinux24Host(cmd))
                {
                    executionContext = ExecutionContext.Linux24;
                }
                else if (IsLinux24_64Host(cmd))
                {
                    executionContext = ExecutionContext.Linux26_64bit;
                }
            }

            return new UnixHostDependencyManager(ctx,executionContext);
        }

        public IDependencyManager CreateVirtualApplianceDependencyManager(SshShellCommandContext ctx)
        {
            return new VaDependencyManager(ctx, ExecutionContext.VirtualAppliance);
        }

        private static bool IsLinux24Host(ShellCommandUname cmd)
        {
            return cmd.KernelRelease.StartsWith("2.4");
        }

        private static bool IsLinux24_64Host(ShellCommandUname cmd)
        {
            return ( cmd.KernelRelease.StartsWith("2.6")
                     && cmd.Processor == ShellCommandUname.ProcessorType.x86_64 );
        }

        /// <summary>
        /// A null reply counts as "not an appliance". Any exception is logged with the host and
        /// also yields false with a null version, so callers never see the probe throw.
        /// </summary>
        public static bool IsVzVirtualAppliance(SshAdapter adapter, out string vaVersion)
        {
            try
            {
                ShellCommandVaVersion cmd = new ShellCommandVaVersion();
                vaVersion = (string)adapter.Execute(cmd);
                return (vaVersion != null);
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("Error occurred while checking version for VA {0}: {1}", adapter.Context.Host, e.Message);
                Logger.Get().WriteError(e);
                vaVersion = null;
                return false;
            }
        }

        /// <summary>
        /// Mirrors the appliance probe: a non-null version string means RestoreOS, and an exception
        /// is logged and yields false.
        /// </summary>
        public static bool IsRestoreOS( SshAdapter adapter, out string rosVersion )
        {
            try
            {
                var cmd = new ShellCommandRestoreOsVersion();
                rosVersion = (string)adapter.Execute( cmd );
                return ( rosVersion != null );
            }
            catch( Exception e )
            {
                Logger.Get().WriteError( "Error occurred while checking for RestoreOS" );
                Logger.Get().WriteError( e );
                rosVersion = null;
                return false;
            }
        }
    }
}
