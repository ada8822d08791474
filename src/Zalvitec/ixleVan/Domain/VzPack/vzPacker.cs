using System.Collections.Generic;
using Zalvitec.ixleVan.Domain.VzPack.vzConfigs;

namespace Zalvitec.ixleVan.Domain.VzPack
{
    /// <summary>
    /// Packs configuration files for a virtual appliance's configuration disk: the appliance reads them at its first
    /// boot. The pack is "VZPK", the number of files, then each file (see <see cref="vzConfigBase" />).
    /// </summary>
    internal class vzPacker : IvzPacker
    {
        private const string Magic = "VZPK";
        private readonly List<IvzPacket> _configs = new List<IvzPacket>();

        public vzPacker(params IvzPacket[] configs)
        {
            AddConfigs(configs);
        }

        public void AddConfigs(params IvzPacket[] configs)
        {
            _configs.AddRange(configs);
        }

        public byte[] Pack()
        {
            byte[] pack = Magic.ToByteStream().Add(_configs.Count.ToByteStream());
            foreach (IvzPacket config in _configs)
                pack = pack.Add(config.Pack());
            return pack;
        }
    }
}
