using System.Security;
using Zalvitec.Common;
using Zalvitec.Common.Utilities;
using Zalvitec.Shell;
using Zalvitec.ixleVan.Facade.Interfaces;

namespace Zalvitec.ixleVan.Domain.Common.TargetPath
{
    /// <summary>
    /// Where the back-end tools read and write a repository: the repository specification they take as their
    /// target ("cifs:domain;user@host/share/dir", "nfs:host:/export:/dir:" ...), with the credentials, the
    /// encryption key and the write heart beat handed over in environment variables.
    /// </summary>
    public abstract class TargetPathBase : ITargetPath
    {
        public string HostName { get; set; }
        public SecureString UserName { get; set; }
        public SecureString Password { get; set; }
        public SecureString EncryptionKey { get; set; }
        public SecureString HeartBeatRateInSeconds { get; set; }

        public string BuildCommandParameter()
        {
            return BuildCommandParameter(true);
        }

        public string BuildCommandParameter(bool useIpAddress)
        {
            return BuildCommandParameter(useIpAddress && !string.IsNullOrEmpty(HostName) ? HostResolver.RetrieveFirstIpAddressFound(HostName) : HostName);
        }

        /// <summary>
        /// The repository specification with the given host (name or address).
        /// </summary>
        protected abstract string BuildCommandParameter(string host);

        public virtual ShellEnvironmentVariables GetEnvironmentVariables()
        {
            var variables = new ShellEnvironmentVariables();
            string heartBeat = Plain(HeartBeatRateInSeconds);
            if (!string.IsNullOrEmpty(heartBeat) && heartBeat != "0")
                variables.Add("VAR_WRITE_HB", HeartBeatRateInSeconds);
            if (!string.IsNullOrEmpty(Plain(EncryptionKey)))
                variables.Add("VAR_ENCRYPTION_KEY", EncryptionKey);
            return variables;
        }

        protected static string Plain(SecureString value)
        {
            return value == null ? null : value.DecryptSecureString();
        }

        protected static string Rooted(string directory)
        {
            directory = (directory ?? string.Empty).Replace('\\', '/');
            return directory.Length > 0 && directory[0] != '/' ? "/" + directory : directory;
        }
    }

    /// <summary>A path on the machine that runs the tools.</summary>
    public class PhysicalTargetPath : TargetPathBase
    {
        private readonly string _path;

        public PhysicalTargetPath(string path)
        {
            _path = path;
        }

        protected override string BuildCommandParameter(string host)
        {
            return _path;
        }
    }

    public class CIFSTargetPath : TargetPathBase
    {
        public string DomainName { get; set; }
        public string ShareName { get; set; }
        public string RootDirectory { get; set; }

        protected override string BuildCommandParameter(string host)
        {
            string share = (ShareName ?? string.Empty).Replace('\\', '/');
            if (share.Length > 0 && share[0] != '/')
                share = "/" + share;
            return string.Format("cifs:{0};{1}@{2}{3}{4}", DomainName, Plain(UserName), host, share, Rooted(RootDirectory));
        }

        public override ShellEnvironmentVariables GetEnvironmentVariables()
        {
            var variables = base.GetEnvironmentVariables();
            variables.Add("CIFS_PASSWORD", Password);
            return variables;
        }
    }

    public class NFSTargetPath : TargetPathBase
    {
        public string ExportName { get; set; }
        public string BaseDirectory { get; set; }

        protected override string BuildCommandParameter(string host)
        {
            return string.Format("nfs:{0}:/{1}:/{2}:", host, (ExportName ?? string.Empty).Replace('\\', '/').TrimStart('/'), (BaseDirectory ?? string.Empty).Replace('\\', '/').TrimStart('/'));
        }
    }

    public class FTPTargetPath : TargetPathBase
    {
        public string BaseDirectory { get; set; }
        public int? Port { get; set; }
        public short Timeout { get; set; }

        protected override string BuildCommandParameter(string host)
        {
            return string.Format("ftp:{0}:{1}:{2}:", host, Port, Rooted(BaseDirectory));
        }

        public override ShellEnvironmentVariables GetEnvironmentVariables()
        {
            var variables = base.GetEnvironmentVariables();
            variables.Add("FTP_USERNAME", UserName);
            variables.Add("FTP_PASSWORD", Password);
            return variables;
        }
    }

    public class SFTPTargetPath : TargetPathBase
    {
        public string BaseDirectory { get; set; }
        public int Port { get; set; }
        public short Timeout { get; set; }

        protected override string BuildCommandParameter(string host)
        {
            return string.Format("osftp:{0}:{1}:{2}:{3}", host, Port, Timeout, Rooted(BaseDirectory));
        }

        public override ShellEnvironmentVariables GetEnvironmentVariables()
        {
            var variables = base.GetEnvironmentVariables();
            variables.Add("OSFTP_USERNAME", UserName);
            variables.Add("OSFTP_PASSWORD", Password);
            return variables;
        }
    }

    public class NVSDTargetPath : TargetPathBase
    {
        public string BaseDirectory { get; set; }
        public int Port { get; set; }
        public short Timeout { get; set; }

        protected override string BuildCommandParameter(string host)
        {
            return string.Format("http:{0}:{1}:{2}:", host, Port, Rooted(BaseDirectory));
        }

        public override ShellEnvironmentVariables GetEnvironmentVariables()
        {
            var variables = base.GetEnvironmentVariables();
            variables.Add("HTTP_USERNAME", UserName);
            variables.Add("HTTP_PASSWORD", Password);
            variables.Add("HTTP_TIMEOUT", Timeout.ToString().CreateReadOnlySecureString());
            return variables;
        }
    }

    public class DDBoostTargetPath : TargetPathBase
    {
        public string BaseDirectory { get; set; }
        public string StorageUnit { get; set; }
        public string LibraryLocation { get; set; }

        protected override string BuildCommandParameter(string host)
        {
            return string.Format("ddb:{0}:{1}:{2}", host, (StorageUnit ?? string.Empty).Replace('\\', '/'), BaseDirectory);
        }

        public override ShellEnvironmentVariables GetEnvironmentVariables()
        {
            var variables = base.GetEnvironmentVariables();
            variables.Add("DDB_USERNAME", UserName);
            variables.Add("DDB_PASSWORD", Password);
            variables.Add("DDB_LIBDIR", (LibraryLocation ?? string.Empty).CreateReadOnlySecureString());
            return variables;
        }
    }

    /// <summary>An Amazon S3 bucket (the bucket name stands in the repository's host name).</summary>
    public class S3TargetPath : TargetPathBase
    {
        public string S3BucketName { get; set; }
        public SecureString S3AccessID { get; set; }
        public SecureString S3SecretAccessKey { get; set; }

        protected override string BuildCommandParameter(string host)
        {
            return string.Format("s3:{0}:", S3BucketName);
        }

        public override ShellEnvironmentVariables GetEnvironmentVariables()
        {
            var variables = base.GetEnvironmentVariables();
            variables.Add("S3_ACCESS_ID", S3AccessID);
            variables.Add("S3_SECRET_ACCESS_KEY", S3SecretAccessKey);
            return variables;
        }
    }
}
