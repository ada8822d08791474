using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Xunit;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.Services;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Repositories;
using ixleVan.Tests.Service;

namespace ixleVan.Tests.Shell
{
    /// <summary>
    /// The startup wizard's repository step (and My Repositories > Add): an SFTP repository in a new, empty folder of
    /// this machine's SFTP server (build/host.sh) is verified by the service and saved.
    /// </summary>
    [Collection("ixleVan service on 8090")]
    public class AddSftpRepositoryTests
    {
        [Fact]
        public void AddSftpRepository_NewEmptyFolder_IsSaved()
        {
            string name = "w1sftp-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            ServiceTests.WithService(service =>
            {
                var repositories = ServiceTests.Provider<IRepositoryProvider>();
                var view = new View();
                Assert.NotNull(ServiceTests.WhenStarted(service, () => repositories.GetAll()));
                var workItem = new ControlledWorkItem<AddSftpRepositoryWorkItemController>();
                workItem.Services.AddNew<RepositoryService, IRepositoryProvider>();
                var presenter = new AddSFTPRepositoryPresenter(workItem) { View = view, RepositoryService = repositories };
                presenter.Initialize(new AddRepositoryInputArgs(new SFTPRepositoryDTO(), AddEditMode.Add));
                presenter.Initialize();
                var validator = presenter.SFTPValidator;
                validator.RepositoryName = name;
                validator.HostName = "127.0.0.2";
                validator.TargetDirectory = "/srv/ixlevan-repo/" + name;
                validator.UserName = "ixlevan";
                validator.Password = "ixlevan";
                validator.Port = 2222;

                typeof(AddRepositoryPresenter<SFTPRepositoryDTO>).GetMethod("AddOrUpdateRepositoryAsync", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(presenter, null);

                Assert.Null(view.Error);
                Assert.Equal(DialogResult.OK, view.Result);
                Assert.Contains(repositories.GetAll(), r => r.Name == name);
            });
        }

        /// <summary>A CIFS location whose folder is named as its share keeps that folder in its target directory.</summary>
        [Fact]
        public void AddCifsRepository_FolderNamedAsShare_KeepsTheFolder()
        {
            var workItem = new ControlledWorkItem<AddCifsRepositoryWorkItemController>();
            workItem.Services.AddNew<RepositoryService, IRepositoryProvider>();
            var presenter = new AddCifsRepositoryPresenter(workItem);
            presenter.CIFSValidator.UserName = "ixlevan";
            presenter.CIFSValidator.Location = @"\\127.0.0.1\srv\srv\r1";
            var type = typeof(AddRepositoryPresenter<CIFSRepositoryDTO>);
            type.GetMethod("CreateRepositoryDTOFromValidator", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(presenter, null);
            var dto = (CIFSRepositoryDTO)type.GetProperty("RepositoryDTO", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(presenter);
            Assert.Equal("srv/r1", dto.TargetDirectory);
        }

        private class View : IAddRepositoryView
        {
            public string Error;
            public DialogResult? Result;
            public void SetError(string message) { Error = message; }
            public void Close(DialogResult result) { Result = result; }
            public void Initialize() { }
            public void ShowView() { }
            public void Dispose() { }
            public void UpdateControlForEditMode() { }
            public void Reset() { }
            public void Update(RepositoryDTO dto) { }
            public void SetLocation(string location) { }
            public void UpdateMessage(Guid msgId, string msg, Image image) { }
            public void CloseStatusBox() { }
            public void CancelAdd(string reason) { Error = reason; }
            public bool ValidateParameters() { return true; }
            public bool WaitForAction(AddRepositoryViewActionType action) { return false; }
            public void SetWaitForProcess(bool isWaiting) { }
            public void EnableStatusBox(bool enable) { }
        }
    }
}
