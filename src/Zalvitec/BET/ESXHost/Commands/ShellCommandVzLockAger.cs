/*
 * Runs vzlockager.py against a named lock and relays its prompts to the caller. The constructor
 * and setters reject blank owner IDs and names and non-positive timings. Build passes name, speed,
 * force, timeout, owner and the vzlock.py path as positional arguments. While it runs, Respond
 * answers each Command prompt with the AgerScriptCommand chosen by Prompt handlers, defaulting to
 * Continue. It throws LockAgerException when vzlockager reports an error, either in a challenge or
 * on the last line of the final output.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.BET.Server.vzlock;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Common.FileSystem;
using Zalvitec.Server.VzLock;
using Zalvitec.Shell.Commands.Unix;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.ESXHost.Commands
{
    public class ShellCommandVzLockAger : ShellCommand
    {
        private readonly int secondsForce;
        private String name;
        private String ownerId;
        private Int32 secondsSpeed;

        public override Package RequiredPackage()
        {
            return new VZLockPackage();
        }

        /// <summary>
        /// Checks run in order: ownerId null, then ownerId blank, then the three timings. The name
        /// is validated last, through the Name setter.
        /// </summary>
        public ShellCommandVzLockAger(String name, Int32 secondsSpeed, Int32 secondsForce, Int32 secondsTimeout, String ownerId)
        {
            if (null == ownerId)
            {
                throw new ArgumentNullException("ownerId");
            }

            if (String.Empty == ownerId)
            {
                throw new ArgumentException("Argument cannot be a blank string", "ownerId");
            }

            if (secondsSpeed <= 0)
            {
                throw new ArgumentOutOfRangeException("secondsSpeed", secondsSpeed, "Must be greater than zero.");
            }

            if (secondsForce <= 0)
            {
                throw new ArgumentOutOfRangeException("secondsForce", secondsForce, "Must be greater than zero.");
            }

            if (secondsTimeout <= 0)
            {
                throw new ArgumentOutOfRangeException("secondsTimeout", secondsTimeout, "Must be greater than zero.");
            }

            // The Name setter throws ArgumentException for a null or empty name, after all other
            // arguments have passed.
            Name = name;
            this.secondsSpeed = secondsSpeed;
            this.secondsForce = secondsForce;
            Timeout = secondsTimeout;
            this.ownerId = ownerId;
        }

        public Int32 Speed
        {
            get { return secondsSpeed; }
            set
            {
                if (value < 1)
                {
                    throw new ArgumentOutOfRangeException("value", value, "Must be greater than 0");
                }
                secondsSpeed = value;
            }
        }

        public String Name
        {
            get { return name; }
            set
            {
                if (String.IsNullOrEmpty(value))
                {
                    throw new ArgumentException("Cannot be null or empty","value");
                }
                name = value;
            }
        }

        /// <summary>
        /// The greater-than-zero rule for Timeout is enforced only in the constructor, because the
        /// setter accepts any value.
        /// </summary>
        public Int32 Timeout { get; set; }
        /// <summary>
        /// Read-only and set only in the constructor, so it stays positive.
        /// </summary>
        public Int32 Force { get { return secondsForce; } }

        public String OwnerId
        {
            get { return ownerId; }
            set
            {
                if (null == value)
                {
                    throw new ArgumentNullException();
                }

                if (String.Empty == value)
                {
                    throw new ArgumentException("Argument cannot be a blank string","value");
                }
                
                ownerId = value;
            }
        }

        /// <summary>
        /// Handlers can overwrite Command on the shared args object. With several subscribers, the
        /// last one to set it decides the reply.
        /// </summary>
        public event EventHandler<AgerScriptPromptEventArgs> Prompt;

        public override String ExpectPattern()
        {
            // Captures who spoke, either Command or vzlockager, and the message after the colon
            // with trailing whitespace removed.
            return @"(?<entity>Command(?!= processor)|vzlockager)\: (?<msg>.*?)\s*$";
        }

        /// <summary>
        /// Challenges that do not match the pattern are left to base.Respond.
        /// </summary>
        public override String Respond(String challenge)
        {
            var match = Regex.Match(challenge, ExpectPattern());

            if (match.Success)
            {
                return Respond(match.Groups["entity"].Value, match.Groups["msg"].Value);
            }

            return base.Respond(challenge);
        }

        private String Respond(String entity, String message)
        {
            switch (entity)
            {
                case "Command":
                    // The reply is the enum member's name, such as Continue.
                    return FirePromptEvent().ToString();

                case "vzlockager":
                    // An error reported by vzlockager during the run aborts with its message.
                    throw new LockAgerException(message);
            }

            return String.Empty;
        }

        /// <summary>
        /// Starts from Continue, so with no subscribers every prompt is answered Continue.
        /// </summary>
        private AgerScriptCommand FirePromptEvent()
        {
            var e = new AgerScriptPromptEventArgs {Command = AgerScriptCommand.Continue};

            if (Prompt != null)
            {
                Prompt(this, e);
            }

            return e.Command;
        }

        public override String Build(IShellEscaper escaper)
        {
            var command = new StringBuilder(base.Build(escaper));

            command.Append("vzlockager.py");
            command.Append(" ");
            command.Append(UnixPath.Prepare(Name, escaper));
            command.Append(" ");
            command.Append(Speed);
            command.Append(" ");
            command.Append(Force);
            command.Append(" ");
            command.Append(Timeout);
            command.Append(" ");
            command.Append(UnixPath.Prepare(OwnerId, escaper));
            command.Append(" ");
            // The last argument is the vzlock.py path built from the same base prefix. For name
            // lockA, speed 5, force 30, timeout 600 and owner job7, the arguments after the script
            // read "lockA 5 30 600 job7 <prefix>vzlock.py", each passed through UnixPath.Prepare.
            command.Append(UnixPath.Prepare(base.Build(escaper) + "vzlock.py", escaper));

            return command.ToString();
        }

        public override object Parse(String output)
        {
            // parse out error conditions...
            var m = Regex.Match(output,
                                "vzlockager\\: (?<emsg>.*)$",
                                RegexOptions.IgnoreCase);

            // Without Multiline, $ matches only at the end of the text and . does not cross a
            // newline, so only a vzlockager: message on the last line is caught. For example,
            // "ok\nvzlockager: lock held" throws with "lock held".
            if (m.Success)
            {
                throw new LockAgerException(m.Groups["emsg"].Value);
            }

            return output;
        }
    }
}
