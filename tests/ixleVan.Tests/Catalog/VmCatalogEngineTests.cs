using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Xunit;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Loggers;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace ixleVan.Tests.Catalog
{
    public class VmCatalogEngineTests
    {
        /// <summary>An interface answered by a function of the member's name and arguments (null: the type's default).</summary>
        private class Stub<T> : RealProxy
        {
            private readonly Func<string, object[], object> _answer;

            private Stub(Func<string, object[], object> answer) : base(typeof(T)) { _answer = answer; }

            public static T Of(Func<string, object[], object> answer) { return (T)new Stub<T>(answer).GetTransparentProxy(); }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                Type type = ((MethodInfo)call.MethodBase).ReturnType;
                try
                {
                    object result = _answer(call.MethodName, call.Args) ?? (type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null);
                    return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
                }
                catch (Exception e)
                {
                    return new ReturnMessage(e, call);
                }
            }
        }

        /// <summary>
        /// A VM's disk cataloged (as a backup task's cataloging thread runs the engine) while the repository's catalog save
        /// throws (the catalog manager unreachable): the failure is logged for the disk and the engine ends, the process lives on.
        /// </summary>
        [Fact]
        public void CatalogDisk_RepositorySaveThrows_TheFailureIsLoggedAndTheEngineEnds()
        {
            var disk = new VirtualMachineDisk { StubFileName = "[datastore1] web01/web01.vmdk", SCSIID = "0:0" };
            var host = Stub<IHostSystemNodeBE>.Of((name, args) => name == "get_Version" ? "5.0.0" : name == "get_Name" ? "127.0.0.2" : null);
            var connection = new HostConnectionDTO("127.0.0.2", new SshCredentialsDTO("ixlevan", "ixlevan", "vmware", 1, 2222), new WebServiceCredentialsDTO("root", "vmware", 1));
            var vm = Stub<IVirtualMachineNodeBE>.Of((name, args) =>
                name == "get_Disks" ? new List<VirtualMachineDisk> { disk } : name == "get_PreferredConnection" ? connection : name == "get_Name" ? "web01" :
                name == "get_ParentHostSystemNodeBE" ? host : name == "get_ManagedObjectReference" ? new Zalvitec.Vmware.Vim20.ManagedObjectReference { Value = "vm-112" } : (object)null);
            var task = Stub<IBackupJobTaskBE>.Of((name, args) =>
                name == "get_SourceVm" ? vm : name == "get_IncludedDisks" ? new List<int> { 0 } : name == "get_RepositoryDTO" ? new CIFSRepositoryDTO(Guid.NewGuid()) :
                name == "get_TaskManifest" ? Stub<IManifestFileBE>.Of((n, a) => null) : (object)null);
            var repository = Stub<IRepositoryService>.Of((name, args) =>
            {
                if (name == "SaveCatalog") throw new InvalidOperationException("repository unreachable");
                return null;
            });
            var devices = Stub<ITargetDeviceFactory>.Of((name, args) => new VddkTargetDevice((string)args[0], "127.0.0.2", "root", "vmware", 0, "vm-112", "", "5.0.0", true, ExecutionContext.Remote));
            var messages = new List<string>();
            var log = Stub<IUserLogger>.Of((name, args) =>
            {
                if (name == "WriteMessage") lock (messages) messages.Add(args.Length == 1 ? (string)args[0] : string.Format((string)args[0], (object[])args[1]));
                return null;
            });

            Type engineType = typeof(BackupGroupCache).Assembly.GetType("Zalvitec.ixleVan.Domain.Engine.VmCatalogEngine", true);
            var engine = (ICatalogEngine)Activator.CreateInstance(engineType, task, "", repository, Stub<ILockDescriptorFactory>.Of((n, a) => null), devices, log,
                Stub<IAdapterFactory>.Of((n, a) => null), Stub<IDependencyManagers>.Of((n, a) => null));

            engine.Start();

            lock (messages)
                Assert.Contains(messages, m => m.Contains(disk.StubFileName) && m.Contains("repository unreachable"));
        }
    }
}
