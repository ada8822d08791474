/*
 * Contract for a mail server view that exchanges a ConfigOptionsBaseDTO and carries a settable
 * validation flag.
 */
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces
{
    public interface IMailServerView
    {
	    bool HasValidated { get; set; }
        void SetData(ConfigOptionsBaseDTO dto);
        ConfigOptionsBaseDTO GetData();
    }
}
