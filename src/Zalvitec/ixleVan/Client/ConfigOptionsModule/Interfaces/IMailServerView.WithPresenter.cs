/*
 * Contract for the mail server screen: it takes its presenter, shows one email settings object and
 * returns the edited one.
 */
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces
{
    public interface IMailServerView
    {
        MailServerPresenter Presenter { set; }
        void SetData(ConfigOptionsEmailDTO config);
        ConfigOptionsEmailDTO GetData();
        
    }
}
