using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Views
{
    /// <summary>
    /// The Database option page: the database the service uses (server, user) and the purge of the job history older
    /// than a date.
    /// </summary>
    [SmartPart]
    public class DatabaseView : BaseConfigView, IDialogView
    {
        private readonly Label _server = new Label { AutoSize = true, Location = new Point(150, 80) };
        private readonly Label _user = new Label { AutoSize = true, Location = new Point(150, 105) };
        private readonly DateTimePicker _purgeBefore = new DateTimePicker { Location = new Point(150, 160), Width = 200 };
        private DatabasePresenter _presenter;
        private ConfigOptionsDatabaseDTO _dto;

        public DatabaseView()
        {
            ViewHeader.Title = ixleVanCommonStrings.DatabaseConfiguration;
            ViewHeader.Description = ixleVanCommonStrings.DatabaseDescription;
            _purgeBefore.Value = DateTime.Today.AddMonths(-3);
            Button purge = new Button { Text = "Purge", Location = new Point(360, 159), AutoSize = true };
            purge.Click += PurgeClick;
            basePanel.Controls.AddRange(new Control[]
            {
                new Label { Text = ixleVanCommonStrings.DatabaseServerColon, AutoSize = true, Location = new Point(20, 80) }, _server,
                new Label { Text = ixleVanCommonStrings.DatabaseUser, AutoSize = true, Location = new Point(20, 105) }, _user,
                new Label { Text = "Purge job history older than:", AutoSize = true, Location = new Point(20, 140) }, _purgeBefore, purge
            });
            HasValidated = true;
        }

        [CreateNew]
        public DatabasePresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public bool HasValidated { get; set; }

        public void SetData(ConfigOptionsBaseDTO dto)
        {
            _dto = dto as ConfigOptionsDatabaseDTO;
            if (_dto != null)
            {
                _server.Text = _dto.Server;
                _user.Text = _dto.User;
            }
        }

        public ConfigOptionsBaseDTO GetData()
        {
            return _dto;
        }

        public ConfigOptionsBaseDTO GetDataResources()
        {
            return _dto;
        }

        public ConfigOptionsBaseDTO GetDataTimeout()
        {
            return _dto;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            _presenter.InitializeView();
        }

        private void PurgeClick(object sender, EventArgs e)
        {
            string question = string.Format("Remove the job history older than {0:d}?", _purgeBefore.Value);
            if (MessageBox.Show(this, question, ixleVanCommonStrings.Database, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                _presenter.PurgeData(_purgeBefore.Value.Date);
        }
    }
}
