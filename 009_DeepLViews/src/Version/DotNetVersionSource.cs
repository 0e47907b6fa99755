/*
 * Finds installed .NET versions in three ways: the .NET Framework Release number from the registry
 * mapped through a threshold table, the x64 shared host version from the registry, and the highest
 * runtime of a given name listed by "dotnet --list-runtimes". Each public method catches failures
 * and returns a zero version instead of throwing.
 */
using DeepL.ViewModels.App;
using DeepL.ViewModels.Registry;
using DeepL.Utilities.Logging;
using System;
using System.Diagnostics;
using System.Linq;

namespace DeepL.Views.Version
{
    using Version = System.Version;

    public class DotNetVersionSource : IDotNetVersionSource
    {
        /// <summary>
        /// Subkey names opened in order below LocalMachine to reach the key holding the Release
        /// value.
        /// </summary>
        private static readonly string[] path = { "SOFTWARE", "Microsoft", "NET Framework Setup", "NDP", "v4", "Full" };

        private readonly IRegistryManager registryManager;
        private readonly ILogger logger;

        public DotNetVersionSource(IRegistryManager registryManager, ILogger logger)
        {
            this.registryManager = registryManager;
            this.logger = logger;
        }

        /// <summary>
        /// Opens each name in turn from the root. Once a subkey is missing, the null carries
        /// through the remaining steps, so the result is null rather than an exception.
        /// </summary>
        private IRegistryKey? GetRegistryKey(RegistrySpace root, params string[] paths)
        {
            var registrySpaceKey = registryManager.OpenRegistrySpaceKey(root);

            foreach (var path in paths)
            {
                registrySpaceKey = registrySpaceKey?.OpenSubKey(path);
            }

            return registrySpaceKey;
        }

        private static Version? GetVersionFromReleaseKey(int releaseKey)
        {
            //https://stackoverflow.com/questions/3487265/net-framework-4-5-and-clr-version
            {
                // Cases are tried top to bottom, so the first lower bound the key reaches wins.
                // For example, 461900 misses 528040 but meets 461808, giving 4.7.2; anything below
                // 378389 falls through to null.
                switch (releaseKey)
                {
                    case >= 528040:
                        return new Version(4, 8, 0);
                    case >= 461808:
                        return new Version(4, 7, 2);
                    case >= 461308:
                        return new Version(4, 7, 1);
                    case >= 460798:
                        return new Version(4, 7, 0);
                    case >= 394802:
                        return new Version(4, 6, 2);
                    case >= 394254:
                        return new Version(4, 6, 1);
                    case >= 393295:
                        return new Version(4, 6, 0);
                    case >= 379893:
                        return new Version(4, 5, 2);
                    case >= 378675:
                        return new Version(4, 5, 1);
                    case >= 378389:
                        return new Version(4, 5, 0);
                }

                return null;
            }
        }

        public Version GetVersion()
        {
            Version? result = null;
            try
            {
                var currentSubKey = GetRegistryKey(RegistrySpace.LocalMachine, path);

                if (currentSubKey != null)
                {
                    if (currentSubKey.GetValue("Release") is int releaseKey)
                    {
                        result = GetVersionFromReleaseKey(releaseKey);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warning("Exception during getting version from registry: {Exception}", ex);
            }

            // The fallback here is new Version(), which is 0.0 with Build -1. That is not the
            // 0.0.0 the other methods return, and it compares less than 0.0.0.
            return result ?? new Version();
        }

        public Version GetCoreAppVersionOverCli()
        {
            return GetCoreOverCliVersion("Microsoft.NETCore.App");
        }

        /// <summary>
        /// Returns 0.0.0 when the key or value is absent, malformed or unreadable, so despite the
        /// nullable type it never returns null.
        /// </summary>
        public Version? GetCoreVersionOverRegistry()
        {
            const string Setup = "Setup";
            const string Sharedhost = "sharedhost";
            const string Version = "Version";

            var paths = new[] { "SOFTWARE", "dotnet", Setup, "InstalledVersions", "x64", Sharedhost };

            Version? result = null;
            try
            {
                var currentSubKey = GetRegistryKey(RegistrySpace.LocalMachine, paths);

                if (currentSubKey != null)
                {
                    if (currentSubKey.GetValue(Version) is string versionText)
                    {
                        var versionValues = versionText.Split('.');

                        // The text must split into exactly three all-digit parts: "6.0.25" gives
                        // 6.0.25, while "6.0" or "6.0.25-rc" gives 0.0.0. An empty part such as
                        // "6..25" passes the digit check, but int.Parse then throws, and the catch
                        // logs it.
                        result = versionValues.Length == 3
                            && versionValues.SelectMany(x => x).All(char.IsDigit)
                            ? new Version(int.Parse(versionValues[0]), int.Parse(versionValues[1]), int.Parse(versionValues[2]))
                            : new Version(0, 0, 0);

                    }
                }
            }
            catch (Exception ex)
            {
                logger.Warning("Exception during getting core version from registry: {Exception}", ex);
            }

            return result ?? new Version(0, 0, 0);
        }

        public Version GetCoreWindowsDesktopVersionOverCli()
        {
            return GetCoreOverCliVersion("Microsoft.WindowsDesktop.App");
        }

        private Version GetCoreOverCliVersion(string label)
        {
            try
            {
                var process = new Process
                {
                    StartInfo =
                    {
                        FileName = "dotnet",
                        Arguments = "--list-runtimes",
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                    },
                };

                process.Start();
                // Output is read to the end before WaitForExit, so a full output pipe cannot leave
                // the child process blocked.
                var output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();

                // A line such as "Microsoft.NETCore.App 6.0.25 [dir]" is split on spaces. The
                // first token must equal the label exactly, and the second must be three all-digit
                // parts. Between 6.0.25 and 8.0.1 the descending sort picks 8.0.1, while
                // "8.0.0-preview.1" splits into four parts and is skipped.
                var maxVersion = output.Split(new[] { Environment.NewLine }, StringSplitOptions.None)
                    .Select(l => l.Split(' '))
                    .Where(a => a.Length >= 2 && a[0] == label)
                    .Select(a => a[1].Split('.'))
                    .Where(a => a.Length == 3 && a.SelectMany(x => x).All(char.IsDigit))
                    .Select(a => new Version(int.Parse(a[0]), int.Parse(a[1]), int.Parse(a[2])))
                    .OrderByDescending(v => v)
                    .Select(v => v)
                    .FirstOrDefault();

                return maxVersion ?? new Version(0, 0, 0);
            }
            catch (Exception)
            {
            }

            // Reached when starting dotnet or parsing throws; the error is swallowed without
            // logging.
            return new Version(0, 0, 0);
        }
    }
}
