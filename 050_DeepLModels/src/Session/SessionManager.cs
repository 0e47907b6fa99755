/*
 * Keeps one session id in a BehaviorSubject, created with the instance, and the time of the last
 * signal, which starts at construction; each Signal measures the pause since the previous signal
 * and publishes a new id when that pause reached 30 minutes.
 */
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DeepL.Utilities;
using DeepL.Utilities.DI;

namespace DeepL.Models.Session;

/// <summary>
/// Starts a new session when the user becomes active after 30 minutes without a signal.
/// </summary>
public sealed class SessionManager : ISessionManager, IContainerInstance, IDisposable
{
    private static readonly TimeSpan sessionTimeout = TimeSpan.FromMinutes(30);
    private readonly IDateTimeSource dateTimeSource;
    private readonly BehaviorSubject<Guid> sessionId = new(Guid.NewGuid());
    private DateTime lastSignal;

    public SessionManager(IDateTimeSource dateTimeSource)
    {
        this.dateTimeSource = dateTimeSource;
        lastSignal = dateTimeSource.Now;
    }

    public Guid SessionId => sessionId.Value;

    public IObservable<Guid> ObserveSessionId => sessionId.AsObservable();

    public void Signal()
    {
        var now = dateTimeSource.Now;
        var pause = now - lastSignal;
        lastSignal = now;
        // Exactly 30 minutes counts too: signals at 10:00 and then 10:30 start a new session.
        if (pause >= sessionTimeout)
            sessionId.OnNext(Guid.NewGuid());
    }

    public void Dispose() => sessionId.Dispose();
}
