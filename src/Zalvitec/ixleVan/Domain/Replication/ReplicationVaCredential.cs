/*
 * Holds a virtual appliance's shell user name, shell and root passwords, shell port and an IP
 * address override. A constructor and GetObjectData read and write these five values under
 * matching key names.
 */
using System;
using System.Text;
using Zalvitec.Core.Replication.Interfaces;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Zalvitec.ixleVan.Domain.Replication
{
    [Serializable()]
    public class ReplicationVaCredential : IVirtualApplianceCredentials
    {
        #region IVirtualApplianceCredentials Members

        public string ShellUserName { get; set; }        

        public string ShellPassword { get; set; }

        public string RootPassword { get; set; }

        public int ShellPort { get; set; }

        public string IPAddressOverride { get; set; }

        #endregion

        public ReplicationVaCredential()
        {
            
        }

        /// <summary>
        /// Reads the same five keys that GetObjectData writes, with ShellPort read as an integer. A
        /// missing key makes the SerializationInfo getter throw, so both methods must stay in step.
        /// </summary>
        public ReplicationVaCredential(
            SerializationInfo info,
            StreamingContext ctxt)
        {
            ShellUserName = info.GetString("ShellUserName");
            ShellPort = info.GetInt32("ShellPort");
            ShellPassword = info.GetString("ShellPassword");
            RootPassword = info.GetString("RootPassword");
            IPAddressOverride = info.GetString("IPAddressOverride");
        }

        public void GetObjectData(
            SerializationInfo info,
            StreamingContext context)
        {
            info.AddValue("ShellUserName", ShellUserName);
            info.AddValue("ShellPort", ShellPort);
            info.AddValue("ShellPassword", ShellPassword);
            info.AddValue("RootPassword", RootPassword);
            info.AddValue("IPAddressOverride", IPAddressOverride);
        }
    }
}
