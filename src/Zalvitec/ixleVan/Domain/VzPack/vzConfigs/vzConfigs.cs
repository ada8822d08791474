using System;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Domain.VzPack.vzConfigs
{
    /// <summary>
    /// One configuration file of a virtual appliance's configuration disk: its name (padded with zeros to
    /// <see cref="MaxFileNameLength" />), the length of its content, then its content (lines ending in a newline).
    /// </summary>
    internal abstract class vzConfigBase : IvzPacket
    {
        private readonly List<string> _lines = new List<string>();

        protected vzConfigBase(string fileName)
        {
            if (fileName.Length > MaxFileNameLength)
                throw new ArgumentException("The configuration file name is too long.", "fileName");
            FileName = fileName;
        }

        public int MaxFileNameLength
        {
            get { return 32; }
        }

        public string FileName { get; private set; }

        public void AddLines(params string[] line)
        {
            _lines.AddRange(line);
        }

        /// <summary>
        /// The lines of the file; by default the lines added.
        /// </summary>
        protected virtual IEnumerable<string> GetLines()
        {
            return _lines;
        }

        public byte[] Pack()
        {
            string content = string.Empty;
            foreach (string line in GetLines())
                content += line + "\n";
            byte[] contentBytes = content.ToByteStream();
            return FileName.PadRight(MaxFileNameLength, '\0').ToByteStream().Add(contentBytes.Length.ToByteStream(), contentBytes);
        }
    }

    /// <summary>The root password of the appliance.</summary>
    internal class vzConfigRootPassword : vzConfigBase
    {
        public vzConfigRootPassword(string password)
            : base("rootpw")
        {
            AddLines(password);
        }
    }

    /// <summary>The appliance's network from DHCP.</summary>
    internal class vzConfigDhcpcd : vzConfigBase
    {
        public vzConfigDhcpcd()
            : base("ifcfg-eth0")
        {
            AddLines("DEVICE=eth0", "BOOTPROTO=dhcp", "ONBOOT=yes");
        }
    }

    /// <summary>A static IPv4 address for the appliance.</summary>
    internal class vzConfigIpv4Static : vzConfigBase
    {
        private readonly string _address;
        private readonly string _netMask;

        public vzConfigIpv4Static(string address, string netMask)
            : base("ifcfg-eth0")
        {
            _address = address;
            _netMask = netMask;
        }

        public bool OnBoot { get; set; }

        public string Gateway { get; set; }

        protected override IEnumerable<string> GetLines()
        {
            var lines = new List<string> { "DEVICE=eth0", "BOOTPROTO=static", "IPADDR=" + _address, "NETMASK=" + _netMask };
            if (!string.IsNullOrEmpty(Gateway))
                lines.Add("GATEWAY=" + Gateway);
            lines.Add("ONBOOT=" + (OnBoot ? "yes" : "no"));
            lines.AddRange(base.GetLines());
            return lines;
        }
    }

    /// <summary>The appliance's name resolution (resolv.conf).</summary>
    internal class vzConfigResolve : vzConfigBase
    {
        private readonly List<string> _nameServers;

        public vzConfigResolve(List<string> nameServers)
            : base("resolv.conf")
        {
            _nameServers = nameServers;
        }

        public string Domain { get; set; }

        public string Search { get; set; }

        protected override IEnumerable<string> GetLines()
        {
            var lines = new List<string>();
            if (!string.IsNullOrEmpty(Domain))
                lines.Add("domain " + Domain);
            if (!string.IsNullOrEmpty(Search))
                lines.Add("search " + Search);
            foreach (string nameServer in _nameServers)
                lines.Add("nameserver " + nameServer);
            lines.AddRange(base.GetLines());
            return lines;
        }
    }
}
