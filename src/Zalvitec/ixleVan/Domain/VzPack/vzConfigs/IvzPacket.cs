/*
 * Declares a packet that gathers text lines under a file name bounded by MaxFileNameLength.
 */
namespace Zalvitec.ixleVan.Domain.VzPack.vzConfigs
{
    interface IvzPacket:IvzPack
    {
        int MaxFileNameLength { get;}
        string FileName { get; }
        void AddLines(params string[] line);
    }
}
