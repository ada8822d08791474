/*
 * Declares a debug sink that writes text lines in a given System.Drawing colour.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using System.Drawing;
    
    public interface IDebugger
    {
        void WriteLine(string text, Color color);
        void WriteLineText(string text, Color color);
    }
}
