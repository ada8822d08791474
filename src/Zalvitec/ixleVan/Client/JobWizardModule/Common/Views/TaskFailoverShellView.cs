using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    /// <summary>
    /// The dialog that edits a replication job's task failover settings: shows the job module's failover settings view
    /// in its workspace, with Save and Cancel.
    /// </summary>
    [SmartPart]
    public class TaskFailoverShellView : Form, ITaskFailoverShellView
    {
        private TaskFailoverShellPresenter _presenter;
        private readonly DeckWorkspace _workSpace;
        private readonly Label _message;

        public TaskFailoverShellView()
        {
            _workSpace = new DeckWorkspace { Dock = DockStyle.Fill, Name = "taskFailoverWorkspace" };
            _message = new Label { Dock = DockStyle.Top, Height = 30, Padding = new Padding(6) };
            Button saveButton = new Button { Text = "Save", DialogResult = DialogResult.OK, Width = 80 };
            Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Width = 80 };
            saveButton.Click += delegate { Save(); };
            cancelButton.Click += delegate { Cancel(); };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(saveButton);
            Controls.Add(_workSpace);
            Controls.Add(_message);
            Controls.Add(buttons);
            AcceptButton = saveButton;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(520, 420);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            Text = "Task Failover";
        }

        [CreateNew]
        public TaskFailoverShellPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>The workspace that shows the failover settings view.</summary>
        public DeckWorkspace WorkSpace
        {
            get { return _workSpace; }
        }

        public string Title
        {
            set { Text = value; }
        }

        public string Message
        {
            set { _message.Text = value; }
        }

        public void Save()
        {
            _presenter.Save();
        }

        public void Cancel()
        {
            _presenter.Cancel();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.InitializeView();
        }
    }
}
