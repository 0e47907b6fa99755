using System;
using System.Reactive.Linq;
using System.Security.Principal;
using DeepL.Utilities.DI;

namespace DeepL.Utilities.Shell
{
    /// <summary>
    /// Reads once whether the process runs elevated as an administrator; Unknown where that cannot
    /// be told (not Windows). A process keeps its rights, so no change is ever observed.
    /// </summary>
    internal sealed class CurrentAdminStatus : ICurrentAdminStatus, IContainerInstance
    {
        public CurrentAdminStatus()
        {
            if (OperatingSystem.IsWindows())
            {
                using var identity = WindowsIdentity.GetCurrent();
                AdminStatus = new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator)
                    ? AdminStatus.IsAdmin
                    : AdminStatus.IsNotAdmin;
            }
        }

        public AdminStatus AdminStatus { get; }

        public IObservable<AdminStatus> ObserveAdminStatusChanges => Observable.Never<AdminStatus>();
    }
}
