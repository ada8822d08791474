/*
 * Declares packing into a byte array, and a packer that collects config packets before packing.
 */
namespace Zalvitec.ixleVan.Domain.VzPack
{
    interface IvzPack
    {
        byte[] Pack();
    }

    interface IvzPacker : IvzPack
    {
        void AddConfigs(params vzConfigs.IvzPacket[] configs);
    }
}
