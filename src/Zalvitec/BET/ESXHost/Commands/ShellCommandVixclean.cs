/*
 * Builds the shell command line that runs vixclean against one target device and turns its output
 * into a result. Build starts from whatever the base class builds, appends the command name, then
 * adds a -b option carrying the escaped device parameter. Parse throws when the shared error
 * handler judges the output fatal, and otherwise hands the text back unchanged.
 */
using System.Text;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.Exceptions.Shell;
using Zalvitec.Common.FileSystem;
using Zalvitec.Shell;

namespace Zalvitec.BET.ESXHost.Commands {
   public class ShellCommandVixclean : Zalvitec.BET.ShellRepositoryCommand {
      /// <summary>
      /// The current target device.
      /// </summary>
      public ITargetDevice TargetDevice { get; private set; }

      /// <summary>
      /// Constructor
      /// </summary>
      /// <param name="targetdevice"></param>
      public ShellCommandVixclean(ITargetDevice targetdevice) {
         TargetDevice = targetdevice;
      }

      /// <summary>
      /// Build the string that will be executed on the BET shell
      /// </summary>
      /// <returns></returns>
      public override string Build(IShellEscaper escaper) {
         // The base output is used as a prefix, and "vixclean" is appended straight after it with
         // no separator.
         StringBuilder cmd = new StringBuilder(base.Build(escaper));

         cmd.Append("vixclean");

         // The device parameter goes through the escaper before it reaches the command line.
         StringBuilder destination = new StringBuilder(string.Format("-b {0}", escaper.Escape(TargetDevice.BuildCommandParameter())));

         // For a base prefix P and escaped device D, this yields "Pvixclean -b D".
         StringBuilder cmdOutput = new StringBuilder(string.Format("{0} {1}", cmd, destination));
         return cmdOutput.ToString();
      }

      public override object Parse(string output) {
         if (ErrorHandlerBase.IsFatal(output)) {
            // The whole output becomes the exception message.
            throw new VixcleanCommandException(output);
         }
         return output;
      }


      /// <summary>
      /// ToString override
      /// </summary>
      /// <returns></returns>
      public override string ToString() {
         // Uses the unescaped parameter because this text is only for display.
         return string.Format("Vixclean up on [{0}].", TargetDevice.BuildCommandParameter());
      }
   }
}
