/*
 * Cygwin package variant built from its own embedded zip and metadata, installed by default under
 * a fixed subfolder of the common program files folder.
 */
using System;
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.Utilities;
using Zalvitec.Shell.DependencyManagement;
using System.IO;

namespace Zalvitec.BET.Packages.Wrappers
{
    public class PhysicalApplianceCygwinPackage : CygwinPackage
    {
        /// <summary>
        /// The subfolder is passed as one segment containing a backslash. There is no fallback
        /// here: if the common program files path is empty, Path.Combine returns the relative
        /// subfolder alone.
        /// </summary>
        public PhysicalApplianceCygwinPackage()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles), "Northwind Shared\\ixleVan"))
        {
        }

        public PhysicalApplianceCygwinPackage(string remoteBasePath) :
            base(remoteBasePath, "Packages.Contents.cygwin.zip", "Packages.Contents.cygwin.zip.metadata")
        {
        }

    }
}
