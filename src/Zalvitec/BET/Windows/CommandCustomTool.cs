using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Common.Utilities;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.Shell;
using Zalvitec.Shell.Arguments;
using Zalvitec.Shell.Commands.StatusMonitoring;
using Zalvitec.Shell.Commands.Windows;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.BET.Windows
{
    public abstract class CommandCustomTool : WinCommand, ISharedLibraryCommand
    {
        public event EventHandler<CommandStatusChangedEventArgs> StatusChanged;
        public short StatusDelaySeconds { get; set; }

        #region Construction

        protected CommandCustomTool(bool statusEnabled, string relativePath)
        {
            _channelData = new ChannelData();
            RelativePath = relativePath;
            StatusEnabled = statusEnabled;

            StatusDelaySeconds = 5;

            _environmentVariables.Add("DATA", StringFactory.CreateReadOnlySecureString("TOOL_DATA_KEY_PLACEHOLDER"));

            if ( StatusEnabled )
            {
                StatusMonitor = new SocketStatusMonitor();
            }
        }

        public bool StatusEnabled { get; set; }

        protected String RelativePath { get; private set; }

        public StatusMonitor StatusMonitor { get; set; }

        public override Package RequiredPackage()
        {
            return new IxlevanCygwinPackage();
        }

        public override Object Parse(String output)
        {
            if (ErrorHandlerBase.IsFatal(output))
            {
                throw new CommandException(output);
            }

            return output;
        }

        public void SetSharedLibraryPath(String path)
        {
            if (_environmentVariables.ContainsKey("LD_LIBRARY_PATH"))
            {
                _environmentVariables["LD_LIBRARY_PATH"] = StringFactory.CreateReadOnlySecureString(path);
            }
            else
            {
                _environmentVariables.Add("LD_LIBRARY_PATH", StringFactory.CreateReadOnlySecureString(path));
            }            
        }

        public override String RetrieveFilename(IShellEscaper escaper)
        {
            if (String.IsNullOrEmpty(RelativePath))
            {
                throw new CommandException("Relative path to command is missing.");
            }

            return Path.Combine(base.RetrieveFilename(escaper), RelativePath);
        }

        public override String Build(IShellEscaper escaper)
        {
            return RetrieveFilename(escaper) + RetrieveArguments(escaper);
        }

        #endregion

        protected static String ParseOutput(String output)
        {
            if (!Regex.IsMatch(output, @"(?<Size>SIZE\s\d*)(?:\n)(?<Output>.*)(?<Confirmation>OK.*)", RegexOptions.Singleline))
            {
                return output;
            }

            return Regex.Matches(output, @"(?<Size>SIZE\s\d*)(?:\n)(?<Output>.*)(?<Confirmation>OK.*)", RegexOptions.Singleline)[0].Groups["Output"].Value;
        }
        
        public void ManualStatusUpdate(String message)
        {
            if (StatusChanged != null)
            { 
                StatusChanged(this, new CommandStatusChangedEventArgs(CommandStatusType.Informational, null, message));
            }
        }

        #region Status Port Utilities

        public void OnCommandSent()
        {
            if (StatusMonitor == null) return;
            StatusMonitor.Data += StatusPortData;
            
            var thread = new Thread(() => StatusMonitor.Start(Context)) { IsBackground = true };
            thread.Start();
        }

        public void OnCommandEnded()
        {
            if (StatusMonitor == null) return;
            StatusMonitor.Data -= StatusPortData;

            // Don't block, improves speed but order is important so just in case
            var thread = new Thread(() => StatusMonitor.Stop()) { IsBackground = true };
            thread.Start();
        }

        public void ResetStatusPort()
        {
            if (StatusMonitor == null) return;
            StatusMonitor.AssignNewPort();
        }

        private DateTime _lastUpdate;
        private readonly ChannelData _channelData; 

        private void StatusPortData(object sender, ChannelDataEventArgs e)
        {
            if (StatusChanged == null) return;

            _channelData.Update(e.Bytes);
         
            // We don't want to spam we want to slow it down a bit
            int span = (DateTime.Now - _lastUpdate).Seconds;
            if (!_channelData.IsDone && span >= 0 && span < StatusDelaySeconds) return;
            _lastUpdate = DateTime.Now;
           
            // Lets fire out our output stream
            StatusChanged(this, new CommandStatusChangedEventArgs(CommandStatusType.Output, _channelData));
            StatusChanged(this, new CommandStatusChangedEventArgs(CommandStatusType.Status, _channelData));
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && StatusMonitor != null)
            {
                StatusMonitor.Data -= StatusPortData;
                StatusMonitor.Dispose();
            }

            if (StatusMonitor != null) StatusMonitor = null;
        }

        #endregion
    }
}
