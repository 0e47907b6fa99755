namespace DeepL.Models.Session;

/// <summary>
/// A session is a stretch of use without a long pause; statistics and experiments are grouped by it.
/// </summary>
public interface ISessionManager
{
    Guid SessionId { get; }

    /// <summary>
    /// Emits the current session id on subscription and each new one after.
    /// </summary>
    IObservable<Guid> ObserveSessionId { get; }

    /// <summary>
    /// Tells that the user is active; after a long pause this starts a new session.
    /// </summary>
    void Signal();
}
