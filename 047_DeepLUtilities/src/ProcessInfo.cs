using System;
using System.Diagnostics;

namespace DeepL.Utilities
{
    /// <summary>
    /// Name and display name of a running process, read when created; both are empty or null when
    /// the process is gone or cannot be read.
    /// </summary>
    public sealed class ProcessInfo
    {
        public ProcessInfo(int processId)
        {
            try
            {
                using var process = System.Diagnostics.Process.GetProcessById(processId);
                ProcessName = process.ProcessName;
                DisplayName = ReadDescription(process) ?? ProcessName;
            }
            catch (Exception)
            {
                ProcessName = string.Empty;
            }
        }

        public string ProcessName { get; }

        /// <summary>
        /// The file description of the program (e.g. "Microsoft Word"), else its process name.
        /// </summary>
        public string? DisplayName { get; }

        private static string? ReadDescription(System.Diagnostics.Process process)
        {
            try
            {
                var fileName = process.MainModule?.FileName;
                var description = fileName is null ? null : FileVersionInfo.GetVersionInfo(fileName).FileDescription;
                return string.IsNullOrWhiteSpace(description) ? null : description;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
