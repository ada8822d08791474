/*
 * Object that renders itself as XML and carries two settable version strings.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IXMLStorable
    {
        string Version { get; set; }
        string ixleVanVersion { get; set; }
        string ToXML();
    }
}
