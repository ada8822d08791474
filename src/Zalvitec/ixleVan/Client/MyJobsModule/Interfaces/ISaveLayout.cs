/*
 * Lets a view write its layout into a layout options DTO and later restore it from one.
 */
using Zalvitec.ixleVan.Facade.DTO;
namespace Zalvitec.ixleVan.Client.MyJobsModule.Interfaces
{
    public interface ISaveLayout
    {
        void GetCurrentLayout(ConfigOptionsLayoutDTO configOptionsDTO);
        void RestoreLayout(ConfigOptionsLayoutDTO configOptionsDTO);
    }
}
