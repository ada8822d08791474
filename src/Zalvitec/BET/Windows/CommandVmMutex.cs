using System;
using Zalvitec.BET.ESXHost;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.FileSystem.Windows;
using Zalvitec.Shell;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.Windows
{
    public class CommandVmMutex : ShellCommandBET
    {
        #region Overrides
        private IShellEscaper _escaper;

        public VddkTargetDeviceBase TargetDeviceBase { get; set; }
        public bool VmLock { get; set; }

        public CommandVmMutex(VddkTargetDeviceBase targetdevice, bool vmlock)
        {
            TargetDeviceBase = targetdevice;
            VmLock = vmlock;
        }

        public override String Build(IShellEscaper escaper)
        {
            _escaper = escaper is WindowsShellCommandEscaper ? new WindowsShellVddkCommandEscaper() : escaper;
            var s = new System.Text.StringBuilder(base.Build(_escaper));
            s.AppendFormat("vmmutex -b {0}", escaper.Escape(TargetDeviceBase.BuildCommandParameter()));
           
            if (VmLock)
            {
                s.AppendFormat(" -L");
            }

            return s.ToString();
        }

        public override object Parse(string output)
        {
            if (ErrorHandlerBase.IsFatal(output))
            {
                throw new CommandException(output);
            }

            return output;            
        }

        #endregion
    }
}
