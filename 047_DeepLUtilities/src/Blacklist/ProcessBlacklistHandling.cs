using System;
using DeepL.Utilities.DI;

namespace DeepL.Utilities.Blacklist
{
    /// <summary>
    /// A shortcut pressed in the app's own windows is not taken: the text to translate comes from other programs.
    /// </summary>
    internal sealed class ProcessBlacklistHandling : IProcessBlacklistHandling, IContainerInstance
    {
        private readonly string ownProcessName;

        public ProcessBlacklistHandling()
        {
            using var process = System.Diagnostics.Process.GetCurrentProcess();
            ownProcessName = process.ProcessName;
        }

        public ProcessBlacklistResult Check(ProcessInfo processInfo) =>
            string.Equals(processInfo.ProcessName, ownProcessName, StringComparison.OrdinalIgnoreCase)
                ? ProcessBlacklistResult.Blacklisted
                : ProcessBlacklistResult.Whitelisted;
    }
}
