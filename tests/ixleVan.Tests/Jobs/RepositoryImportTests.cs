using System;
using System.Diagnostics;
using System.Linq;
using Xunit;
using ixleVan.Tests.Backup;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;

namespace ixleVan.Tests.Jobs
{
    [Collection("ixleVan service on 8090")]
    public class RepositoryImportTests : IClassFixture<BackupTests.Managers>
    {
        private readonly BackupTests.Managers _managers;

        public RepositoryImportTests(BackupTests.Managers managers)
        {
            _managers = managers;
        }

        /// <summary>
        /// A copy of an SFTP repository's folder as the product's backup writes it (app01 backed up full, then
        /// incremental, then differential), unknown to the database at its new place, is verified as the Add SFTP dialog
        /// verifies it (its save points listed) and imported read only with its save points, each with its VM configuration,
        /// whose files are found whole (the check before a file-level restore from it), the children rooted at the full.
        /// </summary>
        [Fact]
        public void RepositoryWrittenByABackup_IsImportedWithItsSavePoints()
        {
            new BackupTests(_managers).WithManagers((container, template, sftp) =>
            {
                Assert.Equal(TaskStatusTypes.Success, BackupTests.RunBehindTheCheck(container, template).Status.Status);
                Assert.Equal(TaskStatusTypes.Success, BackupTests.RunBehindTheCheck(container, template).Status.Status);
                template.SpaceSavingTechnologyTypes = SpaceSavingTechnologyTypes.Differential;
                Assert.Equal(TaskStatusTypes.Success, BackupTests.RunBehindTheCheck(container, template).Status.Status);
                string folder = "/" + sftp.TargetDirectory.TrimStart('/') + "-copy";
                Process.Start("cp", "-a /" + sftp.TargetDirectory.TrimStart('/') + " " + folder).WaitForExit();
                var repository = new SFTPRepositoryDTO
                {
                    Name = "import-" + Guid.NewGuid().ToString("N").Substring(0, 8), HostName = "127.0.0.2", Port = 2222, Timeout = 600,
                    TargetDirectory = folder, UserName = "ixlevan", UserPassword = "ixlevan", EncryptionKey = string.Empty
                };
                var repositories = _managers.Manager<IRepositoryProvider>("RepositoryManager");

                Assert.Equal(3, repositories.VerifyRepository(repository).ExistingSavePoints.Count(p => p.MachineName == "app01"));
                repositories.Import(repository, true);
                RepositoryDTO imported = repositories.GetAll().Single(r => r.Name == repository.Name);
                var savePoints = repositories.GetAllSavePointsByRepositoryID(imported.ID);
                Assert.Equal(3, savePoints.Count);
                Guid full = savePoints.Single(p => p.RootSavePointID == null).ID;
                Assert.All(savePoints.Where(p => p.ID != full), p => Assert.Equal(full, p.RootSavePointID));
                foreach (SavePointDTO savePoint in savePoints)
                {
                    Assert.Equal("app01", ((VirtualSavePointDTO)repositories.GetSavePoint(savePoint.ID)).VirtualMachineConfig.Name);
                    repositories.VerifySavepointIntegrity(imported.ID, savePoint.ID);
                }
            });
        }
    }
}
