/*
 * Reads the process arguments: the first is treated as a file name and checked on disk, and a
 * minimized flag sets both minimized and autostart mode.
 */
using DeepL.ViewModels.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace DeepL.Views
{
    public class Startup
    {
        public static readonly string MinimizedCommandLine = "--minimized";

        private readonly string[] commandLineArgs;

        public Startup(string[] commandLineArgs)
        {
            this.commandLineArgs = commandLineArgs;
            // An empty argument array gives an empty file name, which then fails the existence
            // checks.
            FileName = commandLineArgs.Length > 0 ? commandLineArgs[0] : string.Empty;
            try
            {
                var directoryName = !string.IsNullOrWhiteSpace(FileName)
                    ? Path.GetDirectoryName(FileName) ?? string.Empty
                    : string.Empty;
                // Path and file calls can throw on malformed names; the catch turns any such
                // exception into an invalid name.
                IsFileNameValid = File.Exists(FileName) && Directory.Exists(directoryName);
            }
            catch (Exception)
            {
                IsFileNameValid = false;
            }

            ParseCommandLine(commandLineArgs);
        }

        public string FileName { get; }
        public bool IsAutoStart => IsMinimized;
        public bool IsMinimized { get; private set; }

        public bool IsFileNameValid { get; }

        public InterProcessCallMessage ToInterProcessCallMessage()
        {
            return new InterProcessCallMessage(commandLineArgs);
        }

        private void ParseCommandLine(IReadOnlyCollection<string> args)
        {
            if (args.Count > 0)
            {
                // Each argument is trimmed and lowercased first, so " --MINIMIZED " matches, but
                // "--minimized=1" does not.
                IsMinimized = args.Select(arg => arg.Trim().ToLowerInvariant()).Contains(MinimizedCommandLine);
            }
        }
    }
}
