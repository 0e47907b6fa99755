using System;
using System.Linq;
using DeepL.Utilities.Program;

namespace DeepL.Views
{
    /// <summary>
    /// The command line of this start: Startup's file name and minimized flag, plus the flags the
    /// app reads (maximized, removal, native messaging host message).
    /// </summary>
    public class ProgramArguments : Startup, IProgramArguments
    {
        public ProgramArguments(string[] commandLineArgs) : base(commandLineArgs)
        {
            var args = commandLineArgs.Select(arg => arg.Trim().ToLowerInvariant()).ToList();
            IsMaximized = args.Contains(CliFlags.MaximizedCliFlag);
            IsUninstall = args.Contains(CliFlags.OnRemovalCliFlag);

            // The message is the argument after its flag, taken as given.
            var messageIndex = args.IndexOf(CliFlags.NmHostMessageCliFlag) + 1;
            NmHostMessage = messageIndex > 0 && messageIndex < commandLineArgs.Length ? commandLineArgs[messageIndex] : string.Empty;
        }

        public bool IsMaximized { get; }

        public bool IsUninstall { get; }

        public bool HasNmHostMessage => !string.IsNullOrEmpty(NmHostMessage);

        public string NmHostMessage { get; }
    }
}
