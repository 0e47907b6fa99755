using System;

namespace DeepL.Utilities.Shell
{
    public interface ICurrentAdminStatus
    {
        AdminStatus AdminStatus { get; }
        IObservable<AdminStatus> ObserveAdminStatusChanges { get; }
    }
}
