using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Views;
using Zalvitec.ixleVan.Client.JobModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobModule.Views
{
    /// <summary>
    /// Options: catalog settings (catalog data collection on or off) and the catalog service's state and queue.
    /// </summary>
    [SmartPart]
    public class CatalogView : BaseConfigView, ICatalogView
    {
        private readonly CheckBox _chkEnableCatalog = new CheckBox();
        private readonly Label _lblServiceStatus = new Label();
        private readonly ListBox _lstQueue = new ListBox();
        private readonly Button _btnRefresh = new Button();
        private CatalogPresenter _presenter;

        public CatalogView()
        {
            ViewHeader.Title = ixleVanCommonStrings.Catalog;
            ViewHeader.Description = ixleVanCommonStrings.EnableCatalogDataCollection;

            TableLayoutPanel layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(8) };
            _chkEnableCatalog.Text = ixleVanCommonStrings.EnableCatalogDataCollection;
            _chkEnableCatalog.AutoSize = true;
            _lblServiceStatus.AutoSize = true;
            _btnRefresh.Text = ixleVanCommonStrings.Refresh;
            _btnRefresh.Click += delegate { _presenter.RefreshServiceStatus(); };
            _lstQueue.Dock = DockStyle.Fill;
            layout.Controls.Add(_chkEnableCatalog);
            layout.Controls.Add(_lblServiceStatus);
            layout.Controls.Add(new Label { Text = ixleVanCommonStrings.Queuecontents, AutoSize = true });
            layout.Controls.Add(_lstQueue);
            layout.Controls.Add(_btnRefresh);
            Controls.Add(layout);
            layout.BringToFront();

            Load += delegate { _presenter.InitializeView(); };
        }

        [CreateNew]
        public CatalogPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        public void SetData(ConfigOptionsCatalogDTO catalogDto)
        {
            _chkEnableCatalog.Checked = catalogDto != null && catalogDto.CatalogEnabled;
        }

        public ConfigOptionsBaseDTO GetData()
        {
            return new ConfigOptionsCatalogDTO(_chkEnableCatalog.Checked);
        }

        public void SetServiceProperties(bool serviceAvailable, IEnumerable<string> queueContent)
        {
            _lblServiceStatus.Text = ixleVanCommonStrings.CatalogServiceStatus + " " + (serviceAvailable ? ixleVanCommonStrings.Running : ixleVanCommonStrings.Unavailable);
            _lstQueue.Items.Clear();
            if (queueContent != null)
            {
                foreach (string item in queueContent)
                    _lstQueue.Items.Add(item);
            }
        }
    }
}
