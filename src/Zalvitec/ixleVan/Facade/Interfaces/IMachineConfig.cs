/*
 * Minimal machine configuration contract: a read-only name and an XML rendering.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IMachineConfig
    {        
        string Name {get;}
        
        string ToXml();

    }
}
