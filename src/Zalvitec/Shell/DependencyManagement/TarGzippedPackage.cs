/*
 * Adds to Package a SymbolicLinks map, which is a new empty dictionary on each call unless a
 * derived class overrides it.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using Zalvitec.Common.FileSystem;

namespace Zalvitec.Shell.DependencyManagement
{
    [Serializable]
    public class TarGzippedPackage : Package
    {
        public TarGzippedPackage(Assembly assembly, string embeddedFileName, string embeddedMetadataFileName)
            : base(assembly, embeddedFileName, embeddedMetadataFileName)
        { }

        public virtual IDictionary<string, string> SymbolicLinks
        {
            get { return new Dictionary<string, string>(); }
        }
    }
}
