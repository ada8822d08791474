/*
 * Declares a dialog view contract: SetData takes a ConfigOptionsBaseDTO, three getters return one,
 * and HasValidated is a read-write flag.
 */
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces
{
    public interface IDialogView
    {
        void SetData(ConfigOptionsBaseDTO dto);

        ConfigOptionsBaseDTO GetDataResources();

        ConfigOptionsBaseDTO GetDataTimeout();

        ConfigOptionsBaseDTO GetData();

        bool HasValidated { get; set; }


    }

}
