// Stand-in for Windows PowerShell 5.1's engine types (System.Management.Automation): the cmdlet base classes, their
// attributes, error records and the snap-in installer, with the members the ixleVan cmdlets call. A host (the console in
// Console/) runs a cmdlet through its CommandRuntime.
using System.Collections;
using System.Configuration.Install;

namespace System.Management.Automation
{
    public enum ErrorCategory
    {
        NotSpecified, InvalidArgument, InvalidOperation, InvalidResult, InvalidType, ObjectNotFound, SecurityError
    }

    public class ErrorRecord
    {
        public ErrorRecord(Exception exception, string errorId, ErrorCategory errorCategory, object targetObject)
        {
            Exception = exception;
        }

        public Exception Exception { get; private set; }
    }

    /// <summary>What the host does with a cmdlet's output, messages and errors.</summary>
    public interface ICommandRuntime
    {
        void WriteObject(object sendToPipeline);
        void WriteError(ErrorRecord errorRecord);
        void WriteWarning(string text);
        void WriteDebug(string text);
        bool ShouldProcess(string target);
        void ThrowTerminatingError(ErrorRecord errorRecord);
    }

    public abstract class Cmdlet
    {
        public ICommandRuntime CommandRuntime { get; set; }

        protected virtual void BeginProcessing() { }
        protected virtual void ProcessRecord() { }
        protected virtual void EndProcessing() { }

        public void WriteObject(object sendToPipeline)
        {
            CommandRuntime.WriteObject(sendToPipeline);
        }

        public void WriteObject(object sendToPipeline, bool enumerateCollection)
        {
            IEnumerable items = sendToPipeline as IEnumerable;
            if (!enumerateCollection || items == null || sendToPipeline is string)
            {
                CommandRuntime.WriteObject(sendToPipeline);
                return;
            }
            foreach (object item in items)
            {
                CommandRuntime.WriteObject(item);
            }
        }

        public void WriteError(ErrorRecord errorRecord) { CommandRuntime.WriteError(errorRecord); }
        public void WriteWarning(string text) { CommandRuntime.WriteWarning(text); }
        public void WriteDebug(string text) { CommandRuntime.WriteDebug(text); }
        public bool ShouldProcess(string target) { return CommandRuntime.ShouldProcess(target); }
        public bool ShouldProcess(string target, string action) { return CommandRuntime.ShouldProcess(target); }
        public void ThrowTerminatingError(ErrorRecord errorRecord) { CommandRuntime.ThrowTerminatingError(errorRecord); }
    }

    public abstract class PSCmdlet : Cmdlet
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CmdletAttribute : Attribute
    {
        public CmdletAttribute(string verbName, string nounName)
        {
            VerbName = verbName;
            NounName = nounName;
        }

        public string VerbName { get; private set; }
        public string NounName { get; private set; }
        public bool SupportsShouldProcess { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public sealed class ParameterAttribute : Attribute
    {
        public const string AllParameterSets = "__AllParameterSets";

        public ParameterAttribute()
        {
            Position = int.MinValue;
            ParameterSetName = AllParameterSets;
        }

        public bool Mandatory { get; set; }
        public int Position { get; set; }
        public string HelpMessage { get; set; }
        public bool ValueFromPipeline { get; set; }
        public bool ValueFromPipelineByPropertyName { get; set; }
        public string ParameterSetName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class ValidateNotNullOrEmptyAttribute : Attribute
    {
        /// <summary>Throws when the value is null, an empty string or an empty collection.</summary>
        public void Validate(object value)
        {
            if (value == null || value as string == string.Empty || (value is ICollection && ((ICollection)value).Count == 0))
            {
                throw new ArgumentException("The argument is null or empty. Supply an argument that is not null or empty.");
            }
        }
    }

    /// <summary>The installer a snap-in assembly carries: it names the snap-in that Add-PSSnapin loads.</summary>
    public abstract class PSSnapIn : Installer
    {
        public abstract string Name { get; }
        public abstract string Vendor { get; }
        public abstract string Description { get; }
        public virtual string VendorResource { get { return null; } }
        public virtual string DescriptionResource { get { return null; } }
    }

    public static class VerbsCommon
    {
        public const string Add = "Add", Get = "Get", New = "New", Remove = "Remove", Set = "Set";
    }

    public static class VerbsData
    {
        public const string Dismount = "Dismount", Mount = "Mount", Update = "Update";
    }

    public static class VerbsLifecycle
    {
        public const string Disable = "Disable", Enable = "Enable", Install = "Install", Stop = "Stop";
    }
}
